/*
 * A WPF dialog that lets the user choose which sections of a device's configuration to export,
 * then writes them as a plain-text report. The constructor keeps references to view models and
 * settings pages owned by the caller. buildConfig reads those objects only when Continue is
 * pressed, so it reports their state at that moment. continue_Click turns the six checkboxes into
 * flags and builds the text, showing a wait window for the slow schedule section. It then saves
 * the text via TextFile.save. The check handler keeps Continue disabled while nothing is selected,
 * and Utilities.id picks device-specific wording and zone counts throughout.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

using ZalvaVio;
using ZalvaVio.General;
using ZalvaVio.View.Pages;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for ConfigurationFile.xaml
    /// </summary>
    public partial class ConfigurationFile : Window
    {
        /// <summary>
        /// device is only used as the first word of the report header; deviceFile is only passed on
        /// to TextFile.save.
        /// </summary>
        private string device = "";
        private string deviceFile = "";

        /// <summary>
        /// These view models are shared by reference with the caller, so edits made after the
        /// dialog opens still show up in the generated text.
        /// </summary>
        private ScheduleSettingsVM scheduleSettingsVM;
        private ScheduleVM scheduleVM;
        private ZoneMappingVM zoneMappingVM;
        private DeviceSettingsVM deviceSettingsVM;
        private PointSetupVM pointSetupVM;
        private ZoneDescriptionsVM zoneDescVM;

        /// <summary>
        /// Pages whose combo boxes are read directly through SelectionBoxItem, so the report shows
        /// each control's displayed selection rather than a value taken from a view model.
        /// </summary>
        private DeviceSettings settingsPage;
        private EmailPhoneSettings emailPhonePage;

        /// <summary>
        /// disp only ever enables the point checkbox; when it is false the checkbox keeps whatever
        /// enabled state the XAML gives it.
        /// </summary>
        public ConfigurationFile(bool disp, string device, string deviceFile, ScheduleSettingsVM scheduleSettings, ScheduleVM schedule, ZoneMappingVM zoneMapping, 
                    DeviceSettingsVM deviceSettings, PointSetupVM pointSetup, ZoneDescriptionsVM zoneDesc, DeviceSettings settingsPage, EmailPhoneSettings emailPhonePage)
        {
            // Must run before the named controls such as point are touched, because
            // InitializeComponent is what creates and connects them.
            InitializeComponent();

            scheduleSettingsVM = scheduleSettings;
            scheduleVM = schedule;
            zoneMappingVM = zoneMapping;
            deviceSettingsVM = deviceSettings;
            pointSetupVM = pointSetup;
            zoneDescVM = zoneDesc;

            this.settingsPage = settingsPage;
            this.emailPhonePage = emailPhonePage;

            this.device = device;
            this.deviceFile = deviceFile;

            //on some machines, dispatch points have to be programmed with the writer so this must be displayed
            if (disp)
                point.IsEnabled = true;
        }

        /// <summary>
        /// Preset selection: device settings and schedule settings on, the other four sections off;
        /// the check handler then updates the Continue button.
        /// </summary>
        private void default_Click(object sender, RoutedEventArgs e)
        {
            deviceSettings.IsChecked = true;
            scheduleSettings.IsChecked = true;
            descriptions.IsChecked = false;
            zone.IsChecked = false;
            point.IsChecked = false;
            schedules.IsChecked = false;
        }

        /// <summary>
        /// Hides the dialog, builds the report from the checked sections, saves it and closes;
        /// everything runs synchronously on the UI thread.
        /// </summary>
        private void continue_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();

            // The array order must match buildConfig's parameter order. Each IsChecked is read
            // with .Value, so every checkbox must hold true or false here, not null.
            bool[] settings = new bool[6]
            {
                    scheduleSettings.IsChecked.Value,
                    deviceSettings.IsChecked.Value,
                    descriptions.IsChecked.Value,
                    zone.IsChecked.Value,
                    point.IsChecked.Value,
                    schedules.IsChecked.Value
            };

            // The wait window is always created but only shown and closed when the schedule
            // section is requested, since that section walks 32 schedules × 8 days × 96 slots
            // twice.
            ScanningDrives scanning = new ScanningDrives("Please wait while a configuration text file is generated, this may take a few moments.", "Generating Configuration File");

            if(settings[5])
            {
                scanning.Show();
                try
                {
                    // Pauses the UI thread for half a second after Show and before the blocking
                    // build starts; any exception from Sleep is swallowed.
                    System.Threading.Thread.Sleep(500);
                }
                catch { }
            }

            string generatedFile = buildConfig(settings[0], settings[1], settings[2], settings[3], settings[4], settings[5]);

            if (settings[5])
            {
                scanning.Close();
            }

            // The report is handed off with the fixed label "configuration", the device file and
            // the system ID; how it is written out is decided inside TextFile.save.
            TextFile.save(generatedFile, "configuration", deviceFile, deviceSettingsVM.systemID);

            // Close after the earlier Hide ends the dialog for good.
            this.Close();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Converts a 15-minute slot index into "HH:mm". For example, 37 → 555 minutes → hour 9,
        /// minute 15 → "09:15", and 95 → "23:45".
        /// </summary>
        private string timeOccured(int number)
        {
            int hour = (number * 15) / 60;
            int min = (number * 15) % 60;

            return hour.ToString("00") + ":" + min.ToString("00");
        }

        /// <summary>
        /// Appends the sections in a fixed order: header, schedule settings, device settings,
        /// descriptions, zones, points, schedules. Each flag adds or skips its section on its own,
        /// and the result uses CRLF line endings throughout.
        /// </summary>
        private string buildConfig(bool scheduleSettings, bool deviceSettings, bool desc, bool zone, bool point, bool schedule)
        {
            string data = "";

            //Since a MS3, RMSL, or DT has less zones than 96, we can use that to save on time but making loops shorter
            int numOfZones = 96;

            //this is for zone loop
            int numOfDescribedZones = 96;

            // For the agent and DT device IDs, every zone loop stops at 5 zones and the
            // description loops stop at 4; all other IDs use 96 for both.
            if(Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                numOfZones = 5;
                numOfDescribedZones = numOfZones - 1;
            }

            // In "M/d/yyyy" the '/' is the current culture's date separator, so the header date
            // can differ between machines.
            string date = DateTime.Now.ToString("M/d/yyyy");
            string time = DateTime.Now.ToString("HH:mm:ss");

            // An empty system description is replaced with placeholder text; the description must
            // not be null, or .Length throws.
            data += device + " Configuration - System ID " + deviceSettingsVM.systemID + 
                            " (" + (deviceSettingsVM.systemDescription.Length > 0 ? deviceSettingsVM.systemDescription : "No System Description") + ")" + "\r\n";
            data += date + " - " + time + "\r\n\r\n";

            //****************Schedule Settings**************
            if (scheduleSettings)
            {
                // DT devices use "Sensors" where the other devices use "Zones".
                if(Utilities.id == Utilities.dtID)
                    data += "24/7 Sensors turned On: ";
                else
                    data += "24/7 Zones turned On: ";

                // Lists the 1-based numbers of enabled entries and leaves a trailing separator.
                // For example, entries 0 and 2 enabled → "1, 3, ".
                for (int i = 0; i < numOfZones; i++)
                    if (scheduleSettingsVM.onOff247[i].enabled)
                        data += (i + 1) + ", ";

                data += "\r\n";

                if (Utilities.id == Utilities.dtID)
                    data += "External Alarm Sensors turned On: ";
                else
                    data += "External Alarm Zones turned On: ";

                for (int i = 0; i < numOfZones; i++)
                    if (scheduleSettingsVM.ext247[i].enabled)
                        data += (i + 1) + ", ";

                data += "\r\n\r\n";

                // Fourteen holidays. An entry with month 0 prints its day as stored; any other
                // month prints day + 1, so a stored month 3, day 4 appears as "3/5".
                for (int i = 0; i < 14; i++)
                {
                    if(scheduleSettingsVM.holiday[i].month == 0)
                        data += "Holiday #" + (i + 1) + ": " + scheduleSettingsVM.holiday[i].month + "/" + scheduleSettingsVM.holiday[i].day + "\r\n";
                    else
                        data += "Holiday #" + (i + 1) + ": " + scheduleSettingsVM.holiday[i].month + "/" + (scheduleSettingsVM.holiday[i].day + 1) + "\r\n";
                }

                // Only DT reports gain for four PIR sensors; a setting outside 0–2 prints "Unknown
                // Gain".
                if(Utilities.id == Utilities.dtID)
                {
                    data += "\r\n";
                    for(int i = 0; i < 4; i++)
                    {
                        string gainSetting = "Unknown Gain";
                        switch(scheduleSettingsVM.gain[i].setting)
                        {
                            case 0:
                                gainSetting = "Low";
                                break;
                            case 1:
                                gainSetting = "Medium";
                                break;
                            case 2:
                                gainSetting = "High";
                                break;
                        }
                        data += "PIR " + (i + 1) + " Gain: " + gainSetting + "\r\n";
                    }
                }
                data += "\r\n";
            }

            //****************Device Settings**************
            if (deviceSettings)
            {
            
                // SelectionBoxItem is the item currently shown in the combo box, turned into text
                // by string concatenation.
                data += "Power On/Off Message: " + settingsPage.powerOnOff.SelectionBoxItem + "\r\n";
                data += "Active Sensor Mode: " + settingsPage.activeSensorMode.SelectionBoxItem + "\r\n";

                data += "Radio 1 Type: " + settingsPage.radioType.SelectionBoxItem + "\r\n";

                // DT reports a single radio type; every other device also gets a second radio
                // line.
                if (!(Utilities.id == Utilities.dtID))
                {
                    data += "Radio 2 Type: " + settingsPage.radio2Type.SelectionBoxItem + "\r\n";
                }

                data += "Cell Carrier: " + emailPhonePage.cellCarrier.SelectionBoxItem + "\r\n";
                data += "Number of Message Alert Tones: " + settingsPage.numAlertTones.SelectionBoxItem + "\r\n";
                data += "Remote Access Mode: " + settingsPage.remoteAccessMode.SelectionBoxItem + "\r\n";
                data += "Radio Power Save Mode: " + settingsPage.radioPowerSave.SelectionBoxItem + "\r\n";
                data += "Busy Channel Time (sec): " + settingsPage.busyTime.SelectionBoxItem + "\r\n";
                data += "Extra Radio Broadcasts: " + settingsPage.extraBroadcasts.SelectionBoxItem + "\r\n";
                data += "Alarm Holdoff Time (sec): " + settingsPage.alarmHoldoff.SelectionBoxItem + "\r\n";
                data += "Alarm Acknowledgement: " + settingsPage.alarmAcknowledgement.SelectionBoxItem + "\r\n";

                // Only the agent ID adds the two zone 4 entry-delay lines.
                if (Utilities.id == Utilities.agentID)
                {
                    data += "Zone 4 Entry Delay: " + settingsPage.zone4.SelectionBoxItem + "\r\n";
                    data += "Zone 4 Entry Delay Minutes: " + settingsPage.zone4Min.SelectionBoxItem + "\r\n";
                }

                data += "Email Alarms: " + emailPhonePage.emailAlarmsOnTrigger.SelectionBoxItem + "\r\n";
                data += "Email Method: " + emailPhonePage.emailSendMethod.SelectionBoxItem + "\r\n";
                string dst = deviceSettingsVM.daylightSavings ? "On" : "Off";
                data += "Daylight Savings: " + dst + "\r\n\r\n";

                data += "Email Server: " + deviceSettingsVM.serverName + "\r\n";
                data += "Port Number: " + deviceSettingsVM.portNumber + "\r\n";
                data += "Email Address: " + deviceSettingsVM.emailAddress + "\r\n";
                data += "Email Username: " + deviceSettingsVM.emailUsername + "\r\n";
                data += "APN: " + deviceSettingsVM.APN + "\r\n\r\n";

                data += "Daily Status Message: " + emailPhonePage.dsmOnOff.SelectionBoxItem + "\r\n";
                // A dsmMeridian of 0 keeps the stored hour, anything else adds 12, and minutes are
                // stored in 5-minute steps. For example, hour 3, meridian 1, dsmMin 6 → "15:30".
                string dsmHour = (deviceSettingsVM.dsmMeridian == 0) ? deviceSettingsVM.dsmHour.ToString("00") : 
                                                                                  ((deviceSettingsVM.dsmHour) + 12).ToString("00");
                data += "Daily Status Message Time: " + dsmHour + ":" + (deviceSettingsVM.dsmMin*5).ToString("00") + "\r\n";
                data += "Daily Status Message Phone Number: " + emailPhonePage.dsmPhone.Text + "\r\n";
                data += "Daily Status Message Carrier: " + emailPhonePage.dsmCarrier.SelectionBoxItem + "\r\n";
                data += "Daily Status Message Custom Carrier: " + deviceSettingsVM.dsmCustomCarrier + "\r\n\r\n";

                // The static addresses below are printed whether DHCP is enabled or not.
                data += "DHCP: " + (deviceSettingsVM.DHCP > 0 ? "Enabled" : "Disabled") + "\r\n";
                // staticIP holds 16 octets in blocks of four: address 0–3, gateway 4–7, subnet
                // mask 8–11, DNS server 12–15.
                data += "IPv4 Address: " + deviceSettingsVM.staticIP[0].data + "." + deviceSettingsVM.staticIP[1].data + "." +
                                           deviceSettingsVM.staticIP[2].data + "." + deviceSettingsVM.staticIP[3].data + "\r\n";
                data += "Default Gateway: " + deviceSettingsVM.staticIP[4].data + "." + deviceSettingsVM.staticIP[5].data + "." +
                                           deviceSettingsVM.staticIP[6].data + "." + deviceSettingsVM.staticIP[7].data + "\r\n";
                data += "Subnet Mask: " + deviceSettingsVM.staticIP[8].data + "." + deviceSettingsVM.staticIP[9].data + "." +
                                           deviceSettingsVM.staticIP[10].data + "." + deviceSettingsVM.staticIP[11].data + "\r\n";
                data += "DNS Server: " + deviceSettingsVM.staticIP[12].data + "." + deviceSettingsVM.staticIP[13].data + "." +
                                           deviceSettingsVM.staticIP[14].data + "." + deviceSettingsVM.staticIP[15].data + "\r\n";

                data += "\r\n";
            
                // Exactly four email slots are reported.
                for (int i = 0; i < 4; i++)
                    data += "Email #" + (i + 1) + ": " + deviceSettingsVM.email[i].content + "\r\n";

                data += "\r\n";
                data += "Test Email: " + deviceSettingsVM.testEmail + "\r\n";
                data += "\r\n";

                // Three phone slots. The cell and text flags together give "Call, Text", either
                // one alone gives "Call" or "Text", and neither gives "Disabled".
                for (int i = 0; i < 3; i++)
                {
                    string active = "Disabled";
                    if (deviceSettingsVM.phone[i].cell && deviceSettingsVM.phone[i].text)
                        active = "Call, Text";
                    else if (deviceSettingsVM.phone[i].cell)
                        active = "Call";
                    else if (deviceSettingsVM.phone[i].text)
                        active = "Text";

                    data += "Phone #" + (i + 1) + " (" + active + ")\r\n";
                    data += "Number: " + deviceSettingsVM.phone[i].content + "\r\n";
                    // The carrier combo box is found by name ("phone0Carrier" to "phone2Carrier").
                    // If that name is missing or is not a ComboBox, the as-cast yields null and
                    // reading SelectionBoxItem throws.
                    data += "Carrier: " + ((emailPhonePage.FindName("phone" + i + "Carrier")) as ComboBox).SelectionBoxItem + "\r\n";
                    data += "Custom Carrier: " + deviceSettingsVM.phone[i].suffix + "\r\n";
                    data += "\r\n";
                }

                data += "Test Phone\r\n";
                data += "Number: " + deviceSettingsVM.testPhone + "\r\n";
                data += "Carrier: " + emailPhonePage.testPhoneCarrier.SelectionBoxItem + "\r\n";
                data += "Custom Carrier: " + deviceSettingsVM.testPhoneSuffix + "\r\n";
                data += "\r\n";
            }
            //****************Descriptions**************
            if (desc)
            {
                // All three description lists use numOfDescribedZones, giving 4 entries for agent
                // and DT devices and 96 for the others. Each text is wrapped in quotes so leading
                // or trailing spaces stay visible.
                for (int i = 0; i < numOfDescribedZones; i++)
                    data += "Zone Description #" + (i + 1) + ": \"" + zoneDescVM.zoneDesc[i].description + "\"\r\n";

                data += "\r\n";

                for (int i = 0; i < numOfDescribedZones; i++)
                    data += "Zone Note #" + (i + 1) + ": \"" + zoneDescVM.zoneNote[i].description + "\"\r\n";

                data += "\r\n";

                for (int i = 0; i < numOfDescribedZones; i++)
                    data += "Email/Text Message #" + (i + 1) + ": \"" + zoneDescVM.messageContent[i].description +"\"\r\n";

                data += "\r\n";
            }
            //****************Zones**************
            if (zone)
            {
                // Zone index 4 (Zone #5) is labelled Tamper for every ID except dispID, including
                // 96-zone devices; all other zones show their description.
                for (int i = 0; i < numOfZones; i++)
                {
                    //Only DT and MS3W have tampers listed at zone 5
                    if (Utilities.id != Utilities.dispID && i == 4)
                        data += "Zone #" + (i + 1) + " (Tamper)\r\n";
                    else
                        data += "Zone #" + (i + 1) + " (" + zoneDescVM.zoneDesc[i].description + ")\r\n";

                    // Schedule numbers are stored zero-based and printed one-based, so a stored 0
                    // reads as schedule 1.
                    data += "On/Off Schedule: " + (zoneMappingVM.zoneMaps[i].onOff+1) + "\r\n";
                    data += "Broadcast Schedule: " + (zoneMappingVM.zoneMaps[i].broadcast+1) + "\r\n\r\n";
                }
            }
            //****************Points**************
            if (point)
            {
                // The point count comes from the static PointSetupVM.numOfWirelessPoints, not from
                // the device ID. A zone value of 0 prints as "xx".
                for(int i = 0; i < PointSetupVM.numOfWirelessPoints; i++)
                {
                    data += "Point #" + (i + 1) + "\r\n";
                    data += "Description: \"" + pointSetupVM.points[i].description + "\"\r\n";
                    string zoneNum = (pointSetupVM.points[i].zone0 == 0) ? "xx" : (pointSetupVM.points[i].zone0).ToString();
                    data += "Zone: " + zoneNum + "\r\n\r\n";

                    // RoverButton points also list their zoneArray entries from index 1 onward;
                    // index 0 of zoneArray is not printed here.
                    if(pointSetupVM.points[i].style == PointSetupVM.PointStyles.RoverButton)
                    {
                        for(int j = 1; j < pointSetupVM.points[i].zoneArray.Length; j++)
                        {
                            zoneNum = (pointSetupVM.points[i].zoneArray[j] == 0) ? "xx" : (pointSetupVM.points[i].zoneArray[j]).ToString();
                            data += "Zone: " + zoneNum + "\r\n\r\n";
                        }
                    }
                }
                
                
            }
            //****************Schedule**************
            if (schedule)
            { 
                // 32 schedules, each with 8 day entries named by Utilities.dayOfWeek(0–7), and
                // each day holding 96 quarter-hour slot bytes.
                for (byte i = 0; i < 32; i++)
                {
                    data += "On/Off/Broadcast Schedule " + (i+1) + "\r\n\r\n";

                    for (int j = 0; j < 8; j++)
                    {
                        data += Utilities.dayOfWeek((byte)j) + ": ";

                        // First pass: prints a line each time bit 0 changes. prev starts as null,
                        // so slot 0 always prints on the day's line, and later changes are
                        // indented by five spaces. For example, off for slots 0–31, on for 32–71
                        // and off after that → "Off - 00:00", "On - 08:00", "Off - 18:00".
                        bool? prev = null;
                        for(byte x = 0; x < 96; ++x)
                        {
                            BitArray oneByte = Utilities.readByte((byte)scheduleVM.schedules[i].days[j].data[x]);

                            //Check LSB of 15-min event to determine on or off
                            bool flag = oneByte[0];
                            if(flag != prev)
                            {
                                if(prev != null)
                                    data += "     ";

                                if (flag)
                                    data += "On - " + timeOccured(x) + "\r\n";
                                else
                                    data += "Off - " + timeOccured(x) + "\r\n";

                                prev = flag;
                            }
                        }

                        // Second pass: whenever the byte with bit 0 cleared differs from the
                        // previous slot, it prints an indented line naming the set channels and
                        // the slot time. For example, 0x06 → "Radio 1 + Radio 2 - hh:mm", and 0x00
                        // prints just "- hh:mm". Bits 0x40 and 0x80 take part in the comparison
                        // but have no name, so a change in them alone prints a line without
                        // channel names.
                        byte? prevRadio = null;
                        for (byte x = 0; x < 96; ++x)
                        {
                            //Mask LSB of 15-min event leaving all 7 radio messages
                            byte thisRadio = (byte)((scheduleVM.schedules[i].days[j].data[x]) & (0xFE));
                            if (thisRadio != prevRadio)
                            {
                                // first suppresses the "+ " joiner before the first channel name
                                // on the line.
                                bool first = true;
                                data += "     ";

                                //0b00000010 (rd wr t1)
                                if ((thisRadio & 0x02) > 0)
                                {
                                    if(!first)
                                        data += "+ ";
                                    else
                                        first = false;

                                    data += "Radio 1 ";
                                }

                                //0b00000100
                                if ((thisRadio & 0x04) > 0)
                                {
                                    if (!first)
                                        data += "+ ";
                                    else
                                        first = false;

                                    data += "Radio 2 ";
                                }

                                //0b00001000 (ph cl)
                                if ((thisRadio & 0x08) > 0)
                                {
                                    if (!first)
                                        data += "+ ";
                                    else
                                        first = false;

                                    data += "Phone ";
                                }

                                //0b00010000 (tx tu)
                                if ((thisRadio & 0x10) > 0)
                                {
                                    if (!first)
                                        data += "+ ";
                                    else
                                        first = false;

                                    data += "Text ";
                                }

                                //0b00100000 (mail)
                                if ((thisRadio & 0x20) > 0)
                                {
                                    if (!first)
                                        data += "+ ";
                                    else
                                        first = false;

                                    data += "Email ";
                                }

                                data += "- " + timeOccured(x) + "\r\n";

                                prevRadio = thisRadio;
                            }
                        }
                    }

                    //Add new line at the end of every schedule except the last one
                    if(i < 31)
                    {
                        data += "\r\n";
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Runs from each checkbox event. The IsLoaded guard ignores events raised while the XAML
        /// is still being loaded, when later named controls such as the Continue button may not yet
        /// be assigned.
        /// </summary>
        private void check(object sender, RoutedEventArgs e)
        {
            if(this.IsLoaded)
            if(deviceSettings.IsChecked == false && scheduleSettings.IsChecked == false && descriptions.IsChecked == false
                && zone.IsChecked == false && point.IsChecked == false && schedules.IsChecked == false)
            {
                // Continue is disabled only when all six boxes are exactly false, so buildConfig
                // is never reached with nothing selected; a null (indeterminate) box counts as
                // selected.
                this.@continue.IsEnabled = false;
            }
            else
            {
                this.@continue.IsEnabled = true;
            }
        }
    }
}
