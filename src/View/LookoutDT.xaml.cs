/*
 * Code-behind for the LookoutDT editing window. Besides the development zone fields and the
 * development tab, both constructors collapse the second radio fields, the network button and
 * admin password controls, and the SD map save and load buttons. The path constructor stores a
 * file path that Window_Loaded loads, sending .LDT files to loadSettings and .LHF files to
 * loadEvents. Three F10 presses toggle the development tab. On close, the user is asked to save
 * when Utilities.saved is false; the flag is then reset, the view models' erase and clear methods
 * run, and the application's first window is shown again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Microsoft.Win32;
using ZalvaVio.ViewModel;
using ZalvaVio.General;
using ZalvaVio.View.Pages;
using IO = System.IO;

namespace ZalvaVio.View
{
    public partial class LookoutDT : Window
    {
        /// <summary>
        /// Set only by the path constructor; while null, Window_Loaded loads nothing.
        /// </summary>
        private string path = null;
        /// <summary>
        /// Counts F10 releases toward the three-press toggle; other keys leave it unchanged.
        /// </summary>
        private int devPresses = 0;

        public LookoutDT()
        {
            InitializeComponent();
            // hide development parameters by default
	        deviceSettings.zone4Title.Visibility = System.Windows.Visibility.Collapsed;
	        deviceSettings.zone4MinTitle.Visibility = System.Windows.Visibility.Collapsed;	
	        deviceSettings.zone4.Visibility = System.Windows.Visibility.Collapsed;
	        deviceSettings.zone4Min.Visibility = System.Windows.Visibility.Collapsed;
	        deviceSettings.radio2Name.Visibility = System.Windows.Visibility.Collapsed;
	        deviceSettings.radio2Type.Visibility = System.Windows.Visibility.Collapsed;
            devTab.Visibility = System.Windows.Visibility.Collapsed;

            deviceSettings.netButtonSetTitle.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonSetPort.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonAdminPass.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonAdminPass2.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.saveAdminPass.Visibility = System.Windows.Visibility.Collapsed;

            // These SD map buttons belong to the fileOperations page; Dispatcher does not touch
            // them.
            fileOperations.saveMapSD.Visibility = System.Windows.Visibility.Collapsed;
            fileOperations.loadMapSD.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, plus the stored path that Window_Loaded
        /// loads.
        /// </summary>
        public LookoutDT(string path)
        {
            InitializeComponent();
            // hide development parameters by default
            deviceSettings.zone4Title.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.zone4MinTitle.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.zone4.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.zone4Min.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.radio2Name.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.radio2Type.Visibility = System.Windows.Visibility.Collapsed;
            devTab.Visibility = System.Windows.Visibility.Collapsed;

            deviceSettings.netButtonSetTitle.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonSetPort.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonAdminPass.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.netButtonAdminPass2.Visibility = System.Windows.Visibility.Collapsed;
            deviceSettings.saveAdminPass.Visibility = System.Windows.Visibility.Collapsed;

            fileOperations.saveMapSD.Visibility = System.Windows.Visibility.Collapsed;
            fileOperations.loadMapSD.Visibility = System.Windows.Visibility.Collapsed;
            this.path = path;
        }

        private void closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!Utilities.saved)
            {
                // Cancel is the default, and dismissing the message box also returns Cancel, so
                // only Yes or No lets the window close.
                MessageBoxResult result = MessageBox.Show("Would you like to save your settings to file before exiting the program?", "Save Settings", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);

                if (result == MessageBoxResult.Cancel)
                    e.Cancel = true;
                else if (result == MessageBoxResult.Yes)
                    fileOperations.save();
            }

            // Skipped when the close was cancelled, so state is reset only for a window that
            // actually closes.
            if (!e.Cancel)
            {
                Utilities.saved = false;
                ScheduleVM.eraseInstance();
                ZoneDescriptionsVM.eraseInstance();
                DeviceSettingsVM.clearInstance();
                // Application.Current.Windows[0] is the earliest-created window still open; when
                // that is Home, which hid itself before opening this window, Home reappears.
                Application.Current.Windows[0].Show();
            }
        }

        private void mouseClickUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The reason F10 is being used is because alt is being overridden in the mouse feature found within the Mapping tab. 
            if(e.SystemKey == System.Windows.Input.Key.F10)
                devPresses++;

            // F10 is a system key in WPF, so it is read from SystemKey. Example: the third release
            // brings devPresses to 3, toggles devTab and resets the count to 0.
            if(devPresses == 3)
            {
                if (devTab.Visibility == System.Windows.Visibility.Collapsed)
                    devTab.Visibility = Visibility.Visible;
                else
                {
                    // Before the tab is collapsed, a selection on the last tab moves to the first
                    // tab.
                    if(frame.SelectedIndex == frame.Items.Count - 1)
                        frame.SelectedIndex = 0;
                    devTab.Visibility = System.Windows.Visibility.Collapsed;
                }
                devPresses = 0;
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (path != null)
            {
                frame.SelectedItem = fileTab;
                fileOperations.forceLoad();
                // The upper-cased extension picks the loader; .DIS or .PTB files get only the File
                // tab and forceLoad here.
                switch (IO.Path.GetExtension(path).ToUpperInvariant())
                {
                    case ".LDT":
                        fileOperations.loadSettings(path);
                        break;
                    case ".LHF":
                        fileOperations.loadEvents(path);
                        break;
                }   //End switch
            }   //End if
        }
    }
}
