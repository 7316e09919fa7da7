/*
 * Shows zone mappings from a ZoneMappingVM and labels each row from the shared zone descriptions
 * as its TextBlock loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View.Pages
{
    public partial class ZoneMapping : UserControl
    {
        public ZoneMappingVM dc
        {
            get;
            private set;
        }

        public ZoneMapping()
        {
            InitializeComponent();

            //Data Source for window
            dc = new ZoneMappingVM();
            this.DataContext = dc;

            //Populate LV's
            zoneMap.ItemsSource = dc.zoneMaps;
        }

        private void loadDesc(object sender, RoutedEventArgs e)
        {
            // The row index comes from the Tag of the first TextBlock in the same StackPanel and
            // is used as a 0-based index into both zoneMaps and zoneDesc. When Utilities.id is not
            // the dispatcher ID, row 4 is labelled Tamper instead.
            int zoneMapID = (int)(((sender as TextBlock).Parent as StackPanel).Children[0] as TextBlock).Tag;
            // The flag is restored at the end, so filling in labels leaves the saved state as it
            // was.
            bool wasSaved = Utilities.saved;

            //Verify If Detective
            if(Utilities.id != Utilities.dispID && zoneMapID == 4) dc.zoneMaps[zoneMapID].desc = "Tamper";
            else
            {
                // A description that trims to empty is shown as Not Assigned.
                dc.zoneMaps[zoneMapID].desc = ZoneDescriptionsVM.getInstance().zoneDesc[zoneMapID].description.Trim();

                //Check for a (Custom) Blank Description (WEBPOINT Inv/Cust Zone)
                if (dc.zoneMaps[zoneMapID].desc == "") dc.zoneMaps[zoneMapID].desc = "Not Assigned";
            }
            Utilities.saved = wasSaved;
        }
    }
}
