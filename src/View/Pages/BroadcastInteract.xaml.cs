/*
 * Lets the user pick one of 32 broadcast schedules and one of 8 days, then fills the methods panel
 * with four BroadcastMethod rows (Radio 1, Radio 2, Phone, Text), each bound to that day's data in
 * the shared ScheduleVM. Selection changes and the Loaded event both rebuild the rows through
 * showMethods. The copy button copies one schedule's broadcast part onto another through
 * General.Schedule.copySchedule and marks the document unsaved.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;
using ZalvaVio.View.Controls;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for BroadcastInteract.xaml
    /// </summary>
    public partial class BroadcastInteract : UserControl
    {
        public ScheduleVM dc { get; private set; }

        public BroadcastInteract()
        {
            InitializeComponent();
            dc = ScheduleVM.getInstance();
            this.DataContext = dc;

            // copyFrom and copyTo show 1 to 32, but copy_Click passes SelectedIndex, so choosing 5
            // means schedule index 4.
            for (byte i = 0; i < 32; i++)
            {
                scheduleChoice.Items.Add("Schedule " + (i + 1));
                copyFrom.Items.Add(i + 1);
                copyTo.Items.Add(i + 1);
            }
            // Eight entries, indices 0 to 7, named by Utilities.dayOfWeekFull;
            // dayChoice.SelectedIndex indexes a schedule's days directly.
            for (byte i = 0; i < 8; i++)
                dayChoice.Items.Add(Utilities.dayOfWeekFull(i));
            scheduleChoice.SelectedIndex = 0;
            dayChoice.SelectedIndex = 0;
            copyFrom.SelectedIndex = 0;
            copyTo.SelectedIndex = 0;
        }

        // BroadcastMethod binds its colours to the day it was drawn with, so the rows are made anew.
        private void showMethods()
        {
            // If either box still has no selection (-1), as can happen while the constructor sets
            // them one at a time, no rows are built.
            if (scheduleChoice.SelectedIndex < 0 || dayChoice.SelectedIndex < 0)
                return;

            // Read once per rebuild, so a change to the radio 2 setting shows only after the next
            // selection change or load.
            bool radio2Disabled = DeviceSettingsVM.getInstance().radio2Type == 4 || Utilities.id == Utilities.dtID;
            methods.Children.Clear();
            invalidSetup.Visibility = Visibility.Collapsed;
            // The Tag string tells each row which channel it stands for; all four rows share the
            // same day's data.
            foreach (string method in new string[] { "Radio 1", "Radio 2", "Phone", "Text" })
                methods.Children.Add(new BroadcastMethod
                {
                    Tag = method,
                    radio2Disabled = radio2Disabled,
                    DataContext = dc.schedules[scheduleChoice.SelectedIndex].days[dayChoice.SelectedIndex].data
                });
        }

        private void choice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            showMethods();
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            showMethods();
        }

        private void copy_Click(object sender, RoutedEventArgs e)
        {
            // With ScheduleType.Broadcast only the broadcast bits of each slot are copied, and the
            // target's other bits stay as they were (see ScheduleTests).
            General.Schedule.copySchedule(ScheduleType.Broadcast, dc, (byte)copyFrom.SelectedIndex, (byte)copyTo.SelectedIndex);
            // Clears Utilities.saved so the document counts as changed after the copy.
            Utilities.saved = false;
        }

        private void tips_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally, so the page waits until the tips window closes.
            new ScheduleTipsBroadcast().ShowDialog();
        }
    }
}
