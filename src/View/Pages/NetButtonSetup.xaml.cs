/*
 * Shows the network points of the point setup view model taken from the main window, rather than
 * creating its own. The view model is assigned in UserControl_Loaded, and the loaded handler needs
 * it there before it relabels every point's zones with the zone descriptions when the unit ID
 * equals the dispatcher ID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for NetButtonSetup.xaml
    /// </summary>
    public partial class NetButtonSetup : UserControl
    {

        public PointSetupVM dc { get; private set; }
        public NetButtonSetup()
        {
            InitializeComponent();
        }

        private void selectAll(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.SelectAll();
        }

        private void trim(object sender, RoutedEventArgs e)
        {
            // Takes the TextBox from OriginalSource, so the box that raised the event is trimmed
            // even if the handler sits on a parent.
            TextBox tb = e.OriginalSource as TextBox;
            tb.Text = tb.Text.Trim();
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            if (Utilities.id == Utilities.dispID)
            {
                for (int j = 0; j < PointSetupVM.numOfNetworkPoints; j++)
                {
                    // Fills zones 1 to 96 from zoneDesc 0 to 95; for i = 1 the label is "Zone 1 ("
                    // plus zoneDesc[0].description plus ")", and zone 0 is left untouched.
                    for (int i = 1; i < 97; i++)
                    {
                        dc.netPoints[j].zones[i] = "Zone " + i + " (" + ZoneDescriptionsVM.getInstance().zoneDesc[i - 1].description + ")";
                    }
                }
                // Redraws the list so the rewritten labels appear.
                netpoints.Items.Refresh();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Shares the view model held by the main window's point setup page.
            dc = (Application.Current.MainWindow as Dispatcher).pointSetup.dc;
            DataContext = dc;
            this.netpoints.ItemsSource = dc.netPoints;
        }
    }
}
