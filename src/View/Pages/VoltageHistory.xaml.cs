/*
 * Lists voltage events from a VoltageVM and opens a modal Search dialog over them. The system ID
 * passed to the dialog is read on load from the device settings of whichever main window type is
 * active. It stays 0 if none of the three types matches or the page has not loaded yet.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    public partial class VoltageHistory : UserControl
    {
        public VoltageVM dc
        {
            get;
            private set;
        }

        private int id = 0;

        public VoltageHistory()
        {
            InitializeComponent();

            //Data Source for window
            dc = new VoltageVM();
            this.DataContext = dc;

            voltageInfo.ItemsSource = dc.events;
        }

        private void search_Click(object sender, RoutedEventArgs e)
        {
            // Passes the events, the value 1 and the system ID captured at load.
            Search searchWindow = new Search(dc.events, 1, id);
            searchWindow.ShowDialog();
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher dispatcher = Application.Current.MainWindow as Dispatcher;
            Agent agent = Application.Current.MainWindow as Agent;
            LookoutDT dt = Application.Current.MainWindow as LookoutDT;

            if (dispatcher != null) id = dispatcher.deviceSettings.dc.systemID;
            else if (agent != null) id = agent.deviceSettings.dc.systemID;
            else if (dt != null) id = dt.deviceSettings.dc.systemID;
        }
    }
}
