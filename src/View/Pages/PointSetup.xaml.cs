/*
 * Lets the user edit a list of points, each row with a zone ComboBox and a description, backed by
 * a PointSetupVM created here. Point descriptions are filled from the shared ZoneDescriptionsVM
 * singleton in two ways: per row when a zone is picked with the link box checked, or for every
 * zone description at once by button. When the page loads and Utilities.id equals
 * Utilities.dispID, each point's zone choices 1 to 96 are rewritten to include the current zone
 * descriptions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View.Pages
{
    public partial class PointSetup : UserControl
    {
        public PointSetupVM dc
        {
            get;
            private set;
        }

        public PointSetup()
        {
            InitializeComponent();

            //Data Source for window
            dc = new PointSetupVM();
            this.DataContext = dc;

            //Populate LV's
            points.ItemsSource = dc.points;
        }

        private void selectAll(object sender, RoutedEventArgs e)
        {
            TextBox t = sender as TextBox;
            t.SelectAll();
        }

        /// <summary>
        /// Uses OriginalSource rather than sender, so the TextBox that raised the routed event is
        /// the one trimmed.
        /// </summary>
        private void trim(object sender, RoutedEventArgs e)
        {
            TextBox t = e.OriginalSource as TextBox;
            t.Text = t.Text.Trim();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Trigger point description copy over

            if(linkZonePointDesc.IsChecked != true) return;

            ZoneDescriptionsVM zoneDesc = ZoneDescriptionsVM.getInstance();
            ComboBox comboBox = sender as ComboBox;

            //Get current point VM
            PointVM point = comboBox.DataContext as PointVM;
            if (point == null) return;

            // The ComboBox's DataContext is its row's PointVM, so the row's position in dc.points
            // locates the entry to update.
            int index = dc.points.IndexOf(point);

            //Check it's a zone selection
            if (comboBox.SelectedIndex == 0) return;

            //Check it's not already been overwritten
            if (!zoneDesc.zoneDesc[comboBox.SelectedIndex - 1].description.Contains("Zone " + (comboBox.SelectedIndex)))
            {
               // Selected index k reads zone k-1: picking index 3 checks zoneDesc[2] for the text
               // "Zone 3" and copies the description only when that text is absent.
               dc.points[index].description = zoneDesc.zoneDesc[comboBox.SelectedIndex - 1].description;
            }
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            if (Utilities.id == Utilities.dispID)
            {
                for (int i = 0; i < dc.points.Count; i++)
                {
                    // Entry 0 of zones is left untouched, matching the selection handler's
                    // treatment of index 0 as not a zone; with j = 5 and description Front door
                    // the entry becomes "Zone 5 (Front door)".
                    for (int j = 1; j < 97; j++)
                    {
                        dc.points[i].zones[j] = "Zone " + j + " (" + ZoneDescriptionsVM.getInstance().zoneDesc[j - 1].description + ")";
                    }
                }
                points.Items.Refresh();
            }
        }

        private void pointDescCopy_Click(object sender, RoutedEventArgs e)
        {
            //Copy zone descriptions to point descriptions

            //Get zone descs
            ZoneDescriptionsVM zoneDesc = ZoneDescriptionsVM.getInstance();

            for (int i = 0; i < zoneDesc.zoneDesc.Count; i++)
            {
                //Check its not been changed
                if (!zoneDesc.zoneDesc[i].description.Contains("Zone " + (i + 1)))
                {
                    dc.points[i].description = zoneDesc.zoneDesc[i].description;
                }
            }
        }
    }
}
