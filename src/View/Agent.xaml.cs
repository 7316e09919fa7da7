using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvaVio.General;
using ZalvaVio.ViewModel;


namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for Agent.xaml
    /// </summary>
    public partial class Agent : Window
    {
        /// <summary>
        /// Counts F10 releases toward the Dev Tab toggle. It resets to 0 after each toggle.
        /// </summary>
        private int devPresses;
        /// <summary>
        /// Null unless the window was opened with a file. Window_Loaded loads the file only when
        /// this is set.
        /// </summary>
        private string path = null;

        public Agent()
        {
            InitializeComponent();
            this.devPresses = 0;

            // Both constructors hide the same controls, so a change here must be made in both.
            scheduleSettings.sensorGainTitle.Visibility = Visibility.Collapsed;
            scheduleSettings.sensorGainValues.Visibility = Visibility.Collapsed;
            this.devTab.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonSetTitle.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonSetPort.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonAdminPass.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonAdminPass2.Visibility = Visibility.Collapsed;
            deviceSettings.saveAdminPass.Visibility = Visibility.Collapsed;
            fileOperations.saveMapSD.Visibility = Visibility.Collapsed;
            fileOperations.loadMapSD.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Constructor invoked when an AGT or AHF file is double clicked on from Win Explorer and passed in as a string.
        /// </summary>
        /// <param name="path">Path of the settings or event history file to open.</param>
        public Agent(string path)
        {
            InitializeComponent();
            this.devPresses = 0;

            scheduleSettings.sensorGainTitle.Visibility = Visibility.Collapsed;
            scheduleSettings.sensorGainValues.Visibility = Visibility.Collapsed;
            this.devTab.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonSetTitle.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonSetPort.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonAdminPass.Visibility = Visibility.Collapsed;
            deviceSettings.netButtonAdminPass2.Visibility = Visibility.Collapsed;
            deviceSettings.saveAdminPass.Visibility = Visibility.Collapsed;
            fileOperations.saveMapSD.Visibility = Visibility.Collapsed;
            fileOperations.loadMapSD.Visibility = Visibility.Collapsed;
            // The file is only remembered here. It is loaded in Window_Loaded.
            this.path = path;
        }


        /*
         * Method executes when user X out of the App. Checks to ensure that a user has saved file that
         * is open before exiting.  Erases singleton instances on the way out in addition to reopening the
         * Home window
         */
        private void closing(object sender, CancelEventArgs e)
        {
            if (!ZalvaVio.General.Utilities.saved)
            {
                // Cancel is the default answer, so pressing Enter keeps the window open.
                MessageBoxResult result = (MessageBox.Show("Would you like to save your settings to file before exiting the program?", "Save Settings", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel));
                if (result == MessageBoxResult.Cancel)
                    e.Cancel = true;
                else if (result == MessageBoxResult.Yes)
                    fileOperations.save();
            }

            // Cleanup runs for both Yes and No. It is skipped only when closing was cancelled.
            if (!e.Cancel)
            {
                // Resets the flag so the next window starts out unsaved and asks again.
                Utilities.saved = false;
                ScheduleVM.eraseInstance();
                ZoneDescriptionsVM.eraseInstance();
                DeviceSettingsVM.clearInstance();
                // Shows the first window in the application's window collection, which this code
                // treats as Home.
                Application.Current.Windows[0].Show();
            }
        }


        /*
         * Method is designated as an event handler for Mouse Click Up Event.  Functionality currently
         * not implemented.
         */
        private void mouseClickUp(object sender, MouseButtonEventArgs e)
        {
        }


        /*
         * Method is designated as an event handler for key up event.  Counts every release of the
         * F10 key.  Once 3 is reached, the Dev Tab is toggled: shown when hidden, otherwise hidden
         * again, returning to the first tab if the last tab was selected.
         */
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // WPF reports F10 as a system key, with e.Key set to Key.System, so it is read from
            // SystemKey.
            if (e.SystemKey == Key.F10)
                devPresses++;

            // Other keys do not reset the count, so the three F10 presses need not be consecutive.
            if (devPresses == 3)
            {
                if (this.devTab.Visibility == Visibility.Collapsed)
                    this.devTab.Visibility = Visibility.Visible;
                else
                {
                    // The last tab is treated as the Dev Tab. Moving to the first tab stops a
                    // hidden tab from staying selected.
                    if (frame.SelectedIndex == frame.Items.Count - 1)
                        frame.SelectedIndex = 0;

                    this.devTab.Visibility = Visibility.Collapsed;
                }

                devPresses = 0;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (path != null)
            {
                this.frame.SelectedItem = this.fileTab;

                this.fileOperations.forceLoad();

                // Upper-casing lets ".agt" and ".AGT" both match. Other or missing extensions fall
                // to default, and the file tab stays shown with nothing loaded.
                string extension = Path.GetExtension(this.path).ToUpperInvariant();

                switch (extension)
                {
                    case ".AGT":
                        fileOperations.loadSettings(this.path);
                        break;
                    case ".AHF":
                        fileOperations.loadEvents(this.path);
                        break;
                    default:
                        break;
                }
            }
        }

    }
}
