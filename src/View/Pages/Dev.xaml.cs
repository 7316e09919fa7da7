/*
 * Fills the shared schedule view model with generated test data and offers developer actions:
 * showing the stored admin password and loading a settings file or a point ID table from a chosen
 * file. The page binds to the ScheduleVM singleton, so schedules rebuilt here appear wherever that
 * instance is bound. Both generators clear and rebuild the first 32 schedules, giving each 8 days
 * of 96 values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;
using System.Collections.ObjectModel;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for Dev.xaml
    /// </summary>
    public partial class Dev : UserControl
    {
        /// <summary>
        /// One Random per page, so repeated clicks keep drawing from the same sequence.
        /// </summary>
        private Random random;
        public ScheduleVM dc { get; private set; }
        public Dev()
        {
            InitializeComponent();
            this.random = new Random();
            // DataContext is the singleton, so the XAML bindings reach the same schedules these
            // handlers overwrite.
            dc = ScheduleVM.getInstance();
            
            DataContext = dc;
        }

        private void schedule_rand(object sender, RoutedEventArgs e)
        {
            // Assumes schedules holds at least 32 entries; indexing past its end throws.
            for (byte i = 0; i < 32; i++)
            {
                dc.schedules[i].days.Clear();
                for (byte j = 0; j < 8; j++)
                {
                    ObservableCollection<int> dtemp = new ObservableCollection<int>();
                    // random.Next(29) returns 0 to 28, so every generated value lies between 2 and
                    // 30.
                    for (byte k = 0; k < 96; k++)
                        dtemp.Add(random.Next(29) + 2);
                    dc.schedules[i].days.Add(new Day() { data = dtemp });
                }
            }
        }

        private void schedule_pattern(object sender, RoutedEventArgs e)
        {
            for (byte i = 0; i < 32; i++)
            {
                dc.schedules[i].days.Clear();
                for (byte j = 0; j < 8; j++)
                {
                    ObservableCollection<int> dtemp = new ObservableCollection<int>();
                    for (byte k = 0; k < 96; k++)
                    {
                        int tmp = 0;
                        // Even days set the low bit in slots whose group of four (k / 4) is even,
                        // and odd days in the other groups, so neighbouring days alternate.
                        if (j % 2 == 0)
                        {
                            if ((k / 4) % 2 == 0)
                            {
                                tmp += 1;
                            }
                        }
                        else
                        {
                            if ((k / 4) % 2 == 1)
                            {                            
                                tmp += 1;
                            }
                        }
                        // Adds 2, 4, 8 or 16 for k % 4 = 0 to 3. Example: day 0, slot 0 gives 1 +
                        // 2 = 3; day 0, slot 5 is in group 1, so it gives 0 + 4 = 4; day 1, slot 5
                        // gives 1 + 4 = 5.
                        tmp += (int)(Math.Pow(2.0, k % 4) * 2);
                        
                        dtemp.Add(tmp);
                    }
                    dc.schedules[i].days.Add(new Day() { data = dtemp});
                }
            }
        }

        private void pwDisplay_Click(object sender, RoutedEventArgs e)
        {
            DeviceSettingsVM dsvm = DeviceSettingsVM.getInstance();
            MessageBox.Show(dsvm.adminPass);
        }

        private void load128Config(object sender, RoutedEventArgs e)
        {
            FileOperations dis = new FileOperations();
            dis.forceLoad();
            string path = BinaryFile.open("Dispatcher II", "Settings", "CONFIG", "DIS");
            // The extension check ignores case, and any extension other than .DIS shows the error
            // instead of loading.
            if (System.IO.Path.GetExtension(path).ToUpperInvariant() == ".DIS")
            {
                dis.loadSettings128(path);
                dis = null;
            }else MessageBox.Show("This Feature is only for Dispatcher Units", "Error", MessageBoxButton.OK);
        }

        private void load128Map(object sender, RoutedEventArgs e)
        {
            FileOperations dis = new FileOperations();
            dis.forceLoad();
            string path = BinaryFile.open("Dispatcher II", "Point ID Table", "CONFIG", "PTB");
            // The same check as the settings load, here requiring .PTB.
            if (System.IO.Path.GetExtension(path).ToUpperInvariant() == ".PTB")
            {
                dis.loadmap128(path);
                dis = null;
            }else MessageBox.Show("This Feature is only for Dispatcher Units", "Error", MessageBoxButton.OK);
        }
    }
}
