/*
 * Shows a device's event or voltage history in a grid that can be filtered, saved to a file or
 * printed. The constructor copies the dated events into two lists. events keeps them all, and
 * filtered is the list the grid displays. Any change of time period or zone selection calls
 * filterData. filterData rebuilds filtered from events, removes the entries that fail each
 * criterion, and refreshes the grid's view. save_Click and print_Click build the same text report
 * from the grid rows. One hands it to TextFile.save; the other writes a temp file and sends it to
 * Utilities.printTextFile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for Search.xaml
    /// </summary>
    public partial class Search : Window
    {
        /// <summary>
        /// Full set of dated entries. It is never changed after construction.
        /// </summary>
        List<Event> events = new List<Event>();
        /// <summary>
        /// Bound as the grid's ItemsSource, so filterData edits it in place and then refreshes the
        /// view.
        /// </summary>
        List<Event> filtered = new List<Event>();

        /// <summary>
        /// Any other value leaves the report titles empty and applies the event-style zone filter.
        /// </summary>
        private byte type = 0; //0 for events, 1 for voltages
        private int id;

        public Search(ObservableCollection<Event> data, byte type, int systemID)
        {
            InitializeComponent();
            this.type = type;
            id = systemID;

            foreach (Event event1 in data)
            {
                // Entries dated "-" are left out. getDate needs three slash-separated parts, so it
                // could not parse them when filterData runs.
                if (event1.date != "-")
                {
                    events.Add(event1);
                    filtered.Add(event1);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When the device is the one matching dispID, 96 zone entries are added. Any other
            // device gets 5.
            if (Utilities.id == Utilities.dispID)
            {
                for (byte i = 0; i < 96; i++)
                    zone.Items.Add("Zone " + (i + 1));
            }
            else
            {
                for (byte i = 0; i < 5; i++)
                    zone.Items.Add("Zone " + (i + 1));
            }

            // In voltage mode the zone list is replaced by four voltage bands. filterData reads
            // indexes 1 to 3 as the Good, Charge and Dead bands.
            if (type == 1)
            {
                zone.Items.Clear();
                zone.Items.Add("All Voltages");
                zone.Items.Add("Good Battery (Over 12 Volts)");
                zone.Items.Add("Charge Battery (11-12 Volts)");
                zone.Items.Add("Dead Battery (Under 11 Volts)");
            }
            

            // ItemsSource is set before the selections because setting a SelectedIndex raises
            // SelectionChanged. That calls filterData, which refreshes the view of
            // table.ItemsSource.
            table.ItemsSource = filtered;
            timePeriod.SelectedIndex = 0;
            zone.SelectedIndex = 0;
        }

        //Save results to a text file
        private void save_Click(object sender, RoutedEventArgs e)
        {
            string output = "";
            DateTime time = DateTime.Now;
            string date = time.ToString("M/d/yyyy");
            string clock = time.ToString("HH:mm:ss");

            string deviceFile = "";
            string device = "";

            // Picks the display name and file name for the active device. If none of the three IDs
            // match, both stay empty.
            if (Utilities.id == Utilities.dispID)
            {
                deviceFile = "dispatcher";
                device = "Dispatcher II";
            }
            else if (Utilities.id == Utilities.agentID)
            {
                deviceFile = "agent";
                device = "Agent II";
            }
            else if (Utilities.id == Utilities.dtID)
            {
                deviceFile = "lookout_dt";
                device = "Lookout DT II";
            }

            string history = "";
            string historyTitle = "";

            if (type == 1)
            {
                history = "voltage history";
                historyTitle = "Voltage History";
            }
            else if (type == 0)
            {
                history = "event history";
                historyTitle = "Event History";
            }

            // Header line, then a timestamp line and a blank line, e.g. "Agent II Event History -
            // System ID 7".
            output += device + " " + historyTitle + " - System ID " + id + "\r\n";
            output += date + " - " + clock + "\r\n\r\n";

            // Numbers the rows in grid order, one per line, as "date - time - content". The loop
            // stops one row before Items.Count.
            for (int i = 0; i < table.Items.Count - 1; i++)
                output += (i + 1) + ". " + (table.Items[i] as Event).date + " - " + (table.Items[i] as Event).time + " - " + (table.Items[i] as Event).content + "\r\n";
            

            // A closing line is added after the rows, worded for the history type.
            if (type == 1)
            {
                output += "No Additional Voltages\r\n";
            }
            else if (type == 0)
            {
                output += "No Additional Events\r\n";
            }

            // Hands the report over with the history kind, device file name and system ID.
            TextFile.save(output, history, deviceFile, id);
        }

        //Print event/voltage list
        private void print_Click(object sender, RoutedEventArgs e)
        {
            string output = "";
            DateTime time = DateTime.Now;
            string date = time.ToString("M/d/yyyy");
            string clock = time.ToString("HH:mm:ss");

            string deviceFile = "";
            string device = "";

            if (Utilities.id == Utilities.dispID)
            {
                deviceFile = "dispatcher";
                device = "Dispatcher II";
            }
            else if (Utilities.id == Utilities.agentID)
            {
                deviceFile = "agent";
                device = "Agent II";
            }
            else if (Utilities.id == Utilities.dtID)
            {
                deviceFile = "lookout_dt";
                device = "Lookout DT II";
            }

            string historyTitle = "";
            string history = "";

            if (type == 1)
            {
                historyTitle = "Voltage History";
                history = "voltage history";
            }
            else if (type == 0)
            {
                historyTitle = "Event History";
                history = "event history";
            }

            // Same report text as save_Click.
            output += device + " " + historyTitle + " - System ID " + id + "\r\n";
            output += date + " - " + clock + "\r\n\r\n";
            
            for (int i = 0; i < table.Items.Count - 1; i++)
                    output += (i + 1) + ". " + (table.Items[i] as Event).date + " - " + (table.Items[i] as Event).time + " - " + (table.Items[i] as Event).content + "\r\n";
            

            if (type == 1)
            {
                output += "No Additional Voltages\r\n";
            }
            else if (type == 0)
            {
                output += "No Additional Events\r\n";
            }

            string tempPath = System.IO.Path.GetTempPath();

            if (!System.IO.Directory.Exists(tempPath + "Lookout"))
            {
                System.IO.Directory.CreateDirectory(tempPath + "Lookout");
            }

            // Uses the current time as a file time for a unique name inside the Lookout temp
            // folder, which the step above creates if needed.
            string filename = tempPath + "Lookout\\" + (System.DateTime.Now.ToFileTime().ToString() + ".txt");

            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            file.WriteLine(output);
            file.Close();

            // The second argument joins device, ID and history type with underscores, e.g.
            // "agent_7_event_history" for an agent event history with ID 7.
            Utilities.printTextFile(filename, deviceFile + "_" + id + "_" + history.Replace(" ", "_"));
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //Change date format
        private DateTime getDate(string source)
        {
            // Expects month/day/two-digit year. For example, "3/15/24" gives March 15, 2024. The
            // year is a byte, so parts above 255 throw.
            string[] split = source.Split('/');
            byte month = Convert.ToByte(split[0]);
            byte day = Convert.ToByte(split[1]);
            byte year = Convert.ToByte(split[2]);
            DateTime date = new DateTime(year + 2000, month, day);
            return date;
        }

        private void filterData()
        {
            // Starts again from the full list on every call, so each filter runs on fresh data and
            // never stacks on an earlier result.
            filtered.Clear();

            int time = timePeriod.SelectedIndex;
            int z = zone.SelectedIndex;

            foreach (Event event1 in events)
            {
                filtered.Add(event1);
            }

            // Index 0 keeps every period. The other cases remove entries older than a set number
            // of days.
            switch (time)
            {
                case 0:
                    break;
                // Compares calendar dates only, so any entry dated today is kept whatever its
                // time.
                case 1: //Today
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (!date.Date.Equals(DateTime.Now.Date))
                            filtered.Remove(event1);
                    }
                    break;
                case 2: //Yesterday
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        // Parsed dates fall at midnight while DateTime.Now carries the time of
                        // day. For example, at 10:00 on the 15th, an entry for the 14th is 1.42
                        // days old and is kept, one for the 13th is 2.42 days old and is removed,
                        // and one for the 15th is 0.42 days old and is removed.
                        if (((DateTime.Now) - date).TotalDays > 2 || ((DateTime.Now) - date).TotalDays < 1)
                            filtered.Remove(event1);
                    }
                    break;
                case 3: //This Week
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        // Keeps entries up to 7 days old, counted from now rather than from the
                        // start of the week. The later cases use 31, 92, 183, 365, 1825 and 3650
                        // days in the same way.
                        if (((DateTime.Now) - date).TotalDays > 7)
                            filtered.Remove(event1);
                    }
                    break;
                case 4: //This Month
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 31)
                            filtered.Remove(event1);
                    }
                    break;
                case 5: //Three Months
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 92)
                            filtered.Remove(event1);
                    }
                    break;
                case 6: //Six Months
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 183)
                            filtered.Remove(event1);
                    }
                    break;
                case 7: //This Year
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 365)
                            filtered.Remove(event1);
                    }
                    break;
                case 8: //Five Years
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 1825)
                            filtered.Remove(event1);
                    }
                    break;
                case 9: //Ten Years
                    foreach (Event event1 in events)
                    {
                        DateTime date = getDate(event1.date);
                        if (((DateTime.Now) - date).TotalDays > 3650)
                            filtered.Remove(event1);
                    }
                    break;
            }

            // Removing an entry already taken out by the time filter just does nothing, so the two
            // filters combine as an AND.
            if (type == 1)
            {
                switch (z)
                {
                    case 0:
                        break;
                    case 1: //Good battery
                        foreach (Event event1 in events)
                        {
                            // The voltage is the first space-separated word of the content, e.g.
                            // "12.4 V" gives 12.4, parsed with the current culture.
                            double voltage = Convert.ToDouble((event1.content.Split(' '))[0]);
                            if (voltage <= 12)
                                filtered.Remove(event1);
                        }
                        break;
                    case 2: //Charge battery
                        foreach (Event event1 in events)
                        {
                            double voltage = Convert.ToDouble((event1.content.Split(' '))[0]);
                            // The Charge band keeps 11 to 12 inclusive. Good keeps values over 12,
                            // and Dead keeps values under 11.
                            if (voltage > 12 || voltage < 11)
                                filtered.Remove(event1);
                        }
                        break;
                    case 3: //Dead battery
                        foreach (Event event1 in events)
                        {
                            double voltage = Convert.ToDouble((event1.content.Split(' '))[0]);
                            if (voltage >= 11)
                                filtered.Remove(event1);
                        }
                        break;
                }
            }
            else
            {
                // In event mode, index 1 keeps entries mentioning "Zone", and index 2 keeps those
                // that do not.
                if (z == 1)
                {
                    foreach (Event event1 in events)
                    {
                        if (!event1.content.Contains("Zone"))
                            filtered.Remove(event1);
                    }
                }
                else if (z == 2)
                {
                    foreach (Event event1 in events)
                    {
                        if (event1.content.Contains("Zone"))
                            filtered.Remove(event1);
                    }
                }
                else if (z > 2)
                {
                    foreach (Event event1 in events)
                    {
                        // Index z means zone z - 2, e.g. index 5 keeps content containing "Zone 3
                        // ". The trailing space stops "Zone 3" from matching "Zone 30".
                        if (!event1.content.Contains("Zone " + (z - 2) + " "))
                            filtered.Remove(event1);
                    }
                }
            }

            // filtered is the bound list itself, so the view must be refreshed for the grid to
            // show the changes.
            CollectionViewSource.GetDefaultView(table.ItemsSource).Refresh();
        }

        /// <summary>
        /// Runs on every period change, including the one raised from Window_Loaded. At that point
        /// the zone index may still be -1, which matches no zone case.
        /// </summary>
        private void timePeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            filterData();
        }

        private void zone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            filterData();
        }
    }
}
