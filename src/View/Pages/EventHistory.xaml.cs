/*
 * Code-behind for an event history page that lists its HistoryVM events and opens a modal search
 * over them. The search also receives a system id taken from the device settings of the active
 * main window.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for EventHistory.xaml
    /// </summary>
    public partial class EventHistory : UserControl
    {
        public HistoryVM dc { get; private set; }
        /// <summary>
        /// Stays 0 until the loaded handler finds a matching main window.
        /// </summary>
        private int id = 0;

        public EventHistory()
        {
            InitializeComponent();
            dc = new HistoryVM();
            this.DataContext = dc;

            events.ItemsSource = dc.events;
        }

        private void search_Click(object sender, RoutedEventArgs e)
        {
            Search searchWindow = new Search(dc.events, 0, id);
            searchWindow.ShowDialog();
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            // The main window is tried as three window types in turn, and the first match supplies
            // its systemID.
            Dispatcher dispatcher = Application.Current.MainWindow as Dispatcher;
            Agent agent = Application.Current.MainWindow as Agent;
            LookoutDT dt = Application.Current.MainWindow as LookoutDT;
            if (dispatcher != null)
                id = dispatcher.deviceSettings.dc.systemID;
            else if (agent != null)
                id = agent.deviceSettings.dc.systemID;
            else if (dt != null)
                id = dt.deviceSettings.dc.systemID;
        }
    }
}
