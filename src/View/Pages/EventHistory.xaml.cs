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
            Search s = new Search(dc.events, 0, id);
            s.ShowDialog();
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher d = Application.Current.MainWindow as Dispatcher;
            Agent a = Application.Current.MainWindow as Agent;
            LookoutDT dt = Application.Current.MainWindow as LookoutDT;
            if (d != null)
                id = d.deviceSettings.dc.systemID;
            else if (a != null)
                id = a.deviceSettings.dc.systemID;
            else if (dt != null)
                id = dt.deviceSettings.dc.systemID;
        }
    }
}
