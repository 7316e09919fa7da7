/*
 * Shows 24/7 schedule settings backed by a ScheduleSettingsVM: per-zone on/off and extended lists,
 * holidays and sensor gain values. The bulk buttons set the enabled flag on the first zones
 * entries of either zone list, where zones is 96, or 5 when Utilities.id is the agent or detective
 * ID. Each zone row fills its description from the shared ZoneDescriptionsVM when its TextBlock
 * loads. The page load reports whether the device's active sensor mode is 24/7.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View.Pages
{
    public partial class ScheduleSettings : UserControl
    {
        public ScheduleSettingsVM dc
        {
            get;
            private set;
        }

        /// <summary>
        /// Number of zone rows the bulk buttons touch; the constructor lowers it before the page is
        /// built.
        /// </summary>
        private int zones = 96;

        public ScheduleSettings()
        {
            //Verify If Trouble Shooter //Verify If Detective
            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                zones = 5;
            }

            InitializeComponent();

            //Data Source for window
            dc = new ScheduleSettingsVM();
            this.DataContext = dc;

            //Populate LV's
            zonesOnOffStack.ItemsSource = dc.onOff247;
            zonesExtStack.ItemsSource = dc.ext247;
            holidays.ItemsSource = dc.holiday;
            sensorGainValues.ItemsSource = dc.gain;
        }

        private void allZonesOn_Click(object sender, RoutedEventArgs e)
        {
            for (byte i = 0; i < zones; i++)
            {
                dc.onOff247[i].enabled = true;
            }
        }

        private void allZonesOff_Click(object sender, RoutedEventArgs e)
        {
            for (byte i = 0; i < zones; i++)
            {
                dc.onOff247[i].enabled = false;
            }
        }

        private void allExtZonesOn_Click(object sender, RoutedEventArgs e)
        {
            for (byte i = 0; i < zones; i++)
            {
                dc.ext247[i].enabled = true;
            }
        }

        private void allExtZonesOff_Click(object sender, RoutedEventArgs e)
        {
            for (byte i = 0; i < zones; i++)
            {
                dc.ext247[i].enabled = false;
            }
        }

        private void monthChange(object sender, SelectionChangedEventArgs e)
        {
            ComboBox months = sender as ComboBox;

            // Acts only on a month box holding 13 items, and expects the day box to be the second
            // child of the same Grid.
            if (months.Items.Count == 13)
            {
                Grid parent = (Grid)months.Parent;

                ComboBox days = (ComboBox)parent.Children[1];
                // Month 0 gets a single day "0"; any other month, e.g. 2, gets its list from
                // Utilities.getDaysInMonth. The first day is then selected either way.
                byte index = Convert.ToByte(months.SelectedItem.ToString());
                if (index == 0) days.ItemsSource = new List<string> { "0" };
                else days.ItemsSource = Utilities.getDaysInMonth(index); //Get Days In Month
                days.SelectedIndex = 0;
            }
        }

        private void loadDesc(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row's label is the content of the CheckBox that is the first child of the
                // TextBlock's StackPanel, either "Tamper" or a 1-based zone number.
                string field = (string)(((sender as TextBlock).Parent as StackPanel).Children[0] as CheckBox).Content;
                if (field == null)
                {
                    return;
                }
                else if (field.Equals("Tamper"))
                {
                   (sender as TextBlock).Text = "";
                }
                else
                {
                    int zoneID = Convert.ToInt32(field);

                    // Zone number n maps to index n-1 in all three lists, so zone 1 reads
                    // zoneDesc[0]; both zone lists receive the same trimmed text.
                    dc.ext247[zoneID - 1].desc = ZoneDescriptionsVM.getInstance().zoneDesc[zoneID - 1].description.Trim();
                    dc.onOff247[zoneID - 1].desc = ZoneDescriptionsVM.getInstance().zoneDesc[zoneID - 1].description.Trim();

                    //Check for a (Custom) Blank Description (WEBPOINT Inv/Cust Zone)
                    if (dc.ext247[zoneID - 1].desc == "" || dc.onOff247[zoneID - 1].desc == "")
                    {
                        // A description that trims to empty is shown as Not Assigned in both
                        // lists, and Utilities.saved is then set to true.
                        dc.ext247[zoneID - 1].desc = "Not Assigned";
                        dc.onOff247[zoneID - 1].desc = "Not Assigned";

                        Utilities.saved = true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as content that is not a number, shows the CheckBox content in
                // a message box instead of throwing.
                MessageBox.Show(((((sender as TextBlock).Parent as StackPanel).Children[0]) as CheckBox).Content.ToString());
            }
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            // Any activeSensorMode other than 0 counts as 24/7, which turns the label green;
            // Schedule shows in red.
            bool is247 = DeviceSettingsVM.getInstance().activeSensorMode != 0;

            string sensorMode = !is247 ? "Schedule" : "24/7";
            string additional = sensorMode == "24/7" ? "The options below will affect the system operation." : "The system must be configured for 24/7 Mode, for the options below to take effect.";

            sensorMode247Notify0.Text = "Active Sensor Mode: ";
            sensorMode247Notify1.Text = sensorMode;
            sensorMode247Notify1.Foreground = sensorMode == "24/7" ? Brushes.Green : Brushes.Red;
            sensorMode247Notify2.Text = " (" + additional + ")";
        }
    }
}
