/*
 * Applies the radio button the user checks to every slot of the shared schedule data. Each
 * schedule slot whose value is 4 or 5 gets the bit numbered by that button's Tag set. The dialog
 * result then tells the caller whether Continue or Cancel was pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for RadioUninstall.xaml
    /// </summary>
    public partial class RadioUninstall : Window
    {
        public RadioUninstall()
        {
            InitializeComponent();
        }

        private void continue_Click(object sender, RoutedEventArgs e)
        {
            RadioButton choice = null;

            foreach (UIElement radio in wrap.Children)
            {
                RadioButton temp = radio as RadioButton;

                // The first checked button found among wrap's children supplies the selection.
                if (temp != null && temp.IsChecked.Value)
                {
                    choice = temp;
                    break;
                }
            }


            byte selection = Convert.ToByte(choice.Tag);
            for (byte i = 0; i < 32; i++)
            {
                for (byte j = 0; j < 8; j++)
                {
                    for (byte k = 0; k < 96; k++)
                    {
                        byte data = (byte)ViewModel.ScheduleVM.getInstance().schedules[i].days[j].data[k];
                        // Masking with 0xFE ignores bit 0, so only values 4 and 5 match. For
                        // example, value 5 with Tag 3 becomes 5 | 8 = 13.
                        if ((data & 0xFE) == 4)
                        {
                            data |= (byte)(1 << selection);
                            ViewModel.ScheduleVM.getInstance().schedules[i].days[j].data[k] = data;
                        }
                    }
                }
            }

            this.DialogResult = true;
            this.Close();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
