/*
 * Code-behind for a device settings page bound to the DeviceSettingsVM from getInstance(), which
 * checks user input before it reaches the bindings. Text-input handlers block characters by
 * marking the event handled, and focus-loss handlers rewrite out-of-range numbers in place.
 * Picking radio type index 4 may ask for confirmation and undo the choice. The admin password
 * reaches the view model only when both boxes agree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvaVio.General;
using System.Timers;
using System.Windows.Media.Effects;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for DeviceSettings.xaml
    /// </summary>
    public partial class DeviceSettings : System.Windows.Controls.UserControl
    {
        public DeviceSettingsVM dc { get; private set; }

        public DeviceSettings()
        {
            InitializeComponent();
            dc = DeviceSettingsVM.getInstance();
            this.DataContext = dc;

            // When the current id equals dtID, powerOnOff is set to 2 at construction.
            if (Utilities.id == Utilities.dtID)
            {
                dc.powerOnOff = 2;
            }
        }

        private void idFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                // Only the final character is inspected, so composed text "a1" is accepted while
                // "1a" is dropped.
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));

                if (!char.IsDigit(c))
                {
                    e.Handled = true;
                }
            }
        }

        private void phoneFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));
                // Besides digits, commas and asterisks are let through.
                if (!char.IsDigit(c) && !c.Equals(',') && !c.Equals('*'))
                {
                    e.Handled = true;
                }
            }
        }

        private void suffixFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));
                // Letters, digits and dots pass, and anything else, such as a hyphen, is blocked.
                if (!char.IsLetterOrDigit(c) && !c.Equals('.'))
                {
                    e.Handled = true;
                }
            }
        }

        private void spaceCheck(object sender, KeyEventArgs e)
        {
            // Swallows the Space key so it never reaches the box.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void portVerify(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox b = sender as TextBox;
            try
            {
                // On focus loss the value is clamped to 49152–65535: "80" becomes "49152", "70000"
                // becomes "65535", and text that fails to parse becomes "49203".
                int port = Convert.ToInt32(b.Text);
                if (port < 49152) (sender as TextBox).Text = "49152";
                else if (port > 65535) (sender as TextBox).Text = "65535";
            }
            catch { (sender as TextBox).Text = "49203";}
        }

        private void byteVerify(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox b = sender as TextBox;
            // Empty text becomes "0", values above 255 become "255" (so "300" gives "255"), and
            // text that fails to parse becomes "0".
            if (b.Text.Length > 0)
            {
                try
                {
                    int total = Convert.ToInt32(b.Text);
                    if (total > 255)
                    {
                        (sender as TextBox).Text = "255";
                    }
                }
                catch { (sender as TextBox).Text = "0"; }
            }
            else { (sender as TextBox).Text = "0"; }
        }

        private void radio2Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 4 triggers a scan of 32 schedules × 8 days × 96 slots, and masking the low bit
            // makes stored values 4 and 5 both match.
            if ((sender as ComboBox).SelectedIndex == 4)
            {
                for (byte i = 0; i < 32; i++)
                {
                    for (byte j = 0; j < 8; j++)
                    {
                        for (byte k = 0; k < 96; k++)
                        {
                            byte data = (byte)ScheduleVM.getInstance().schedules[i].days[j].data[k];
                            data &= 0xFE;
                            if(data == 4)
                            {
                                RadioUninstall c = new RadioUninstall();
                                // If the dialog returns false, the item from RemovedItems is
                                // restored, and the scan stops at the first match either way.
                                bool r = (bool)c.ShowDialog();
                                if (!r)
                                    (sender as ComboBox).SelectedItem = e.RemovedItems[0];
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void saveAdminPass_Click(object sender, RoutedEventArgs e)
        {
            // On a match both boxes are cleared, and on a mismatch they keep what was typed.
            if (adminPassEntry.Password == adminPassEntry2.Password)
            {
                dc.adminPass = adminPassEntry.Password;
                MessageBox.Show("Admin password has been succesfully changed.");
                adminPassEntry.Password = "";
                adminPassEntry2.Password = "";
            }
            else
            {
                MessageBox.Show("Password mismatch, please type out both passwords again.");
            }
        }
    }
}
