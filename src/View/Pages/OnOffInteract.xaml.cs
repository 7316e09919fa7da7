/*
 * Shows the on/off part of one of 32 schedules in the shared ScheduleVM: choosing a schedule binds
 * the days list to that schedule's days, and the copy button copies the on/off bits of one
 * schedule onto another and marks the document unsaved.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for OnOffInteract.xaml
    /// </summary>
    public partial class OnOffInteract : UserControl
    {
        public ScheduleVM dc { get; private set; }

        public OnOffInteract()
        {
            InitializeComponent();
            dc = ScheduleVM.getInstance();
            this.DataContext = dc;

            for (byte i = 0; i < 32; i++)
            {
                scheduleChoice.Items.Add("Schedule " + (i + 1));
                copyFrom.Items.Add(i + 1);
                copyTo.Items.Add(i + 1);
            }
            // The days list gets its ItemsSource only from scheduleChoice_SelectionChanged, so the
            // first schedule is selected here.
            scheduleChoice.SelectedIndex = 0;
            copyFrom.SelectedIndex = 0;
            copyTo.SelectedIndex = 0;
        }

        private void scheduleChoice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The day rows then edit that schedule's data in place.
            days.ItemsSource = dc.schedules[scheduleChoice.SelectedIndex].days;
        }

        private void copy_Click(object sender, RoutedEventArgs e)
        {
            // Indices are 0-based, so entry 1 is schedule index 0; OnOff copies only on/off bits,
            // so in ScheduleTests a source of 0x09 onto 0x52 gives 0x53.
            General.Schedule.copySchedule(ScheduleType.OnOff, dc, (byte)copyFrom.SelectedIndex, (byte)copyTo.SelectedIndex);
            Utilities.saved = false;
        }

        private void tips_Click(object sender, RoutedEventArgs e)
        {
            new ScheduleTipsOnOff().ShowDialog();
        }
    }
}
