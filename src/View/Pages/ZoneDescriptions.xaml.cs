/*
 * Edits the zone descriptions, zone notes and message content held by the ZoneDescriptionsVM
 * singleton, so changes made here are what the point, schedule and zone map pages read. Two
 * buttons copy each zone description into the note or message entry at the same index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    public partial class ZoneDescriptions : UserControl
    {
        public ZoneDescriptionsVM dc
        {
            get;
            set;
        }

        public ZoneDescriptions()
        {
            InitializeComponent();

            //Data Source for window
            dc = ZoneDescriptionsVM.getInstance();
            this.DataContext = dc;

            //Populate LV's
            zoneDescriptions.ItemsSource = dc.zoneDesc;
            zoneNotes.ItemsSource = dc.zoneNote;
            messageContent.ItemsSource = dc.messageContent;
        }

        private void selectAll(object sender, RoutedEventArgs e)
        {
            TextBox t = sender as TextBox;
            t.SelectAll();
        }

        private void trim(object sender, RoutedEventArgs e)
        {
            TextBox t = e.OriginalSource as TextBox;
            t.Text = t.Text.Trim();
        }

        private void copyZoneDescContNote_Click(object sender, RoutedEventArgs e)
        {
            //Copy description content to note content
            for (int i = 0; i < dc.zoneNote.Count; i++)
            {
                dc.zoneNote[i].description = dc.zoneDesc[i].description;
            }
        }

        private void copyZoneDescContText_Click(object sender, RoutedEventArgs e)
        {
            //Copy description content to message content
            for (int i = 0; i < dc.messageContent.Count; i++)
            {
                dc.messageContent[i].description = dc.zoneDesc[i].description;
            }
        }
    }
}
