/*
 * Moves a device's configuration and logs between in-memory view-models and fixed-size binary
 * files: full settings files, event and voltage history, and point ID tables, plus readers for a
 * second, Dispatcher-only settings and table layout. loaded(), or forceLoad(), first takes the
 * view-models and two settings pages from whichever main window hosts the program. Every save and
 * load method then works on those shared fields, so one of the two must have run first. Settings
 * and table files are written and read as fixed sequences of blocks through one reused buffer,
 * with text padded to fixed widths, so any change to a writer's offsets or block sizes needs the
 * same change in its reader. Utilities.id selects file extensions, zone counts and generated
 * labels; the page also exports text reports, opens PDF report, print and drive dialogs, and keeps
 * a recently saved documents list.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections;
using System.Collections.Generic;
using ZalvaVio.ViewModel;
using ZalvaVio.General;
using System.Diagnostics;
using System.Threading;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for FileOperations.xaml
    /// </summary>
    public partial class FileOperations : UserControl
    {
        /// <summary>
        /// Lower-case product key passed to TextFile.save and to the PDF report builders. loaded()
        /// replaces this default with the key for the current product id.
        /// </summary>
        string deviceFile = "unknown_device";
        /// <summary>
        /// Product name used in report headings and passed to every BinaryFile dialog. It is
        /// public, so other code can read or set it, and loaded() overwrites it for each of the
        /// three known product ids.
        /// </summary>
        public string device = "Unknown Device";

        /// <summary>
        /// These view-model fields and the two page fields below stay null until loaded() copies
        /// them from the main window. The save and load methods read them with no null check, so
        /// loaded() or forceLoad() must run before any of them.
        /// </summary>
        ScheduleSettingsVM scheduleSettings;
        ScheduleVM schedule;
        ZoneMappingVM zoneMapping;
        DeviceSettingsVM deviceSettings;
        PointSetupVM pointSetup;
        ZoneDescriptionsVM zoneDesc;
        RepeatersVM repeaters; 
        HistoryVM eventHistory;
        VoltageVM voltHistory;
        /// <summary>
        /// The settings page text boxes are written directly during a load (system ID, date,
        /// firmware and versions). The email page supplies the GSM combo box whose selected index
        /// is stored in byte 61 of the settings file.
        /// </summary>
        DeviceSettings settingsPage;
        EmailPhoneSettings emailPage;

        /// <summary>
        /// Words used to build placeholder notes and messages for zones 5 to 96 on five-zone
        /// products. loaded() sets extraDevice for each product, but sets extraKeyword to "Sensor"
        /// only for the dtID product; the others keep "Zone".
        /// </summary>
        string extraKeyword = "Zone";
        string extraDevice = "Agent";
        
        /// <summary>
        /// Every settings file is exactly this many bytes. save pads to this length, and both
        /// settings loaders refuse a file of any other length before reading it.
        /// </summary>
        const int ConfigFileSize = 250000;
        /// <summary>
        /// Point ID table files are padded to this length when saved and must have exactly this
        /// length to be loaded by loadMap.
        /// </summary>
        const int PointIDFileSize = 5000;

        public FileOperations()
        {
            InitializeComponent();

            // Only the product whose id is dispID gets the point/zone report button made visible;
            // for the others it keeps the visibility set in the XAML.
            if (Utilities.id == Utilities.dispID)
                savePointZone.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Returns true when the running product is the dispID one. The result is passed as a flag
        /// to the two PDF report builders and to Utilities.eventFromData when event text is built.
        /// </summary>
        bool dispatcher()
        {
            if (Utilities.id == Utilities.dispID)
                return true;
            else
                return false;
        }

        #region PRINT

        private void print_Click(object sender, RoutedEventArgs e)
        {
            // TextFile.open returns the chosen path; an empty string means no file was chosen, and
            // the method returns before anything is printed.
            string fileName = TextFile.open();

            if (fileName.Equals(""))
                return;

            Utilities.printTextFile(fileName);
        }

        #endregion

        #region FORMAT

        private void formatSD_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is built first so it can count the removable drives. With none found it
            // is closed without being shown, and a message explains that the drive must be
            // formatted as FAT32 to be recognized.
            RemovableDrives formatDialog = new RemovableDrives();

            int count = formatDialog.getRemovableDrivesCount();

            if (count > 0)
                formatDialog.ShowDialog();
            else
            {
                formatDialog.Close();
                MessageBox.Show("No removable drives were found on your computer; if your removable drive is currently plugged into the computer but isn't being recognized then please note that for your removable drive to be recognized it must be formatted in the FAT32 filesystem.", "No Removable Drives Found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void formatFAT32_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same pattern as formatSD_Click, but with the FormatDrive dialog and a
            // shorter message when no removable drive is found.
            FormatDrive formatDialog = new FormatDrive();

            int count = formatDialog.getRemovableDrivesCount();

            if (count > 0)
                formatDialog.ShowDialog();
            else
            {
                formatDialog.Close();
                MessageBox.Show("No removable drives were found on your computer.", "No Removable Drives Found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #endregion

        #region SD-Card/Config-File

        /// <summary>
        /// Writes the whole configuration in two passes. The first pass creates the file and fills
        /// it with ConfigFileSize zero bytes. The second pass reopens it and writes 13 blocks from
        /// offset 0 (101, 52, 116, 192, 24576, 9408, 10100, 20, 15360, 228, 740, 301 and 9644
        /// bytes, 70838 in total), so the rest of the file stays zero. loadSettings reads the
        /// blocks in the same order.
        /// </summary>
        public void save()
        {
            // The view-models are taken when the File tab is shown; the closing prompt may save before that.
            forceLoad();

            // These are the 96-zone Dispatcher sizes. The agentID and dtID products use 5 alarm
            // zones and 4 described zones, but the file keeps room for 96, and the unused slots
            // are written with fixed filler values.
            int numAlarmZones = 96;
            int numZones = 96;

            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                numAlarmZones = 5;
                numZones = numAlarmZones - 1;
            }

            string fileName = "";

            // The product id picks the file extension handed to the save dialog. For any other id
            // fileName stays empty, and the check below returns without saving.
            if (Utilities.id == Utilities.dispID)
                fileName = BinaryFile.save(device, "Settings", "CONFIG", "DIS");
            else if (Utilities.id == Utilities.agentID)
                fileName = BinaryFile.save(device, "Settings", "CONFIG", "AGT");
            else if (Utilities.id == Utilities.dtID)
                fileName = BinaryFile.save(device, "Settings", "CONFIG", "LDT");

            // No file selected, cancel.
            if (fileName.Equals(""))
                return;

            // Only the file name part is changed: its spaces become underscores, so "My Site.DIS"
            // is saved as "My_Site.DIS"; spaces in the folder path are kept.
            fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName).Replace(" ", "_"));

            // No parent directory -> No Saving.
            if (!Directory.Exists(Directory.GetDirectoryRoot(fileName)))
            {
                // Reached when the root of the chosen path, such as a drive that has been removed,
                // no longer exists. Folders below the root are not tested by this check.
                MessageBox.Show("The save directory you have chosen cannot be found.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // A modeless wait window stays open during both passes. It is closed on each handled
            // failure path below and again before the success message.
            ScanningDrives configWait = new ScanningDrives("Please wait while we save your configuration data to your SD card, this may take a few moments.", "Saving Configuration");

            configWait.Show();

            try
            {
                // First pass: FileMode.Create creates or truncates the file, and ConfigFileSize
                // zero bytes are written one at a time. The second pass can then open it with
                // FileMode.Open and overwrite it in place while the length stays at 250000.
                using (FileStream file = new FileStream(fileName, FileMode.Create))
                {
                    using (BinaryWriter writer = new BinaryWriter(file))
                    {
                        try
                        {
                            for (int i = 0; i < ConfigFileSize; i++)
                                writer.Write((byte)0);
                        }
                        catch
                        {
                            configWait.Close();
                            MessageBox.Show("Your settings file failed to save correctly.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            writer.Close();
                            return;
                        }
                        finally
                        {
                            writer.Close();
                        }
                    }
                }
            }
            catch (IOException x)
            {
                // Any IOException raised while the file is created is reported as the file being
                // in use; the exception text itself is discarded.
                x.ToString();
                MessageBox.Show("Your settings file is already in use by another application.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                configWait.Close();
                return;
            }

            // One 24576-byte scratch buffer, the size of the largest block (the schedules), is
            // refilled from offset 0 for each block and written by length. Each block's offsets
            // below therefore start again at 0, and bytes a block does not set keep whatever an
            // earlier block left there.
            Byte[] config = new Byte[24576];

            try
            {
                // Second pass: FileMode.Open keeps the zero-filled length, so writing the 70838
                // data bytes leaves the tail of the file as zeros.
                using (FileStream file = new FileStream(fileName, FileMode.Open))
                {
                    using (BinaryWriter writer = new BinaryWriter(file))
                    {
                        try
                        {
                            DateTime current = DateTime.Now;

                            // The 16-bit system ID is stored high byte first: 4660 (0x1234)
                            // becomes 0x12 in byte 1 and 0x34 in byte 2, and the loaders rebuild
                            // it as (byte1 << 8) + byte2.
                            Byte systemLHB = (Byte)((deviceSettings.systemID >> 8) & 0xFF);
                            Byte systemRHB = (Byte)(deviceSettings.systemID & 0xFF);

                            // Byte 0 holds the product id. loadSettings and loadSettings128 refuse
                            // any file whose byte 0 differs from the running product's id, so a
                            // file only loads into the same product type.
                            config[0] = (Byte)Utilities.id;
                            config[1] = systemLHB;
                            config[2] = systemRHB;
                            // Bytes 3 to 7 stamp the save time as month, day, years since 2000,
                            // hour and minute. The loaders rebuild systemDateTime from them and
                            // show it on the settings page.
                            config[3] = (Byte)current.Month;
                            config[4] = (Byte)current.Day;
                            config[5] = (Byte)(current.Year - 2000);
                            config[6] = (Byte)current.Hour;
                            config[7] = (Byte)current.Minute;
                            // Holdoff and busy-channel settings are turned from UI indexes into
                            // stored bytes by Utilities helpers; the loaders use the matching
                            // toHoldoffIndex and toBusyIndex helpers to turn them back.
                            config[8] = Utilities.fromHoldoffIndex(deviceSettings.alarmHoldoffTime);
                            config[9] = Utilities.fromBusyIndex(deviceSettings.busyChannelTime);
                            config[10] = (Byte)deviceSettings.powerSaveMode;
                            config[11] = (Byte)deviceSettings.powerOnOff;
                            config[12] = (Byte)deviceSettings.numAlertTones;
                            // Boolean settings such as daylight savings are stored as 1 or 0; the
                            // loaders use Convert.ToBoolean, so any nonzero byte reads back as
                            // true.
                            config[13] = (Convert.ToByte(deviceSettings.daylightSavings) == 1 ? (Byte)1 : (Byte)0);
                            config[14] = (Byte)deviceSettings.radio1Type;
                            config[15] = (deviceSettings.alarmAcknowledgement == 1 ? (Byte)1 : (Byte)0);
                            config[16] = (deviceSettings.zone4 == 1 ? (Byte)1 : (Byte)0);
                            config[17] = (Byte)deviceSettings.dsmHour;
                            // The DSM hour is stored in 24-hour form: hour 3 with dsmMeridian set
                            // becomes 15, and the loaders split 15 back into hour 3 and meridian
                            // 1.
                            if (deviceSettings.dsmMeridian > 0)
                                config[17] += 12;

                            // dsmMin is an index in 5-minute steps, so index 3 is stored as 15 and
                            // divided by 5 again when loaded.
                            config[18] = (Byte)(deviceSettings.dsmMin * 5);
                            config[19] = (Byte)deviceSettings.displayContrast;
                            config[20] = (Byte)deviceSettings.displayBrightness;
                            config[21] = (Byte)deviceSettings.volumeSpeaker;
                            config[22] = (Byte)deviceSettings.volumeRadio;
                            config[23] = (Byte)deviceSettings.volumePhone;
                            config[24] = (Byte)deviceSettings.activeSensorMode;
                            // Byte 25 records the alarm zone count, 96 or 5. Neither loader reads
                            // it back; they take the count from the running product id instead.
                            config[25] = (Byte)numAlarmZones;
                            config[26] = (Byte)deviceSettings.radio2Type;
                            config[27] = (Byte)deviceSettings.remoteAccessMode;
                            config[28] = (Byte)deviceSettings.extraBroadcasts;
                            config[29] = (Byte)deviceSettings.dsm;
                            config[30] = (Byte)deviceSettings.SSLTLSOnOff;
                            config[31] = (Byte)deviceSettings.emailAlarmsOnTrigger;
                            config[32] = (Byte)deviceSettings.emailSendMethod;                      
                            // zone4Min is stored one higher than its index, so index 0 is written
                            // as 1 and the loaders subtract 1.
                            config[33] = (Byte)(deviceSettings.zone4Min + 1);
                            config[34] = (Byte)deviceSettings.volumeCellPhone;
                            config[35] = (Byte)deviceSettings.phoneType;

                            // Byte 36 packs the cell and text flags of the three phone entries
                            // into bit pairs: elements 0-1 for phone 0, 2-3 for phone 1 and 4-5
                            // for phone 2. Elements 6 and 7 stay false, and Utilities.makeByte
                            // fixes the bit order.
                            BitArray con1 = new BitArray(8);

                            for (byte temp = 0; temp < 6; temp += 2)
                            {
                                con1[temp] = deviceSettings.phone[temp / 2].cell;
                                con1[temp + 1] = deviceSettings.phone[temp / 2].text;
                            }

                            config[36] = Utilities.makeByte(con1);

                            config[37] = (Byte)deviceSettings.cellCarrier;
                            // Port numbers are split high byte first in the same way as the system
                            // ID, so 8080 (0x1F90) becomes 0x1F and 0x90.
                            config[38] = (Byte)((deviceSettings.portNumber >> 8) & 0xFF);
                            config[39] = (Byte)(deviceSettings.portNumber & 0xFF);
                            config[40] = (Byte)deviceSettings.displayOnOff;
                            config[41] = (Byte)deviceSettings.DHCP;

                            // Bytes 42 to 44 hold the provider index of each of the three phone
                            // entries, and byte 45 holds the test phone's provider.
                            for (byte temp = 0; temp < 3; temp++)
                                config[42 + temp] = (Byte)deviceSettings.phone[temp].provider;

                            config[45] = (Byte)deviceSettings.testPhoneProvider;
                            config[46] = (Byte)deviceSettings.dsmCarrier;
                            // Bytes 47 to 49 are not set, so they stay 0 in the new buffer. The
                            // server port takes bytes 50 and 51, high byte first.
                            config[50] = (Byte)((deviceSettings.serverPort >> 8) & 0xFF);
                            config[51] = (Byte)(deviceSettings.serverPort & 0xFF);

                            // System Firmware Version
                            config[52] = Convert.ToByte(deviceSettings.systemFirmware.Substring(0, 1));
                            // The firmware string is split by position: the first character and
                            // everything from index 2, so "3.17" gives 3 and 17. Convert.ToByte
                            // throws on text that is not a number from 0 to 255, which sends the
                            // save to the catch below.
                            config[53] = Convert.ToByte(deviceSettings.systemFirmware.Substring(2));

                            config[54] = Convert.ToByte(System.Windows.Application.ResourceAssembly.GetName().Version.ToString().Substring(0, 1));
                            config[55] = Convert.ToByte(System.Windows.Application.ResourceAssembly.GetName().Version.ToString().Substring(2, 1));

                            config[56] = (Byte)deviceSettings.timezone;
                            config[57] = Convert.ToByte(deviceSettings.autoTimeUpdate) == 1 ? (Byte)1 : (Byte)0;
                            
                            // Battery Change Date Reserved for Device Usage Only
                            config[58] = 0;
                            config[59] = 0;
                            config[60] = 0;

                            // Byte 61 is read straight from the email page's GSM combo box, so
                            // that page control must exist when save runs.
                            config[61] = Convert.ToByte(emailPage.GSMSelection.SelectedIndex);

                            // CPLD and Boot Loader Versions (Device usage only)
                            for (int i = 62; i <= 100; i++)
                                config[i] = 0;

                            // Block 1 is bytes 0 to 100 of the buffer. The loaders read the same
                            // 101 bytes and check byte 0 before taking any other value from it.
                            writer.Write(config, 0, 101);

                            // The next two loops build the zone bitmaps: bytes 0-11 carry 96
                            // ext247 flags and bytes 12-23 carry 96 onOff247 flags. Zone n goes to
                            // element n % 8 of the BitArray for byte n / 8, so zone 13 is element
                            // 5 of byte 1.
                            int limit = 12;     // 96 Alarm Zones.

                            for (byte temp = 0; temp < limit; temp++)
                            {
                                Boolean[] result = new Boolean[8];

                                // Five-zone products fill only the first byte from their five
                                // flags; its other three bits and the other 11 bytes are set to
                                // false.
                                if (numAlarmZones == 5)
                                {
                                    if (temp == 0)
                                    {
                                        for (byte pos = 0; pos < numAlarmZones; pos++)
                                            result[pos] = scheduleSettings.ext247[pos].enabled;

                                        for (int pos = numAlarmZones; pos < 8; pos++)
                                            result[pos] = false;
                                    }
                                    else
                                    {
                                        for (byte pos = 0; pos < 8; pos++)
                                            result[pos] = false;
                                    }
                                }
                                else
                                {
                                    for (byte pos = 0; pos < 8; pos++)
                                        result[pos] = scheduleSettings.ext247[temp * 8 + pos].enabled;
                                }

                                BitArray res = new BitArray(result);

                                config[temp] = Utilities.makeByte(res);
                            }

                            for (byte temp = 12; temp < 24; temp++)
                            {
                                Boolean[] result = new Boolean[8];

                                if (numAlarmZones == 5)
                                {
                                    if (temp == 12)
                                    {
                                        for (byte pos = 0; pos < numAlarmZones; pos++)
                                            result[pos] = scheduleSettings.onOff247[pos].enabled;

                                        // For onOff247, the unused bits and bytes of a five-zone
                                        // product are filled with true instead of false.
                                        for (int pos = numAlarmZones; pos < 8; pos++)
                                            result[pos] = true;       
                                    }
                                    else
                                    {
                                        for (byte pos = 0; pos < 8; pos++)
                                            result[pos] = true;
                                    }
                                }
                                else
                                {
                                    for (byte pos = 0; pos < 8; pos++)
                                        result[pos] = scheduleSettings.onOff247[(temp - 12) * 8 + pos].enabled;
                                }

                                BitArray res = new BitArray(result);

                                config[temp] = Utilities.makeByte(res);
                            }

                            int pCount;
                            int position = 24;

                            // Bytes 24 to 51 carry dsmPhone one byte per character, padded with
                            // spaces (0x20) to 28 bytes. The loaders read 28 bytes, and Trim
                            // removes the padding again.
                            foreach (char t in deviceSettings.dsmPhone)
                            {
                                config[position] = (Byte)t;
                                position++;
                            }

                            pCount = deviceSettings.dsmPhone.Length;
                            for (byte count = 0; count < (28 - pCount); count++)
                                config[count + position] = 0x20;

                            // Block 2 is 52 bytes: the two 12-byte bitmaps plus the 28-byte DSM
                            // phone field.
                            writer.Write(config, 0, 52);

                            byte lengthHolder;
                            int phoneCount;
                            // Block 3 starts with the three phone numbers at 28 bytes each
                            // (offsets 0, 28 and 56). Holidays follow at 84 and gains at 112,
                            // making 116 bytes in all.
                            for (byte temp = 0; temp < 3; temp++)
                            {
                                phoneCount = temp * 28;

                                foreach (char t in deviceSettings.phone[temp].content)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                lengthHolder = (byte)deviceSettings.phone[temp].content.Length;
                                for (byte count = 0; count < (28 - lengthHolder); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // Fourteen holidays take two bytes each at 84 to 111: the month, then
                            // the day index plus 1. Month 0 marks an unused slot, and its day byte
                            // is forced to 0. For example, holiday 2 with month 7 and day index 3
                            // goes to bytes 88 and 89 as 7 and 4.
                            for (byte temp = 84; temp < 112; temp += 2)
                            {
                                config[temp] = (Byte)scheduleSettings.holiday[(temp - 84) / 2].month;       // Month of year.

                                if (config[temp] == 0)
                                    config[temp + 1] = 0;       // 0 Day.
                                else
                                    config[temp + 1] = (Byte)(scheduleSettings.holiday[(temp - 84) / 2].day + 1);       // Day of month.
                            }

                            // Bytes 112 to 115 hold four gain values. Only the dtID product
                            // converts its gain settings with fromGainIndex; the other products
                            // store 36 in each of the four bytes.
                            for (byte temp = 112; temp < 116; temp++)
                                config[temp] = (Byte)(Utilities.id == Utilities.dtID ? Utilities.fromGainIndex(scheduleSettings.gain[temp - 112].setting) : 36);

                            writer.Write(config, 0, 116);

                            // Block 4 (192 bytes) holds the on/off mapping of each alarm zone at
                            // 0-95 and the broadcast mapping at 96-191. Both are stored one higher
                            // than the view-model value, and the loaders subtract 1 to restore it.
                            for (int temp = 0; temp < numAlarmZones; temp++)
                                config[temp] = (Byte)(zoneMapping.zoneMaps[temp].onOff + 1);

                            // Five-zone products fill the mappings of zones 6 to 96 with 1, which
                            // reads back as 0, although the loaders only read the first five.
                            if (numAlarmZones == 5)
                            {
                                for (int temp = numAlarmZones; temp < 96; temp++)
                                    config[temp] = 1;
                            }

                            for (int temp = 0; temp < numAlarmZones; temp++)
                                config[temp + 96] = (Byte)(zoneMapping.zoneMaps[temp].broadcast + 1);

                            if (numAlarmZones == 5)
                            {
                                for (int temp = numAlarmZones; temp < 96; temp++)
                                    config[temp + 96] = 1;
                            }

                            writer.Write(config, 0, 192);

                            // Block 5 holds 32 schedules of 8 day rows of 96 slots, flattened as
                            // schedule * 768 + day * 96 + slot. Schedule 2, day 1, slot 10 is byte
                            // 1642.
                            for (byte cInt = 0; cInt < 32; cInt++)
                            {
                                for (byte dInt = 0; dInt < 8; dInt++)
                                {
                                    for (byte tInt = 0; tInt < 96; tInt++)
                                        config[cInt * 768 + dInt * 96 + tInt] = (Byte)schedule.schedules[cInt].days[dInt].data[tInt];
                                }
                            }

                            // All 24576 bytes of the buffer are written here, so this block sets
                            // the buffer's size.
                            writer.Write(config, 0, 24576);

                            // Block 6 starts with the zone descriptions: 28 bytes each at zone *
                            // 28, for zones 0 to numZones - 1.
                            for (byte temp = 0; temp < numZones; temp++)
                            {
                                phoneCount = temp * 28;

                                foreach (char t in zoneDesc.zoneDesc[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = zoneDesc.zoneDesc[temp].description.Length;
                                for (byte count = 0; count < (28 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // Four-zone products fill the other 92 description slots, from byte
                            // 112, with spaces only, because the label is empty.
                            if (numZones == 4)
                            {
                                for (int i = numZones; i < 96; i++)
                                {
                                    String zoneLabel = "";
                                    Array.Copy(Encoding.ASCII.GetBytes(zoneLabel), 0, config, i * 28, zoneLabel.Length);

                                    for (int j = zoneLabel.Length; j < 28; j++)
                                    {
                                        config[i * 28 + j] = 0x20;
                                    }
                                }
                            }

                            // Wireless point descriptions follow at 2688 (96 * 28) in 28-byte
                            // slots, one for each entry in pointSetup.points. After the zone
                            // descriptions, the 9408-byte block has room for 240 of them.
                            for (short temp = 0; temp < pointSetup.points.Count; temp++)
                            {
                                phoneCount = temp * 28 + 2688;

                                foreach (Char t in pointSetup.points[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = pointSetup.points[temp].description.Length;
                                for (byte count = 0; count < (28 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // Block 6 is written as 9408 bytes. loadSettings reads descriptions
                            // for PointSetupVM.numOfWirelessPoints points back from the same
                            // offsets.
                            writer.Write(config, 0, 9408);

                            // Block 7 holds the zone notes at 100 bytes each from 0. Four email
                            // entries follow at 9600, 9700, 9800 and 9900, then a fifth all-space
                            // slot at 10000, making 10100 bytes in all.
                            for (byte temp = 0; temp < numZones; temp++)
                            {
                                phoneCount = temp * 100;

                                foreach (char t in zoneDesc.zoneNote[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = zoneDesc.zoneNote[temp].description.Length;
                                for (byte count = 0; count < (100 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // Notes for zones 5 to 96 of four-zone products get a generated label
                            // padded to 100 bytes, such as "Zone 5", or "Sensor 5" for the dtID
                            // product once loaded() has set the keyword.
                            if (numZones == 4)
                            {
                                for (int i = numZones; i < 96; i++)
                                {
                                    String noteLabel = extraKeyword + " " + (i + 1);
                                    Array.Copy(Encoding.ASCII.GetBytes(noteLabel), 0, config, i * 100, noteLabel.Length);

                                    for (int j = noteLabel.Length; j < 100; j++)
                                    {
                                        config[i * 100 + j] = 0x20;
                                    }
                                }
                            }

                            // The loop covers five slots, but only email entries 0 to 3 come from
                            // the settings, and their text is upper-cased; slot 4 is all spaces.
                            for (byte temp = 0; temp < 5; temp++)
                            {
                                if (temp == 4)
                                {
                                    for (byte count = 0; count < 100; count++)
                                        config[count + 400 + 9600] = 0x20;
                                }
                                else
                                {
                                    phoneCount = temp * 100 + 9600;

                                    foreach (Char t in deviceSettings.email[temp].content)
                                    {
                                        config[phoneCount] = (Byte)Char.ToUpper(t);
                                        phoneCount++;
                                    }

                                    pCount = deviceSettings.email[temp].content.Length;
                                    for (byte count = 0; count < (100 - pCount); count++)
                                        config[count + phoneCount] = 0x20;
                                }
                            }

                            writer.Write(config, 0, 10100);

                            // Block 8 (20 bytes) holds the email password with each character code
                            // raised by 5 and padded with 0x25. On load 5 is subtracted, which
                            // turns the 0x25 padding into 0x20 spaces that Trim removes.
                            position = 0;

                            foreach (char t in deviceSettings.emailPassword)
                            {
                                config[position] = (Byte)(t + 5);
                                position++;
                            }

                            pCount = deviceSettings.emailPassword.Length;
                            for (byte count = 0; count < (20 - pCount); count++)
                                config[count + position] = 0x25;

                            writer.Write(config, 0, 20);

                            // Block 9 holds a 160-byte message for each zone at zone * 160, which
                            // is 15360 bytes for 96 zones.
                            for (byte temp = 0; temp < numZones; temp++)
                            {
                                phoneCount = temp * 160;

                                foreach (Char t in zoneDesc.messageContent[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = zoneDesc.messageContent[temp].description.Length;
                                for (byte count = 0; count < (160 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // Four-zone products fill messages 5 to 96 with generated text padded
                            // to 160 bytes. For the agentID product, message 5 reads "Agent II -
                            // Unit 1 - Alarm Zone 5", and for dtID, "Lookout II - Unit 1 - Alarm
                            // Sensor 5".
                            if (numZones == 4)
                            {
                                for (int i = numZones; i < 96; i++)
                                {
                                    String messageLabel = extraDevice + " II - Unit 1 - Alarm " + extraKeyword + " " + (i + 1);
                                    Array.Copy(Encoding.ASCII.GetBytes(messageLabel), 0, config, i * 160, messageLabel.Length);

                                    for (int j = messageLabel.Length; j < 160; j++)
                                    {
                                        config[i * 160 + j] = 0x20;
                                    }
                                }
                            }

                            writer.Write(config, 0, 15360);

                            // Block 10 (228 bytes) holds the APN at 0 and the server name at 64,
                            // 64 bytes each, then the email address at 128 for 100 bytes. All
                            // three are upper-cased and padded with spaces.
                            position = 0;

                            foreach (Char c in deviceSettings.APN)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.APN.Length;
                            for (byte count = 0; count < (64 - pCount); count++)
                                config[count + position] = 0x20;

                            position = 64;

                            foreach (Char c in deviceSettings.serverName)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.serverName.Length;
                            for (byte count = 0; count < (64 - pCount); count++)
                                config[count + position] = 0x20;

                            position = 128;

                            foreach (Char c in deviceSettings.emailAddress)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.emailAddress.Length;
                            for (byte count = 0; count < (100 - pCount); count++)
                                config[count + position] = 0x20;

                            // The loaders read this 228-byte block and the next 740-byte block
                            // together as 968 bytes, so offsets in the next block appear shifted
                            // by 228 there.
                            writer.Write(config, 0, 228);

                            // Block 11 (740 bytes) starts again at offset 0, with the upper-cased
                            // email username in the first 100 bytes.
                            position = 0;

                            foreach (Char c in deviceSettings.emailUsername)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.emailUsername.Length;
                            for (byte count = 0; count < (100 - pCount); count++)
                                config[count + position] = 0x20;

                            // Repeater locations follow at 100 + repeater * 40, and 740 - 100
                            // leaves room for 16 of them. loadSettings finds the first one at 228
                            // + 100 = 328.
                            for (byte temp = 0; temp < RepeatersVM.numOfRepeaters; temp++)
                            {
                                phoneCount = 100 + (temp * 40);

                                foreach (char t in repeaters.repeaterLocation[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = repeaters.repeaterLocation[temp].description.Length;
                                for (byte count = 0; count < (40 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            writer.Write(config, 0, 740);

                            // Block 12 (301 bytes) holds the test phone at 0 (15 bytes), the test
                            // email at 15 (100 bytes), 16 static IP bytes at 115, three phone
                            // suffix slots at 131, 165 and 199, the test phone suffix at 233 and
                            // the custom DSM carrier at 267.
                            position = 0;

                            // Telco Test Information.
                            foreach (char c in deviceSettings.testPhone)
                            {
                                config[position] = (Byte)c;
                                position++;
                            }

                            pCount = deviceSettings.testPhone.Length;
                            for (byte count = 0; count < (15 - pCount); count++)
                                config[count + position] = 0x20;

                            position = 15;

                            foreach (Char c in deviceSettings.testEmail)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.testEmail.Length;
                            for (byte count = 0; count < (100 - pCount); count++)
                                config[count + position] = 0x20;

                            // The sixteen static IP bytes are copied as raw values, not as text,
                            // and the loaders copy them back the same way.
                            for (int i = 0; i < 16; i++)
                                config[115 + i] = deviceSettings.staticIP[i].data;

                            // Each suffix slot starts with byte 0x40, followed by the upper-cased
                            // suffix and space padding. The loaders start reading one byte into
                            // each slot, so that lead byte is not part of the loaded text.
                            for (byte temp = 0; temp < 3; temp++)
                            {
                                phoneCount = 131 + (temp * 34);

                                config[phoneCount] = 0x40;
                                phoneCount++;

                                foreach (Char t in deviceSettings.phone[temp].suffix)
                                {
                                    config[phoneCount] = (Byte)Char.ToUpper(t);
                                    phoneCount++;
                                }

                                pCount = deviceSettings.phone[temp].suffix.Length;
                                for (byte count = 0; count < (34 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            position = 233;

                            config[position] = 0x40;
                            position++;

                            foreach (Char c in deviceSettings.testPhoneSuffix)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.testPhoneSuffix.Length;
                            for (byte count = 0; count < (34 - pCount); count++)
                                config[count + position] = 0x20;

                            position = 267;

                            config[position] = 0x40;
                            position++;

                            foreach (Char c in deviceSettings.dsmCustomCarrier)
                            {
                                config[position] = (Byte)Char.ToUpper(c);
                                position++;
                            }

                            pCount = deviceSettings.dsmCustomCarrier.Length;
                            for (byte count = 0; count < (34 - pCount); count++)
                                config[count + position] = 0x20;

                            // This 301-byte block and the following 9644-byte block are read back
                            // by the loaders as one 9945-byte block.
                            writer.Write(config, 0, 301);

                            // Block 13 starts with network point descriptions at 40 bytes each
                            // from 0; the 9600 bytes before the admin password fit 240 of them.
                            for (byte temp = 0; temp < pointSetup.netPoints.Count; temp++)
                            {
                                phoneCount = temp * 40;

                                foreach (char t in pointSetup.netPoints[temp].description)
                                {
                                    config[phoneCount] = (Byte)t;
                                    phoneCount++;
                                }

                                pCount = pointSetup.netPoints[temp].description.Length;
                                for (byte count = 0; count < (40 - pCount); count++)
                                    config[count + phoneCount] = 0x20;
                            }

                            // The admin password at 9600 (10 bytes) uses the same +5 shift and
                            // 0x25 padding as the email password. The loader finds it at 301 +
                            // 9600 = 9901.
                            position = 9600;

                            foreach (Char c in deviceSettings.adminPass)
                            {
                                config[position] = (Byte)(c + 5);
                                position++;
                            }

                            pCount = deviceSettings.adminPass.Length;
                            for (byte count = 0; count < (10 - pCount); count++)
                                config[count + position] = 0x25;


                            // The system description follows at 9610 for 34 bytes, which the
                            // loader reads at 301 + 9610 = 9911; this ends the block at 9644.
                            position = 9610;

                            foreach (char c in deviceSettings.systemDescription)
                            {
                                config[position] = (Byte)c;
                                position++;
                            }

                            pCount = deviceSettings.systemDescription.Length;
                            for (byte count = 0; count < (34 - pCount); count++)
                                config[count + position] = 0x20;

                            // This last block brings the data to 70838 bytes. The file stays
                            // ConfigFileSize long, because the second pass opened it without
                            // truncating.
                            writer.Write(config, 0, 9644);

                            // Most recently saved config file.
                            Utilities.saved = true;
                            
                        }
                        catch (Exception x)
                        {
                            // Any exception while building or writing the blocks, such as a
                            // Convert failure, ends here. Blocks written before the failure may
                            // stay in the file over its zero-filled body.
                            x.ToString();
                            configWait.Close();
                            MessageBox.Show("Your settings file failed to save correctly.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            writer.Close();
                            return;
                        }
                        finally
                        {
                            writer.Close();
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your settings file is already in use by another application.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                configWait.Close();
                return;
            }

            // Reached only when both passes finished. Utilities.saved was already set inside the
            // second pass.
            configWait.Close();
            MessageBox.Show("Settings have been saved successfully.", "Save Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Reads a ConfigFileSize-byte file written by save back into the view-models and some page
        /// controls. It reads the blocks in save's order and sizes, except that save's 228+740 and
        /// 301+9644 blocks are read as 968 and 9945. Values are assigned as they are parsed, so a
        /// failure part-way leaves the earlier ones changed.
        /// </summary>
        public void loadSettings(string fileName)
        {
            // The zone counts are chosen as in save, so the same slots are read and five-zone
            // filler is passed over.
            int numAlarmZones = 96;
            int numZones = 96;

            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                numAlarmZones = 5;
                numZones = numAlarmZones - 1;
            }

            // No file selected, cancel.
            if (fileName.Equals(""))
                return;

            // No file, no loading.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The settings file you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Incompatible size.
            if (new FileInfo(fileName).Length != ConfigFileSize)
            {
                // Only the exact length is checked here; the product type is checked once the
                // first block has been read.
                MessageBox.Show("The settings file you have selected is not compatible (wrong file size).", "Settings File Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // This is the same 24576-byte scratch buffer layout as in save; each Read fills it
            // from offset 0 and the offsets below are relative to the current block.
            Byte[] config = new Byte[24576];

            try
            {
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            // The exact-length check above means the file is longer than all the
                            // blocks these reads take together (70838 bytes).
                            reader.Read(config, 0, 101);

                            // Incompatible ID.
                            if (config[0] != Utilities.id)
                            {
                                // A file saved by another product is refused here, before any
                                // setting has been changed.
                                reader.Close();
                                MessageBox.Show("The settings file you have selected is not compatible (incorrect product id).", "Settings File Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }

                            // The system ID comes from bytes 1 and 2, high byte first. The save
                            // time comes from bytes 3 to 7, with the year byte added to 2000, and
                            // these must form a valid date and time for the DateTime constructor.
                            deviceSettings.systemID = (config[1] << 8) + config[2];
                            deviceSettings.systemDateTime = new DateTime(config[5] + 2000, config[3], config[4], config[6], config[7], 0);

                            deviceSettings.alarmHoldoffTime = Utilities.toHoldoffIndex(config[8]);
                            deviceSettings.busyChannelTime = Utilities.toBusyIndex(config[9]);
                            // Enumerated settings are range-checked against their number of
                            // choices: a byte at or above the limit, such as 7 for powerSaveMode
                            // whose limit is 3, falls back to 0.
                            deviceSettings.powerSaveMode = (config[10] < 3 ? config[10] : 0);
                            deviceSettings.powerOnOff = (config[11] < 3 ? config[11] : 0);
                            deviceSettings.numAlertTones = (config[12] < 4 ? config[12] : 0);
                            deviceSettings.daylightSavings = Convert.ToBoolean(config[13]);
                            deviceSettings.radio1Type = (config[14] < 5 ? config[14] : 0);
                            deviceSettings.alarmAcknowledgement = (config[15] < 2 ? config[15] : 0);
                            deviceSettings.zone4 = (config[16] < 2 ? config[16] : 0);

                            // The 24-hour byte is split for a 12-hour picker: 15 becomes hour 3
                            // with dsmMeridian 1, while 11 stays 11 with meridian 0.
                            int dsmHour = config[17];

                            deviceSettings.dsmMeridian = 0;
                            if (dsmHour > 11)
                            {
                                dsmHour -= 12;
                                deviceSettings.dsmMeridian = 1;
                            }

                            deviceSettings.dsmHour = dsmHour;
                            deviceSettings.dsmMin = config[18] / 5;
                            // Contrast, brightness and volume bytes are taken as they are, with no
                            // range check.
                            deviceSettings.displayContrast = config[19];
                            deviceSettings.displayBrightness = config[20];
                            deviceSettings.volumeSpeaker = config[21];
                            deviceSettings.volumeRadio = config[22];
                            deviceSettings.volumePhone = config[23];
                            deviceSettings.activeSensorMode = (config[24] < 2 ? config[24] : 0);
                            deviceSettings.radio2Type = (config[26] < 6 ? config[26] : 0);
                            deviceSettings.remoteAccessMode = (config[27] < 2 ? config[27] : 0);
                            deviceSettings.extraBroadcasts = (config[28] < 3 ? config[28] : 0);
                            deviceSettings.dsm = (config[29] < 5 ? config[29] : 0);
                            deviceSettings.SSLTLSOnOff = config[30];
                            deviceSettings.emailAlarmsOnTrigger = (config[31] < 2 ? config[31] : 0);
                            deviceSettings.emailSendMethod = (config[32] < 2 ? config[32] : 0);
                            // Undoes the +1 that save applies to zone4Min.
                            deviceSettings.zone4Min = ((config[33] - 1) < 5 ? (config[33] - 1) : 0);
                            deviceSettings.volumeCellPhone = config[34];
                            deviceSettings.phoneType = (config[35] < 2 ? config[35] : 0);


                            // Byte 36 is unpacked into the three cell/text bit pairs in the same
                            // element order that save packs them.
                            BitArray conf1 = Utilities.readByte(config[36]);

                            for (byte temp = 0; temp < 6; temp += 2)
                            {
                                deviceSettings.phone[temp / 2].cell = conf1[temp];
                                deviceSettings.phone[temp / 2].text = conf1[temp + 1];
                            }

                            // The carrier, DHCP, provider, time zone and DSM carrier bytes are
                            // range-checked in the same way, falling back to 0.
                            deviceSettings.cellCarrier = (config[37] < 5 ? config[37] : 0);
                            deviceSettings.portNumber = Convert.ToUInt16((config[38] << 8) + config[39]);
                            deviceSettings.displayOnOff = config[40];
                            deviceSettings.DHCP = (config[41] < 2 ? config[41] : 0);

                            for (int i = 0; i < 3; i++)
                                deviceSettings.phone[i].provider = (config[42 + i] < 6 ? config[42 + i] : 0);

                            deviceSettings.testPhoneProvider = (config[45] < 6 ? config[45] : 0);
                            deviceSettings.dsmCarrier = (config[46] < 6 ? config[46] : 0);
                            deviceSettings.serverPort = (config[50] << 8) + config[51];

                            // Firmware and software versions are rebuilt as "major.minor" text
                            // from their byte pairs, so 3 and 17 give "3.17".
                            deviceSettings.systemFirmware = config[52] + "." + config[53];
                            deviceSettings.softwareVersion = config[54] + "." + config[55];

                            deviceSettings.timezone = (config[56] < 6 ? config[56] : 0);
                            deviceSettings.autoTimeUpdate = Convert.ToBoolean(config[57]);

                            // Battery Change Date.
                            deviceSettings.batteryChangeDate = Convert.ToString(config[58]) + "/" + Convert.ToString(config[59]) + "/" + Convert.ToString(config[60] + 2000);

                            // GSM Selection.
                            emailPage.GSMSelection.SelectedIndex = config[61];

                            // CPLD and Boot Loader Versions.
                            deviceSettings.CPLDVersion = config[62];
                            // Bytes 58 to 64 are zero in files that save writes. Loading them
                            // fills the battery date, CPLD version and boot loader version shown
                            // on the settings page.
                            deviceSettings.BootLoaderVersion = config[63] + "." + config[64];

                            // The read-only information boxes on the settings page are set
                            // directly from the values just parsed.
                            settingsPage.systemID.Text = deviceSettings.systemID.ToString();
                            settingsPage.systemDateTime.Text = deviceSettings.systemDateTime.ToString();
                            settingsPage.systemFirmware.Text = deviceSettings.systemFirmware;
                            settingsPage.softwareVersion.Text = deviceSettings.softwareVersion;
                            settingsPage.CPLDVersion.Text = deviceSettings.CPLDVersion.ToString();
                            settingsPage.BootLoaderVersion.Text = deviceSettings.BootLoaderVersion;

                            // Three zero bytes produce the text "0/0/2000", which is shown as N/A
                            // instead.
                            if (deviceSettings.batteryChangeDate.ToString() == "0/0/2000")
                            {
                                settingsPage.batteryChangeDate.Text = "N/A";
                            }
                            else
                            {
                                settingsPage.batteryChangeDate.Text = deviceSettings.batteryChangeDate;
                            }

                            // Block 2: the two zone bitmaps and the DSM phone, read in the same
                            // layout as save writes them.
                            reader.Read(config, 0, 52);

                            for (byte byteIndex = 0; byteIndex < 12; byteIndex++)
                            {
                                BitArray ext247Bits = Utilities.readByte(config[byteIndex]);

                                // Five-zone products use only the first byte of each bitmap and
                                // only its first five bits, so the padding save wrote into the
                                // other bits is ignored.
                                if (numAlarmZones == 5)
                                {
                                    if (byteIndex == 0)
                                    {
                                        for (byte bit = 0; bit < numAlarmZones; bit++)
                                            scheduleSettings.ext247[bit].enabled = ext247Bits[bit];
                                    }
                                }
                                else
                                {
                                    for (byte bit = 0; bit < 8; bit++)
                                        scheduleSettings.ext247[byteIndex * 8 + bit].enabled = ext247Bits[bit];
                                }
                            }

                            for (byte byteIndex = 12; byteIndex < 24; byteIndex++)
                            {
                                BitArray onOff247Bits = Utilities.readByte(config[byteIndex]);

                                if (numAlarmZones == 5)
                                {
                                    if (byteIndex == 12)
                                    {
                                        for (byte bit = 0; bit < numAlarmZones; bit++)
                                            scheduleSettings.onOff247[bit].enabled = onOff247Bits[bit];
                                    }
                                }
                                else
                                {
                                    for (byte bit = 0; bit < 8; bit++)
                                        scheduleSettings.onOff247[(byteIndex - 12) * 8 + bit].enabled = onOff247Bits[bit];
                                }
                            }

                            // Text fields are rebuilt one byte per character and trimmed. This
                            // strips the 0x20 padding, but also removes any leading or trailing
                            // spaces the value had when saved.
                            int position = 24;
                            string dsmPhoneTemp = "";

                            for (byte count = 0; count < 28; count++)
                                dsmPhoneTemp += ((Char)config[count + position]).ToString();

                            deviceSettings.dsmPhone = dsmPhoneTemp.Trim();

                            // Block 3: the three phone numbers, 14 holidays and 4 gains.
                            reader.Read(config, 0, 116);

                            for (byte temp2 = 0; temp2 < 3; temp2++)
                            {
                                byte phoneCount = (byte)(temp2 * 28);
                                String phoneTemp = "";

                                for (byte count = 0; count < 28; count++)
                                    phoneTemp += ((Char)config[count + phoneCount]).ToString();

                                deviceSettings.phone[temp2].content = phoneTemp.Trim();
                            }

                            for (byte temp2 = 84; temp2 < 112; temp2 += 2)
                            {
                                // The holiday day is stored plus 1. A zero month gives day 0
                                // whatever the day byte holds.
                                scheduleSettings.holiday[(temp2 - 84) / 2].month = config[temp2];       // Month of year.

                                if (config[temp2] == 0)
                                    scheduleSettings.holiday[(temp2 - 84) / 2].day = 0;     // 0 Day.
                                else
                                    scheduleSettings.holiday[(temp2 - 84) / 2].day = (config[temp2 + 1] - 1);       // Day of month.
                            }


                            // Gain bytes are converted for every product, including those for
                            // which save wrote the fixed value 36.
                            for (byte temp2 = 112; temp2 < 116; temp2++)
                                scheduleSettings.gain[temp2 - 112].setting = Utilities.toGainIndex(config[temp2]);

                            // Block 4: the zone mappings minus 1. Only the first numAlarmZones
                            // entries of each half are read, so the filler save writes for
                            // five-zone products is passed over.
                            reader.Read(config, 0, 192);

                            for (int temp2 = 0; temp2 < numAlarmZones; temp2++)
                                zoneMapping.zoneMaps[temp2].onOff = config[temp2] - 1;

                            for (int temp2 = 0; temp2 < numAlarmZones; temp2++)
                                zoneMapping.zoneMaps[temp2].broadcast = config[temp2 + 96] - 1;

                            // Block 5: the schedules, in the same schedule * 768 + day * 96 + slot
                            // order that save uses.
                            reader.Read(config, 0, 24576);

                            for (byte count1 = 0; count1 < 32; count1++)
                            {
                                for (byte count2 = 0; count2 < 8; count2++)
                                {
                                    for (byte count3 = 0; count3 < 96; count3++)
                                        schedule.schedules[count1].days[count2].data[count3] = config[count1 * 768 + count2 * 96 + count3];
                                }
                            }

                            // Block 6: zone descriptions at zone * 28, then point descriptions at
                            // 2688 + point * 28.
                            reader.Read(config, 0, 9408);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int zoneCount = temp2 * 28;
                                String zoneTemp = "";

                                for (byte temp3 = 0; temp3 < 28; temp3++)
                                    zoneTemp += ((Char)config[temp3 + zoneCount]).ToString();

                                zoneDesc.zoneDesc[temp2].description = zoneTemp.Trim();
                            }

                            // Point descriptions are read for PointSetupVM.numOfWirelessPoints
                            // entries, while save wrote one for each item in pointSetup.points.
                            for (short temp2 = 0; temp2 < PointSetupVM.numOfWirelessPoints; temp2++)
                            {
                                int pointCount = temp2 * 28 + 2688;
                                String pointTemp = "";

                                for (byte temp3 = 0; temp3 < 28; temp3++)
                                    pointTemp += ((Char)config[temp3 + pointCount]).ToString();

                                pointSetup.points[temp2].description = pointTemp.Trim();
                            }

                            // Block 7: zone notes at zone * 100, then four email entries from
                            // 9600.
                            reader.Read(config, 0, 10100);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int noteCount = temp2 * 100;
                                String noteTemp = "";

                                for (byte temp3 = 0; temp3 < 100; temp3++)
                                    noteTemp += ((Char)config[temp3 + noteCount]).ToString();

                                zoneDesc.zoneNote[temp2].description = noteTemp.Trim();
                            }

                            // Only slots 0 to 3 are read back; the fifth 100-byte slot that save
                            // fills with spaces is passed over.
                            for (byte temp2 = 0; temp2 < 5; temp2++)
                            {
                                if (temp2 < 4)
                                {
                                    int emailCount = temp2 * 100 + 9600;
                                    String emailTemp = "";

                                    for (byte temp3 = 0; temp3 < 100; temp3++)
                                        emailTemp += ((Char)config[temp3 + emailCount]).ToString();

                                    deviceSettings.email[temp2].content = emailTemp.Trim();
                                }
                            }

                            // Block 8: each email password byte is lowered by 5, undoing save's
                            // shift. The 0x25 padding becomes 0x20 spaces, which Trim then
                            // removes.
                            reader.Read(config, 0, 20);

                            position = 0;
                            String passTemp = "";
                            for (int count = 0; count < 20; count++)
                            {
                                passTemp += ((Char)(config[count + position] - 5)).ToString();
                            }

                            deviceSettings.emailPassword = passTemp.Trim();

                            // Block 9: the 160-byte zone messages, one for each of numZones zones.
                            reader.Read(config, 0, 15360);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int messageCount = temp2 * 160;
                                String messageTemp = "";

                                for (byte temp3 = 0; temp3 < 160; temp3++)
                                    messageTemp += ((Char)config[temp3 + messageCount]).ToString();

                                zoneDesc.messageContent[temp2].description = messageTemp.Trim();
                            }

                            // Block 10: save's 228-byte and 740-byte blocks are read together, so
                            // the username starts at 228 and the repeater locations at 328.
                            reader.Read(config, 0, 968);

                            position = 0;
                            String apnTemp = "";
                            for (int count = 0; count < 64; count++)
                            {
                                apnTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.APN = apnTemp.Trim();

                            position = 64;

                            String serverTemp = "";
                            for (int count = 0; count < 64; count++)
                            {
                                serverTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.serverName = serverTemp.Trim();

                            position = 128;
                            String emailTemp2 = "";
                            for (int count = 0; count < 100; count++)
                            {
                                emailTemp2 += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.emailAddress = emailTemp2.Trim();

                            position = 228;
                            String usernameTemp = "";
                            for (int count = 0; count < 100; count++)
                            {
                                usernameTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.emailUsername = usernameTemp.Trim();

                            // Repeater location n is read from 328 + n * 40, which is save's
                            // offset of 100 + n * 40 inside its second block plus 228.
                            for (byte temp2 = 0; temp2 < RepeatersVM.numOfRepeaters; temp2++)
                            {
                                int repeaterCount = 328 + temp2 * 40;
                                String repeaterTemp = "";

                                for (byte temp3 = 0; temp3 < 40; temp3++)
                                    repeaterTemp += ((Char)config[temp3 + repeaterCount]).ToString();

                                repeaters.repeaterLocation[temp2].description = repeaterTemp.Trim();
                            }

                            // Block 11: save's 301-byte and 9644-byte blocks are read together as
                            // one block.
                            reader.Read(config, 0, 9945);

                            position = 0;
                            String testPhoneTemp = "";
                            for (int count = 0; count < 15; count++)
                            {
                                testPhoneTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testPhone = testPhoneTemp.Trim();

                            position = 15;
                            String testEmailTemp = "";
                            for (int count = 0; count < 100; count++)
                            {
                                testEmailTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testEmail = testEmailTemp.Trim();

                            // The sixteen static IP bytes at 115 are copied back as raw values.
                            position = 115;
                            for (int i = 0; i < 16; i++)
                            {
                                deviceSettings.staticIP[i].data = config[i + position];
                            }

                            // Suffix slots sit at 131, 165 and 199. Reading starts one byte in,
                            // past the 0x40 lead byte save wrote, and takes the next 33 bytes.
                            for (byte temp2 = 0; temp2 < 3; temp2++)
                            {
                                position = (byte)(131 + 34 * temp2);

                                String phoneSuffixTemp = "";
                                for (int count = 1; count < 34; count++)
                                {
                                    phoneSuffixTemp += ((Char)config[count + position]).ToString();
                                }

                                deviceSettings.phone[temp2].suffix = phoneSuffixTemp.Trim();
                            }

                            position = 233;

                            String suffixTemp = "";
                            for (int count = 1; count < 34; count++)
                            {
                                suffixTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testPhoneSuffix = suffixTemp.Trim();


                            position = 267;

                            String carrierTemp = "";
                            for (int count = 1; count < 34; count++)
                            {
                                carrierTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.dsmCustomCarrier = carrierTemp.Trim();

                            // Network point descriptions sit at 301 + point * 40, for
                            // PointSetupVM.numOfNetworkPoints points.
                            for (byte temp4 = 0; temp4 < PointSetupVM.numOfNetworkPoints; temp4++)
                            {
                                int netPointCount = 301 + temp4 * 40;
                                String netPointTemp = "";

                                for (byte temp3 = 0; temp3 < 40; temp3++)
                                    netPointTemp += ((Char)config[temp3 + netPointCount]).ToString();

                                pointSetup.netPoints[temp4].description = netPointTemp.Trim();
                            }

                            // The admin password sits at 301 + 9600 and is shifted back by 5 like
                            // the email password; the system description follows at 301 + 9610.
                            position = 9901;
                            String passTemp2 = "";
                            for (int count = 0; count < 10; count++)
                            {
                                passTemp2 += ((Char)(config[count + position] - 5)).ToString();
                            }

                            deviceSettings.adminPass = passTemp2.Trim();

                            position = 9911;
                            String sysDescriptionTemp = "";
                            for (int count = 0; count < 34; count++)
                            {
                                sysDescriptionTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.systemDescription = sysDescriptionTemp.Trim();
                        }
                        catch (IOException x)
                        {
                            // This handler takes only IOException; it shows the message and
                            // returns, and the finally block closes the reader.
                            x.ToString();
                            MessageBox.Show("Your settings file failed to load correctly.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            reader.Close();
                            return;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            catch (IOException x)
            {
                // An IOException while opening the file, for example when another program holds
                // it, ends up here, and no setting has been changed yet.
                x.ToString();
                MessageBox.Show("Your settings file is in use by another application.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MessageBox.Show("Your settings have successfully been loaded.", "Load Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void saveSD_Click(object sender, RoutedEventArgs e)
        {
            // save first syncs the view-model fields through forceLoad, so the button works even
            // before the page has been shown.
            save();
        }

        private void loadSettingsSD_Click(object sender, RoutedEventArgs e)
        {
            // The product id picks the extension for the open dialog. For an unknown id the name
            // stays empty, and loadSettings returns at once.
            string fileName = "";

            if (Utilities.id == Utilities.dispID)
                fileName = BinaryFile.open(device, "Settings", "CONFIG", "DIS");
            else if (Utilities.id == Utilities.agentID)
                fileName = BinaryFile.open(device, "Settings", "CONFIG", "AGT");
            else if (Utilities.id == Utilities.dtID)
                fileName = BinaryFile.open(device, "Settings", "CONFIG", "LDT");

            loadSettings(fileName);
        }

        #endregion

        #region SD-Card/Event-History-Voltage-File

        #region loadEvents()
        /// <summary>
        /// Reads a 9772-byte history file in five sections (8, 4, 60, 700 and 9000 bytes). It then
        /// rebuilds the event list and the voltage list from the two ring buffers, newest record
        /// first, using the saved positions in the 4-byte count section.
        /// </summary>
        public void loadEvents(string fileName)
        {
            // The buffer sizes match the file sections; their sum, 9772, is the file length
            // required below.
            Byte[] history = new Byte[8];
            Byte[] count = new Byte[4];
            Byte[] volt = new Byte[60];
            Byte[] voltHist = new Byte[700];
            Byte[] eventHist = new Byte[9000];

            // No file selected, cancel.
            if (fileName.Equals(""))
                return;

            // File doesn't exist.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The event history file you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Wrong size.
            if (new FileInfo(fileName).Length != 9772)
            {
                // Only the exact length is checked; the content is not validated before it is
                // parsed.
                MessageBox.Show("The event history file you have selected is not compatible (wrong file size).", "Event History File Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            try
            {
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            // Sections are read in file order. The ring buffers hold 1000 event
                            // records of 9 bytes and 100 voltage records of 7 bytes.
                            reader.Read(history, 0, 8);
                            reader.Read(count, 0, 4);
                            reader.Read(volt, 0, 60);
                            reader.Read(voltHist, 0, 700);
                            reader.Read(eventHist, 0, 9000);
                        }
                        catch
                        {
                            MessageBox.Show("Your event history file you have chosen failed to load correctly.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            reader.Close();
                            return;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your file is already in use by another application.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MessageBox.Show("Your history file has been successfully loaded.", "Load Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            // Count bytes 2 and 3 give the next event slot, low byte first. Bytes 0xE8 and 0x03
            // give 1000, which is out of range and resets to 0.
            int temp = (count[3] * 0x100) + (count[2] * 0x01);

            eventHistory.position = (temp > 999 || temp < 0 ? 0 : temp);

            // Count byte 1 gives the next voltage slot; values above 99 reset to 0.
            temp = (count[1] * 0x01);

            voltHistory.position = (temp > 99 || temp < 0 ? 0 : temp);

            // The old list is cleared before anything is added, so the bound view shows only the
            // loaded file.
            eventHistory.events.Clear();

            // The walk goes backward from the slot before the next one, so the newest record comes
            // first. For example, position 3 reads records 2, 1 and 0, then wraps to 999.
            temp = eventHistory.position - 1;

            // A position of 0, including one reset from an out-of-range count, gives a single
            // placeholder row.
            if (temp < 0)
            {
                eventHistory.events.Add(new ZalvaVio.ViewModel.Event()
                {
                    position = "1",
                    date = "-",
                    time = "-",
                    content = "No Additional Events"
                });
            }
            else
            {
                // At most 1000 records are listed. The walk stops earlier at the first record
                // whose month byte is 0, and adds a closing placeholder numbered after the real
                // rows.
                for (int count2 = 0; count2 < 1000; count2++)
                {
                    // Each 9-byte record holds the acknowledgement, month, day, year, hour and
                    // minute, then alarm, broadcast and point bytes that Utilities.eventFromData
                    // turns into text.
                    byte ack = eventHist[temp * 9 + 0];
                    byte month = eventHist[temp * 9 + 1];
                    byte day = eventHist[temp * 9 + 2];
                    byte year = eventHist[temp * 9 + 3];
                    byte hour = eventHist[temp * 9 + 4];
                    byte minute = eventHist[temp * 9 + 5];
                    byte alarm = eventHist[temp * 9 + 6];
                    byte broadcast = eventHist[temp * 9 + 7];
                    byte point = eventHist[temp * 9 + 8];

                    if (month == 0)
                    {
                        eventHistory.events.Add(new ZalvaVio.ViewModel.Event()
                        {
                            position = (count2 + 1).ToString(),
                            date = "-",
                            time = "-",
                            content = "No Additional Events"
                        });
                        break;
                    }

                    // Dates print as month/day/two-digit year, and times as two-digit hour and
                    // minute, so hour 9 and minute 3 give "09:03".
                    String dateString = month + "/" + day + "/" + year.ToString("00");
                    String timeString = hour.ToString("00") + ":" + minute.ToString("00");
                    String eventString = Utilities.eventFromData(ack, alarm, broadcast, point, dispatcher());

                    eventHistory.events.Add(new ZalvaVio.ViewModel.Event()
                    {
                        position = (count2 + 1).ToString(),
                        date = dateString,
                        time = timeString,
                        content = eventString
                    });

                    // Stepping back past record 0 wraps to the last slot, 999, so a ring that has
                    // filled is read in full.
                    temp--;
                    if (temp < 0)
                        temp = 999;
                }
            }

            voltHistory.events.Clear();

            // The voltage ring is walked the same way over 100 records of 7 bytes, wrapping from 0
            // to 99 and stopping at a zero month.
            temp = voltHistory.position - 1;

            if (temp < 0)
            {
                voltHistory.events.Add(new ZalvaVio.ViewModel.Event()
                {
                    position = "1",
                    date = "-",
                    time = "-",
                    content = "No Additional Voltages"
                });
            }
            else
            {
                for (int j = 0; j < 100; j++)
                {
                    byte month = voltHist[temp * 7 + 0];
                    byte day = voltHist[temp * 7 + 1];
                    byte year = voltHist[temp * 7 + 2];
                    byte hour = voltHist[temp * 7 + 3];
                    byte minute = voltHist[temp * 7 + 4];
                    byte volts = voltHist[temp * 7 + 5];
                    byte hundredths = voltHist[temp * 7 + 6];

                    if (month == 0)
                    {
                        voltHistory.events.Add(new ZalvaVio.ViewModel.Event()
                        {
                            position = (j + 1).ToString(),
                            date = "-",
                            time = "-",
                            content = "No Additional Voltages"
                        });
                        break;
                    }

                    String dateString = month + "/" + day + "/" + year.ToString("00");
                    String timeString = hour.ToString("00") + ":" + minute.ToString("00");
                    // A record with volts 12 and hundredths 5 shows as "12.05 Volts".
                    String voltString = volts + "." + hundredths.ToString("00") + " Volts";

                    voltHistory.events.Add(new ZalvaVio.ViewModel.Event()
                    {
                        position = (j + 1).ToString(),
                        date = dateString,
                        time = timeString,
                        content = voltString
                    });

                    temp--;
                    if (temp < 0)
                        temp = 99;
                }
            }
        }
        #endregion

        #region loadEventsSD_Click()
        private void loadEventsSD_Click(object sender, RoutedEventArgs e)
        {
            string fileName = "";

            // History files use their own extension for each product; with an unknown id the empty
            // name makes loadEvents return at once.
            if (Utilities.id == Utilities.dispID)
                fileName = BinaryFile.open(device, "Event History", "HISTORY", "DHF");
            else if (Utilities.id == Utilities.agentID)
                fileName = BinaryFile.open(device, "Event History", "HISTORY", "AHF");
            else if (Utilities.id == Utilities.dtID)
                fileName = BinaryFile.open(device, "Event History", "HISTORY", "LHF");

            loadEvents(fileName);
        }
        #endregion

        #region eventHistory()
        /// <summary>
        /// Builds a plain-text report of the loaded event list under a heading with the product
        /// name, system ID and current time. It saves the report through TextFile.save, then
        /// refreshes the recent documents list.
        /// </summary>
        private void saveEvent_Click(object sender, RoutedEventArgs e)
        {
            string output = "";
            DateTime currentDate = DateTime.Now;
            // The heading's date uses the M/d/yyyy pattern, and the time uses the 24-hour HH:mm:ss
            // pattern.
            string dateStr = currentDate.ToString("M/d/yyyy");
            string timeStr = currentDate.ToString("HH:mm:ss");

            output += device + " Event History - System ID " + deviceSettings.systemID + "\r\n";
            output += dateStr + " - " + timeStr + "\r\n\r\n";

            ScanningDrives configWait = new ScanningDrives("Please wait while a configuration text file is generated, this may take a few moments.", "Generating Configuration File");
            configWait.Show();

            // The wait window stays up for half a second before the text is built. The empty catch
            // keeps an interrupted sleep from stopping the export.
            try
            {
                Thread.Sleep(500);
            }
            catch
            {
            }

            // The last list row is skipped and a fixed "No Additional Events" line is added
            // instead. This matches the placeholder row that loadEvents adds when it stops at an
            // empty record.
            for (int i = 0; i < eventHistory.events.Count - 1; i++)
                output += (i + 1) + ". " + eventHistory.events[i].date + " - " + eventHistory.events[i].time + " - " + eventHistory.events[i].content + "\r\n";

            configWait.Close();

            output += "No Additional Events\r\n";

            TextFile.save(output, "event history", deviceFile, deviceSettings.systemID);
            updateRecentDocs();
        }
        #endregion

        #region voltageHistory()
        private void saveVoltage_Click(object sender, RoutedEventArgs e)
        {
            string output = "";
            DateTime currentDate = DateTime.Now;
            string dateStr = currentDate.ToString("M/d/yyyy");
            string timeStr = currentDate.ToString("HH:mm:ss");

            output += device + " Voltage History - System ID " + deviceSettings.systemID + "\r\n";
            output += dateStr + " - " + timeStr + "\r\n\r\n";

            // Works the same way as the event export: the last voltage row is replaced by a fixed
            // "No Additional Voltages" line.
            for (int i = 0; i < voltHistory.events.Count - 1; i++)
                output += (i + 1) + ". " + voltHistory.events[i].date + " - " + voltHistory.events[i].time + " - " + voltHistory.events[i].content + "\r\n";

            output += "No Additional Voltages\r\n";

            TextFile.save(output, "voltage history", deviceFile, deviceSettings.systemID);
            updateRecentDocs();
        }
        #endregion

        #endregion

        #region PDF-Config/PointZone

        private void saveConfig_Click(object sender, RoutedEventArgs e)
        {
            // The PDF builder gets the product flag, both product names and every view-model and
            // page it reads. The recent list is refreshed after the dialog closes so a newly saved
            // report appears in it.
            ConfigurationFile configPDFBuilder = new ConfigurationFile(dispatcher(), device, deviceFile, scheduleSettings, schedule, zoneMapping, deviceSettings, pointSetup, zoneDesc, settingsPage, emailPage);
            configPDFBuilder.ShowDialog();

            updateRecentDocs();
        }

        private void savePointZone_Click(object sender, RoutedEventArgs e)
        {
            // The point/zone report works the same way; it also gets the repeaters view-model but
            // not the email page.
            PointFile configPDFBuilder = new PointFile(dispatcher(), device, deviceFile, scheduleSettings, schedule, zoneMapping, deviceSettings, pointSetup, zoneDesc, repeaters, settingsPage);
            configPDFBuilder.ShowDialog();

            updateRecentDocs();
        }

        #endregion

        #region System-Functions

        #region loaded()
        /// <summary>
        /// Besides filling the fields, this rebuilds the recent documents list, because loaded()
        /// ends with updateRecentDocs.
        /// </summary>
        public void forceLoad()
        {
            // Sync : Fake load occurrence to get data refreshed if needed.
            loaded(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Takes the view-models and the two pages from whichever main window type is active,
        /// trying Dispatcher, Agent and LookoutDT in that order. If the main window is none of
        /// them, the fields keep their earlier values. The product names are then set from
        /// Utilities.id.
        /// </summary>
        void loaded(object sender, RoutedEventArgs e)
        {
            // Inside this method the local named dispatcher is the window class and hides the
            // dispatcher() method.
            Dispatcher dispatcher = (System.Windows.Application.Current.MainWindow as Dispatcher);
            Agent agent = (System.Windows.Application.Current.MainWindow as Agent);
            LookoutDT lookoutDt = (System.Windows.Application.Current.MainWindow as LookoutDT);

            if (dispatcher != null)
            {
                // VM.
                scheduleSettings = dispatcher.scheduleSettings.dc;
                schedule = dispatcher.onOffSchedule.dc;
                zoneMapping = dispatcher.zoneMapping.dc;
                deviceSettings = dispatcher.deviceSettings.dc;
                pointSetup = dispatcher.pointSetup.dc;
                zoneDesc = dispatcher.zoneDescriptions.dc;
                repeaters = dispatcher.RepeaterNotes.dc;
                eventHistory = dispatcher.eventHistory.dc;
                voltHistory = dispatcher.voltageHistory.dc;

                // Controls.
                settingsPage = dispatcher.deviceSettings;
                emailPage = dispatcher.emailSettings;
            }
            else if (agent != null)
            {
                // VM.
                scheduleSettings = agent.scheduleSettings.dc;
                schedule = agent.onOffSchedule.dc;
                zoneMapping = agent.zoneMapping.dc;
                deviceSettings = agent.deviceSettings.dc;
                pointSetup = agent.pointSetup.dc;
                zoneDesc = agent.zoneDescriptions.dc;
                repeaters = agent.RepeaterNotes.dc;
                eventHistory = agent.eventHistory.dc;
                voltHistory = agent.voltageHistory.dc;

                // Controls.
                settingsPage = agent.deviceSettings;
                emailPage = agent.emailSettings;
            }
            else if (lookoutDt != null)
            {
                // VM.
                scheduleSettings = lookoutDt.scheduleSettings.dc;
                schedule = lookoutDt.onOffSchedule.dc;
                zoneMapping = lookoutDt.zoneMapping.dc;
                deviceSettings = lookoutDt.deviceSettings.dc;
                pointSetup = lookoutDt.pointSetup.dc;
                zoneDesc = lookoutDt.zoneDescriptions.dc;
                repeaters = lookoutDt.RepeaterNotes.dc;
                eventHistory = lookoutDt.eventHistory.dc;
                voltHistory = lookoutDt.voltageHistory.dc;

                // Controls.
                settingsPage = lookoutDt.deviceSettings;
                emailPage = lookoutDt.emailSettings;
            }

            // These names feed the file dialogs, the text reports and the generated zone labels in
            // save; the dtID product also changes the keyword from Zone to Sensor.
            if (Utilities.id == Utilities.dispID)
            {
                deviceFile = "dispatcher"; device = "Dispatcher II"; extraDevice = "Dispatcher";
            }
            else if (Utilities.id == Utilities.agentID)
            {
                deviceFile = "agent"; device = "Agent II"; extraDevice = "Agent";
            }
            else if (Utilities.id == Utilities.dtID)
            {
                deviceFile = "lookout_dt"; device = "Lookout DT II"; extraDevice = "Lookout"; extraKeyword = "Sensor";
            }

            updateRecentDocs();
        }

        #endregion

        #region updateRecentDocs()
        /// <summary>
        /// Clears the recent documents list and rebuilds it from RecentlySaved in the same order,
        /// so a row's index equals the entry index that openPDF passes to
        /// RecentlySaved.removeEntry.
        /// </summary>
        private void updateRecentDocs()
        {
            List<ZalvaVio.General.SavedItem> items = RecentlySaved.getSavedItems();

            recentDocs.Items.Clear();

            foreach (ZalvaVio.General.SavedItem item in items)
            {
                StackPanel stack = new StackPanel();
                stack.Margin = new Thickness(0, 5, 0, 5);
                // Each row gets its own MouseDown handler; openPDF finds the path through the
                // row's first child.
                stack.MouseDown += new MouseButtonEventHandler(openPDF);

                // Only the part after the last backslash is displayed, so a path ending in
                // \Reports\a.pdf shows as a.pdf; the full path is kept in the Tag.
                string[] temp = item.fileName.Split('\\');

                TextBlock documentName = new TextBlock();
                documentName.FontSize = 12;
                documentName.Foreground = Brushes.Black;
                documentName.Tag = item.fileName;
                documentName.Text = temp[temp.Length - 1];

                stack.Children.Add(documentName);

                TextBlock info = new TextBlock();
                info.FontSize = 10;
                info.Foreground = Brushes.Gray;
                info.Text = item.type + " - " + item.date;

                stack.Children.Add(info);

                recentDocs.Items.Add(stack);
            }
        }
        #endregion

        #region openPDF()
        /// <summary>
        /// Acts only on double-clicks (ClickCount of 2 or more) and reads the path from the Tag of
        /// the row's first TextBlock.
        /// </summary>
        private void openPDF(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                string document = ((sender as StackPanel).Children[0] as TextBlock).Tag.ToString();

                if (File.Exists(document))
                {
                    try
                    {
                        // Process.Start with a document path opens it with its associated program.
                        // If that throws, a message is shown and the containing folder is opened
                        // in Explorer instead.
                        Process.Start(document);
                    }
                    catch
                    {
                        MessageBox.Show("It appears as though you have no suitable program to open this file with, the directory containing this file will now open.", "No Application Found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Process.Start("explorer.exe", Directory.GetParent(document).ToString());
                    }
                }
                else
                {
                    // An entry whose file no longer exists is removed by its row index, then the
                    // list is rebuilt before the message is shown.
                    RecentlySaved.removeEntry(recentDocs.Items.IndexOf(sender as StackPanel));
                    updateRecentDocs();

                    MessageBox.Show("The file you chose to open has been deleted or moved from its original saved location; this shortcut entry will be removed.", "File Missing", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }
        #endregion

        #region clearHistoryDocs_Click()
        private void clearHistoryDocs_Click(object sender, RoutedEventArgs e)
        {
            // Removes every saved entry, then rebuilds the now empty list.
            RecentlySaved.removeAll();
            updateRecentDocs();
        }
        #endregion

        #endregion

        #region POINT-TABLE-FILE

        #region savemap()
        /// <summary>
        /// Writes the point ID table in this order: wireless point types and IDs, first site per
        /// point, network point IDs, network sites, repeater types and IDs, point styles, the three
        /// extra sites of RoverButton points, then zero filler up to PointIDFileSize. loadMap reads
        /// the sections in the same order.
        /// </summary>
        private void saveMapSD_Click(object sender, RoutedEventArgs e)
        {
            // Point IDs + Type
            Byte[] wirelessPoint = new Byte[PointSetupVM.numOfWirelessPoints * 4];
            // Sites
            Byte[] pointMap = new Byte[PointSetupVM.numOfWirelessPoints * 4];
            // Network Point ID + Type
            Byte[] networkPoint = new Byte[PointSetupVM.numOfNetworkPoints * 6];
            // Sites.
            Byte[] networkSite = new Byte[PointSetupVM.numOfNetworkPoints];
            // Repeater Store
            Byte[] repeatZone = new Byte[RepeatersVM.numOfRepeaters * 4];
            // Styles
            Byte[] pointStyle = new Byte[PointSetupVM.numOfWirelessPoints];

            // Save site.
            string fileName = BinaryFile.saveMap(device, "Point ID Table", "CONFIG", "PTB");

            // No file selected, cancel.
            if (fileName.Equals(""))
                return;

            // No parent directory -> No Saving.
            if (!Directory.Exists(Directory.GetDirectoryRoot(fileName)))
            {
                MessageBox.Show("The save directory you have chosen cannot be found.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Each wireless point takes 4 bytes: its type, then its decimal identifier as a 24-bit
            // number, high byte first. Identifier 1193046 (0x123456) becomes type, 0x12, 0x34,
            // 0x56, and higher bits are lost in the byte casts.
            short count = 0;

            while (count < wirelessPoint.Length / 4)
            {
                int j = count * 4;

                // Points of type 0 stay as four zero bytes, which loadMap treats as empty.
                if (pointSetup.points[count].type == 0)
                {
                    // No Point.
                    count++;
                    continue;
                }

                int x = Convert.ToInt32(pointSetup.points[count].identifier);

                wirelessPoint[j] = (Byte)pointSetup.points[count].type;
                wirelessPoint[j + 1] = (Byte)(x >> 16);
                wirelessPoint[j + 2] = (Byte)(x >> 8);
                wirelessPoint[j + 3] = (Byte)x;

                count++;
            }

            // The first numOfWirelessPoints bytes of pointMap hold zone0 of every point.
            // RoverButton points also put zone1 to zone3 at numOfWirelessPoints + 3 * point, so
            // point 2 uses the three bytes starting at numOfWirelessPoints + 6.
            for (short count2 = 0; count2 < PointSetupVM.numOfWirelessPoints; count2++)
            {
                pointStyle[count2] = (Byte)pointSetup.points[count2].style;
                pointMap[count2] = (Byte)pointSetup.points[count2].zone0;

                if (pointSetup.points[count2].style == PointSetupVM.PointStyles.RoverButton)
                {
                    int extraK = PointSetupVM.numOfWirelessPoints + 3 * count2;

                    pointMap[extraK] = (Byte)pointSetup.points[count2].zone1;
                    pointMap[extraK + 1] = (Byte)pointSetup.points[count2].zone2;
                    pointMap[extraK + 2] = (Byte)pointSetup.points[count2].zone3;
                }
            }

            // Network identifiers are hex text parsed as a 64-bit number and written as 6 bytes,
            // high byte first, so "00A1B2C3D4E5" becomes 00 A1 B2 C3 D4 E5. Entries reading
            // "Unavailable" stay all zero.
            for (int count2 = 0; count2 < networkPoint.Length; count2 += 6)
            {
                if (pointSetup.netPoints[count2 / 6].identifier == "Unavailable")
                {
                    // No Point.
                    continue;
                }

                long netID = Convert.ToInt64(pointSetup.netPoints[count2 / 6].identifier, 16);

                networkPoint[count2] = (Byte)(netID >> 40);
                networkPoint[count2 + 1] = (Byte)(netID >> 32);
                networkPoint[count2 + 2] = (Byte)(netID >> 24);
                networkPoint[count2 + 3] = (Byte)(netID >> 16);
                networkPoint[count2 + 4] = (Byte)(netID >> 8);
                networkPoint[count2 + 5] = (Byte)(netID);
            }

            // Network sites take one byte for each network point.
            for (byte count2 = 0; count2 < networkSite.Length; count2++)
            {
                networkSite[count2] = (Byte)pointSetup.netPoints[count2].zone0;
            }

            count = 0;

            // Repeaters use the same 4-byte record as wireless points: a type byte, then a 24-bit
            // ID, with type 0 left as zeros.
            while (count < repeatZone.Length / 4)
            {
                int j = count * 4;

                if (repeaters.repeaterLocation[count].type == 0)
                {
                    // No Repeater.
                    count++;
                    continue;
                }

                int x = Convert.ToInt32(repeaters.repeaterLocation[count].identifier);

                repeatZone[j] = (Byte)repeaters.repeaterLocation[count].type;
                repeatZone[j + 1] = (Byte)(x >> 16);
                repeatZone[j + 2] = (Byte)(x >> 8);
                repeatZone[j + 3] = (Byte)x;

                count++;
            }

            // Actual Saving.

            try
            {
                using (FileStream file = new FileStream(fileName, FileMode.Create))
                {
                    using (BinaryWriter writer = new BinaryWriter(file))
                    {
                        try
                        {
                            // pointMap is written in two parts: the first-site bytes after the
                            // IDs, and the extra RoverButton sites last, after the styles. loadMap
                            // reads both parts back into the same positions.
                            writer.Write(wirelessPoint, 0, wirelessPoint.Length);
                            writer.Write(pointMap, 0, PointSetupVM.numOfWirelessPoints);
                            writer.Write(networkPoint, 0, networkPoint.Length);
                            writer.Write(networkSite, 0, networkSite.Length);
                            writer.Write(repeatZone, 0, repeatZone.Length);
                            writer.Write(pointStyle, 0, pointStyle.Length);
                            writer.Write(pointMap, PointSetupVM.numOfWirelessPoints, pointMap.Length - PointSetupVM.numOfWirelessPoints);

                            // The filler size subtracts every section, with pointMap counted once
                            // at its full length, so the file totals exactly PointIDFileSize. A
                            // negative size would throw and end in the catch below.
                            byte[] filler = new byte[PointIDFileSize - (wirelessPoint.Length + pointMap.Length + networkPoint.Length + networkSite.Length + repeatZone.Length + pointStyle.Length)];

                            writer.Write(filler);
                        }
                        catch
                        {
                            // The catch-all reports the failure; whatever part of the file was
                            // already written stays on disk.
                            MessageBox.Show("Your table file has failed to save correctly.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your table file is already in use by another application.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MessageBox.Show("Your table file has been successfully saved.", "Save Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion

        #region loadmap()
        /// <summary>
        /// Reads a PointIDFileSize-byte table in the order saveMapSD_Click writes it and applies it
        /// to the point, network point and repeater view-models. Empty records are skipped rather
        /// than cleared, so those entries keep their current values.
        /// </summary>
        public void loadMap(string filename)
        {
            // Point IDs + Type
            Byte[] wirelessPoint = new Byte[PointSetupVM.numOfWirelessPoints * 4];
            // Sites
            Byte[] pointMap = new Byte[PointSetupVM.numOfWirelessPoints * 4]; // Reassembled Later.
            // Styles
            Byte[] pointStyle = new Byte[PointSetupVM.numOfWirelessPoints];
            // Network Point ID + Type
            Byte[] networkPoint = new Byte[PointSetupVM.numOfNetworkPoints * 6];
            // Points.
            Byte[] networkSite = new Byte[PointSetupVM.numOfNetworkPoints];
            // Repeater Store
            Byte[] repeatZone = new Byte[RepeatersVM.numOfRepeaters * 4];

            // No file selected, cancel.
            if (filename.Equals(""))
                return;

            // No such file: No Load.
            if (!File.Exists(filename))
            {
                MessageBox.Show("The point map file you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Load File Size invalid.
            if (new FileInfo(filename).Length != PointIDFileSize)
            {
                MessageBox.Show("The point map file you have selected is not compatible (wrong file size).", "Load Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Actual Loading.

            try
            {
                using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            // The reads follow the write order; the extra RoverButton sites go
                            // into pointMap after its first numOfWirelessPoints bytes, so the
                            // indexes match save.
                            reader.Read(wirelessPoint, 0, wirelessPoint.Length);
                            reader.Read(pointMap, 0, PointSetupVM.numOfWirelessPoints);
                            reader.Read(networkPoint, 0, networkPoint.Length);
                            reader.Read(networkSite, 0, networkSite.Length);
                            reader.Read(repeatZone, 0, repeatZone.Length);
                            reader.Read(pointStyle, 0, PointSetupVM.numOfWirelessPoints);
                            reader.Read(pointMap, PointSetupVM.numOfWirelessPoints, pointMap.Length - PointSetupVM.numOfWirelessPoints);
                        }
                        catch
                        {
                            MessageBox.Show("Your table file you have chosen failed to load correctly.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your table file is already in use by another application.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The success message is shown once the bytes are read, and the view-models are
            // updated after it.
            MessageBox.Show("Your table file has been successfully loaded.", "Load Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            int i = 0;

            while (i < wirelessPoint.Length / 4)
            {
                int j = i * 4;

                if (wirelessPoint[j] == 0)
                {
                    // This point has no data associated with it.
                    i++;
                    continue;
                }

                // Rebuilds the 24-bit ID high byte first and formats it to eight digits, so 0x12,
                // 0x34, 0x56 gives "01193046".
                int p = (wirelessPoint[j + 1] << 16) +
                        (wirelessPoint[j + 2] << 8) +
                        (wirelessPoint[j + 3]);

                pointSetup.points[i].type = wirelessPoint[j];
                pointSetup.points[i].identifier = p.ToString("00000000");
                // Styles are set in this loop, for non-empty points only. The next loop reads
                // style to decide on the extra sites, so this loop must run first.
                pointSetup.points[i].style = (PointSetupVM.PointStyles)pointStyle[i];

                i++;
            }

            for (short i2 = 0; i2 < PointSetupVM.numOfWirelessPoints; i2++)
            {
                pointSetup.points[i2].zone0 = pointMap[i2];

                if (pointSetup.points[i2].style == PointSetupVM.PointStyles.RoverButton)
                {
                    int extraK = PointSetupVM.numOfWirelessPoints + 3 * i2;

                    pointSetup.points[i2].zone1 = pointMap[extraK];
                    pointSetup.points[i2].zone2 = pointMap[extraK + 1];
                    pointSetup.points[i2].zone3 = pointMap[extraK + 2];
                }
            }

            // Each network ID is rebuilt as 12 uppercase hex digits. All-zero IDs are skipped and
            // leave the current identifier unchanged.
            for (short i2 = 0; i2 < networkPoint.Length; i2 += 6)
            {
                string holder = "";

                for (int j = 0; j < 6; j++)
                {
                    holder += networkPoint[i2 + j].ToString("X2");
                }

                if (holder.Equals("000000000000"))
                    continue;

                pointSetup.netPoints[i2 / 6].identifier = holder;
            }

            // Network sites are applied for every entry, including network points whose ID was
            // skipped.
            for (short i2 = 0; i2 < networkSite.Length; i2++)
            {
                pointSetup.netPoints[i2].zone0 = networkSite[i2];
            }

            i = 0;

            // Repeater records are read like wireless ones: type 0 is skipped, otherwise the type
            // and the eight-digit ID are set.
            while (i < repeatZone.Length / 4)
            {
                int j = i * 4;

                if (repeatZone[j] == 0)
                {
                    // This point has no data associated with it.
                    i++;
                    continue;
                }

                int p = (repeatZone[j + 1] << 16) +
                        (repeatZone[j + 2] << 8) +
                        (repeatZone[j + 3]);

                repeaters.repeaterLocation[i].type = repeatZone[j];
                repeaters.repeaterLocation[i].identifier = p.ToString("00000000");

                i++;
            }
        }
        #endregion

        private void loadMapSD_Click(object sender, RoutedEventArgs e)
        {
            // Point tables use the same extension for every product, so the table file does not
            // depend on Utilities.id.
            string fileName = BinaryFile.open(device, "Point ID Table", "CONFIG", "PTB");
            loadMap(fileName);
        }

        #endregion

        #region 128psi-configuration

        #region loadSettings128()
        /// <summary>
        /// Loads a Dispatcher settings file in a different block layout. After the phones, holidays
        /// and gains come a 704-byte block of remote and caller ID values and a 448-byte block
        /// whose zone mappings start at 256. The descriptions take 9856 bytes, and the last block
        /// is 5111 bytes with 120 network points. Text and range rules match loadSettings, but the
        /// software, battery, boot loader and system description fields are not read.
        /// </summary>
        public void loadSettings128(string fileName)
        {
            int numAlarmZones = 96;
            int numZones = 96;

            // Agent and dtID products are refused before any file checks, so numAlarmZones and
            // numZones stay 96 for the rest of the method.
            if (Utilities.id == Utilities.agentID || Utilities.id == Utilities.dtID)
            {
                MessageBox.Show("This Feature is for Dispatcher configuration files only.", "Wrong File Type", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // No file selected, cancel.
            if (fileName.Equals(""))
                return;

            // No file, no loading.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The settings file you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Incompatible size.
            if (new FileInfo(fileName).Length != ConfigFileSize)
            {
                MessageBox.Show("The settings file you have selected is not compatible (wrong file size).", "Settings File Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The scratch buffer is reused for each block from offset 0, as in loadSettings.
            Byte[] config = new Byte[24576];

            try
            {
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            reader.Read(config, 0, 101);

                            // Incompatible ID.
                            if (config[0] != Utilities.id)
                            {
                                reader.Close();
                                MessageBox.Show("The settings file you have selected is not compatible (incorrect product id).", "Settings File Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }

                            deviceSettings.systemID = (config[1] << 8) + config[2];
                            deviceSettings.systemDateTime = new DateTime(config[5] + 2000, config[3], config[4], config[6], config[7], 0);

                            deviceSettings.alarmHoldoffTime = Utilities.toHoldoffIndex(config[8]);
                            deviceSettings.busyChannelTime = Utilities.toBusyIndex(config[9]);
                            deviceSettings.powerSaveMode = (config[10] < 3 ? config[10] : 0);
                            deviceSettings.powerOnOff = (config[11] < 3 ? config[11] : 0);
                            deviceSettings.numAlertTones = (config[12] < 4 ? config[12] : 0);
                            deviceSettings.daylightSavings = Convert.ToBoolean(config[13]);
                            // The radio type limits here are 4 and 5, one lower than in
                            // loadSettings.
                            deviceSettings.radio1Type = (config[14] < 4 ? config[14] : 0);
                            deviceSettings.alarmAcknowledgement = (config[15] < 2 ? config[15] : 0);
                            deviceSettings.zone4 = (config[16] < 2 ? config[16] : 0);

                            int dsmHour = config[17];

                            deviceSettings.dsmMeridian = 0;
                            if (dsmHour > 11)
                            {
                                dsmHour -= 12;
                                deviceSettings.dsmMeridian = 1;
                            }

                            deviceSettings.dsmHour = dsmHour;
                            deviceSettings.dsmMin = config[18] / 5;
                            deviceSettings.displayContrast = config[19];
                            deviceSettings.displayBrightness = config[20];
                            deviceSettings.volumeSpeaker = config[21];
                            deviceSettings.volumeRadio = config[22];
                            deviceSettings.volumePhone = config[23];
                            deviceSettings.activeSensorMode = (config[24] < 2 ? config[24] : 0);
                            deviceSettings.radio2Type = (config[26] < 5 ? config[26] : 0);
                            deviceSettings.remoteAccessMode = (config[27] < 2 ? config[27] : 0);
                            deviceSettings.extraBroadcasts = (config[28] < 3 ? config[28] : 0);
                            deviceSettings.dsm = (config[29] < 5 ? config[29] : 0);
                            deviceSettings.SSLTLSOnOff = config[30];
                            deviceSettings.emailAlarmsOnTrigger = (config[31] < 2 ? config[31] : 0);
                            deviceSettings.emailSendMethod = (config[32] < 2 ? config[32] : 0);
                            deviceSettings.zone4Min = ((config[33] - 1) < 5 ? (config[33] - 1) : 0);
                            deviceSettings.volumeCellPhone = config[34];
                            deviceSettings.phoneType = (config[35] < 2 ? config[35] : 0);

                            BitArray conf1 = Utilities.readByte(config[36]);

                            for (byte temp = 0; temp < 6; temp += 2)
                            {
                                deviceSettings.phone[temp / 2].cell = conf1[temp];
                                deviceSettings.phone[temp / 2].text = conf1[temp + 1];
                            }

                            deviceSettings.cellCarrier = (config[37] < 5 ? config[37] : 0);
                            deviceSettings.portNumber = Convert.ToUInt16((config[38] << 8) + config[39]);
                            deviceSettings.displayOnOff = config[40];
                            deviceSettings.DHCP = (config[41] < 2 ? config[41] : 0);

                            for (int i = 0; i < 3; i++)
                                deviceSettings.phone[i].provider = (config[42 + i] < 6 ? config[42 + i] : 0);

                            deviceSettings.testPhoneProvider = (config[45] < 6 ? config[45] : 0);
                            deviceSettings.dsmCarrier = (config[46] < 6 ? config[46] : 0);
                            deviceSettings.serverPort = (config[50] << 8) + config[51];

                            // Only the firmware pair is read from this block; bytes 54 to 64 are
                            // not used in this layout.
                            deviceSettings.systemFirmware = config[52] + "." + config[53];

                            settingsPage.systemID.Text = deviceSettings.systemID.ToString();
                            settingsPage.systemDateTime.Text = deviceSettings.systemDateTime.ToString();
                            settingsPage.systemFirmware.Text = deviceSettings.systemFirmware;

                            reader.Read(config, 0, 52);

                            for (byte byteIndex = 0; byteIndex < 12; byteIndex++)
                            {
                                BitArray ext247Bits = Utilities.readByte(config[byteIndex]);

                                if (numAlarmZones == 5)
                                {
                                    if (byteIndex == 0)
                                    {
                                        for (byte bit = 0; bit < numAlarmZones; bit++)
                                            scheduleSettings.ext247[bit].enabled = ext247Bits[bit];
                                    }
                                }
                                else
                                {
                                    for (byte bit = 0; bit < 8; bit++)
                                        scheduleSettings.ext247[byteIndex * 8 + bit].enabled = ext247Bits[bit];
                                }
                            }

                            for (byte byteIndex = 12; byteIndex < 24; byteIndex++)
                            {
                                BitArray onOff247Bits = Utilities.readByte(config[byteIndex]);

                                if (numAlarmZones == 5)
                                {
                                    if (byteIndex == 12)
                                    {
                                        for (byte bit = 0; bit < numAlarmZones; bit++)
                                            scheduleSettings.onOff247[bit].enabled = onOff247Bits[bit];
                                    }
                                }
                                else
                                {
                                    for (byte bit = 0; bit < 8; bit++)
                                        scheduleSettings.onOff247[(byteIndex - 12) * 8 + bit].enabled = onOff247Bits[bit];
                                }
                            }

                            int position = 24;
                            String dsmPhoneTemp = "";

                            for (byte count = 0; count < 28; count++)
                                dsmPhoneTemp += ((Char)config[count + position]).ToString();

                            deviceSettings.dsmPhone = dsmPhoneTemp.Trim();

                            reader.Read(config, 0, 116);

                            for (byte temp2 = 0; temp2 < 3; temp2++)
                            {
                                byte phoneCount = (byte)(temp2 * 28);
                                String phoneTemp = "";

                                for (byte count = 0; count < 28; count++)
                                    phoneTemp += ((Char)config[count + phoneCount]).ToString();

                                deviceSettings.phone[temp2].content = phoneTemp.Trim();
                            }

                            for (byte temp2 = 84; temp2 < 112; temp2 += 2)
                            {
                                scheduleSettings.holiday[(temp2 - 84) / 2].month = config[temp2];       // Month of year.

                                if (config[temp2] == 0)
                                    scheduleSettings.holiday[(temp2 - 84) / 2].day = 0;     // 0 Day.
                                else
                                    scheduleSettings.holiday[(temp2 - 84) / 2].day = (config[temp2 + 1] - 1);       // Day of month.
                            }

                            for (byte temp2 = 112; temp2 < 116; temp2++)
                                scheduleSettings.gain[temp2 - 112].setting = Utilities.toGainIndex(config[temp2]);

                            // A 704-byte block follows: 64 single-byte remote values at 0-63, then
                            // 64 caller ID strings of 10 bytes at 64 + n * 10, which are trimmed
                            // of '*' instead of spaces.
                            reader.Read(config, 0, 704);

                            // Caller ID block.

                            for (byte count = 0; count < 64; count++)
                                deviceSettings.remoteInfo[count].remote[0].data = config[count];

                            for (byte count = 0; count < 64; count++)
                            {
                                int position2 = count * 10 + 64;
                                String callerIDTemp = "";

                                for (byte count2 = 0; count2 < 10; count2++)
                                    callerIDTemp += ((Char)config[count2 + position2]).ToString();

                                deviceSettings.callerID[count].content = callerIDTemp.Trim(new char[] { '*' });
                            }

                            // The first 256 bytes of this 448-byte block are not read. On/off
                            // mappings are at 256 and broadcast mappings at 352, each minus 1.
                            reader.Read(config, 0, 448);

                            for (int temp2 = 0; temp2 < numAlarmZones; temp2++)
                                zoneMapping.zoneMaps[temp2].onOff = config[temp2 + 256] - 1;

                            for (int temp2 = 0; temp2 < numAlarmZones; temp2++)
                                zoneMapping.zoneMaps[temp2].broadcast = config[temp2 + 96 + 256] - 1;

                            reader.Read(config, 0, 24576);

                            for (byte count1 = 0; count1 < 32; count1++)
                            {
                                for (byte count2 = 0; count2 < 8; count2++)
                                {
                                    for (byte count3 = 0; count3 < 96; count3++)
                                        schedule.schedules[count1].days[count2].data[count3] = config[count1 * 768 + count2 * 96 + count3];
                                }
                            }

                            // This description block is 9856 bytes: 2688 for the zones, plus room
                            // for 256 point descriptions of 28 bytes from 2688.
                            reader.Read(config, 0, 9856);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int zoneCount = temp2 * 28;
                                String zoneTemp = "";

                                for (byte temp3 = 0; temp3 < 28; temp3++)
                                    zoneTemp += ((Char)config[temp3 + zoneCount]).ToString();

                                zoneDesc.zoneDesc[temp2].description = zoneTemp.Trim();
                            }

                            for (short temp2 = 0; temp2 < PointSetupVM.numOfWirelessPoints; temp2++)
                            {
                                int pointCount = temp2 * 28 + 2688;
                                String pointTemp = "";

                                for (byte temp3 = 0; temp3 < 28; temp3++)
                                    pointTemp += ((Char)config[temp3 + pointCount]).ToString();

                                pointSetup.points[temp2].description = pointTemp.Trim();
                            }

                            reader.Read(config, 0, 10100);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int noteCount = temp2 * 100;
                                String noteTemp = "";

                                for (byte temp3 = 0; temp3 < 100; temp3++)
                                    noteTemp += ((Char)config[temp3 + noteCount]).ToString();

                                zoneDesc.zoneNote[temp2].description = noteTemp.Trim();
                            }

                            for (byte temp2 = 0; temp2 < 5; temp2++)
                            {
                                if (temp2 < 4)
                                {
                                    int emailCount = temp2 * 100 + 9600;
                                    String emailTemp = "";

                                    for (byte temp3 = 0; temp3 < 100; temp3++)
                                        emailTemp += ((Char)config[temp3 + emailCount]).ToString();

                                    deviceSettings.email[temp2].content = emailTemp.Trim();
                                }
                            }

                            reader.Read(config, 0, 20);

                            position = 0;
                            String passTemp = "";
                            for (int count = 0; count < 20; count++)
                            {
                                passTemp += ((Char)(config[count + position] - 5)).ToString();
                            }

                            deviceSettings.emailPassword = passTemp.Trim();

                            reader.Read(config, 0, 15360);

                            for (byte temp2 = 0; temp2 < numZones; temp2++)
                            {
                                int messageCount = temp2 * 160;
                                String messageTemp = "";

                                for (byte temp3 = 0; temp3 < 160; temp3++)
                                    messageTemp += ((Char)config[temp3 + messageCount]).ToString();

                                zoneDesc.messageContent[temp2].description = messageTemp.Trim();
                            }

                            reader.Read(config, 0, 968);

                            position = 0;
                            String apnTemp = "";
                            for (int count = 0; count < 64; count++)
                            {
                                apnTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.APN = apnTemp.Trim();

                            position = 64;

                            String serverTemp = "";
                            for (int count = 0; count < 64; count++)
                            {
                                serverTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.serverName = serverTemp.Trim();

                            position = 128;
                            String emailTemp2 = "";
                            for (int count = 0; count < 100; count++)
                            {
                                emailTemp2 += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.emailAddress = emailTemp2.Trim();

                            position = 228;
                            String usernameTemp = "";
                            for (int count = 0; count < 100; count++)
                            {
                                usernameTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.emailUsername = usernameTemp.Trim();

                            for (byte temp2 = 0; temp2 < RepeatersVM.numOfRepeaters; temp2++)
                            {
                                int repeaterCount = 328 + temp2 * 40;
                                String repeaterTemp = "";

                                for (byte temp3 = 0; temp3 < 40; temp3++)
                                    repeaterTemp += ((Char)config[temp3 + repeaterCount]).ToString();

                                repeaters.repeaterLocation[temp2].description = repeaterTemp.Trim();
                            }

                            // The last block is 5111 bytes: the 301 bytes of test, IP and suffix
                            // fields laid out as in loadSettings, 120 network point descriptions
                            // of 40 bytes at 301, and the admin password at 5101.
                            reader.Read(config, 0, 5111);

                            position = 0;
                            String testPhoneTemp = "";
                            for (int count = 0; count < 15; count++)
                            {
                                testPhoneTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testPhone = testPhoneTemp.Trim();

                            position = 15;
                            String testEmailTemp = "";
                            for (int count = 0; count < 100; count++)
                            {
                                testEmailTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testEmail = testEmailTemp.Trim();

                            position = 115;
                            for (int i = 0; i < 16; i++)
                            {
                                deviceSettings.staticIP[i].data = config[i + position];
                            }

                            for (byte temp2 = 0; temp2 < 3; temp2++)
                            {
                                position = (byte)(131 + 34 * temp2);

                                String phoneSuffixTemp = "";
                                for (int count = 1; count < 34; count++)
                                {
                                    phoneSuffixTemp += ((Char)config[count + position]).ToString();
                                }

                                deviceSettings.phone[temp2].suffix = phoneSuffixTemp.Trim();
                            }

                            position = 233;

                            String suffixTemp = "";
                            for (int count = 1; count < 34; count++)
                            {
                                suffixTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.testPhoneSuffix = suffixTemp.Trim();


                            position = 267;

                            String carrierTemp = "";
                            for (int count = 1; count < 34; count++)
                            {
                                carrierTemp += ((Char)config[count + position]).ToString();
                            }

                            deviceSettings.dsmCustomCarrier = carrierTemp.Trim();

                            // The count of 120 network points is fixed by this layout, which gives
                            // 301 + 120 * 40 = 5101, where the admin password starts.
                            for (byte temp2 = 0; temp2 < 120; temp2++)
                            {
                                int netPointCount = 301 + temp2 * 40;
                                String netPointTemp = "";

                                for (byte temp3 = 0; temp3 < 40; temp3++)
                                    netPointTemp += ((Char)config[temp3 + netPointCount]).ToString();

                                pointSetup.netPoints[temp2].description = netPointTemp.Trim();
                            }

                            position = 5101;
                            String passTemp2 = "";
                            for (int count = 0; count < 10; count++)
                            {
                                passTemp2 += ((Char)(config[count + position] - 5)).ToString();
                            }

                            deviceSettings.adminPass = passTemp2.Trim();
                        }
                        catch (IOException x)
                        {
                            x.ToString();
                            MessageBox.Show("Your settings file failed to load correctly.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            reader.Close();
                            return;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your settings file is in use by another application.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MessageBox.Show("Your settings have successfully been loaded.", "Load Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion

        #region 128psi-point-table

        #region loadmap()
        /// <summary>
        /// Reads a 3384-byte table: 256 four-byte point records, 256 site bytes, 120 network IDs of
        /// 16 bytes, 120 network sites and 16 four-byte repeater records. Point styles and extra
        /// RoverButton sites are not part of this layout.
        /// </summary>
        public void loadmap128(string filename)
        {
            // Point IDs + Type
            Byte[] wirelessPoint = new Byte[1024];
            // Sites
            Byte[] pointMap = new Byte[256];
            // Network Point ID + Type
            Byte[] networkPoint = new Byte[1920];
            // Points.
            Byte[] networkSite = new Byte[120];
            // Repeater Store
            Byte[] repeatZone = new Byte[64];

            // No file selected, cancel.
            if (filename.Equals(""))
                return;

            // No such file: No Load.
            if (!File.Exists(filename))
            {
                MessageBox.Show("The table file you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Load File Size invalid.
            if (new FileInfo(filename).Length != (3384))
            {
                MessageBox.Show("The table file you have selected is not compatible (wrong file size).", "Load Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Actual Loading.

            try
            {
                using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            reader.Read(wirelessPoint, 0, wirelessPoint.Length);
                            reader.Read(pointMap, 0, pointMap.Length);
                            reader.Read(networkPoint, 0, networkPoint.Length);
                            reader.Read(networkSite, 0, networkSite.Length);
                            reader.Read(repeatZone, 0, repeatZone.Length);
                        }
                        catch
                        {
                            MessageBox.Show("Your table file you have chosen failed to load correctly.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }
                    }
                }
            }
            catch (IOException x)
            {
                x.ToString();
                MessageBox.Show("Your table file is already in use by another application.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            MessageBox.Show("Your table file has been successfully loaded.", "Load Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            int i = 0;

            // Only the first numOfWirelessPoints of the 256 records are applied; type and ID are
            // decoded as in loadMap, and records of type 0 are skipped.
            while (i < PointSetupVM.numOfWirelessPoints)
            {
                int j = i * 4;

                if (wirelessPoint[j] == 0)
                {
                    // This point has no data associated with it.
                    i++;
                    continue;
                }

                int p = (wirelessPoint[j + 1] << 16) +
                        (wirelessPoint[j + 2] << 8) +
                        (wirelessPoint[j + 3]);

                pointSetup.points[i].type = wirelessPoint[j];
                pointSetup.points[i].identifier = p.ToString("00000000");

                i++;
            }

            // Only the first site of each point is loaded, because this layout has no extra sites.
            for (short i2 = 0; i2 < PointSetupVM.numOfWirelessPoints; i2++)
            {
                pointSetup.points[i2].zone0 = pointMap[i2];
            }

            // Network IDs are ASCII text of up to 16 bytes, ended by a zero byte: "ABC" followed
            // by zeros gives size 3 and identifier "ABC". An entry whose first byte is 0 is
            // skipped.
            for (short i2 = 0; i2 < networkPoint.Length; i2 += 16)
            {
                if (networkPoint[i2] == 0)
                    continue;

                int size = 0;

                // Find length
                for (int j = 0; j < 16; j++)
                {
                    if (networkPoint[i2 + j] == 0)
                        // EOL.
                        break;

                    size++;
                }

                byte[] temp = new byte[16];

                // Take segment of network point.
                Array.Copy(networkPoint, i2, temp, 0, 16);

                pointSetup.netPoints[i2 / 16].identifier = Encoding.ASCII.GetString(temp).Substring(0, size);
            }

            for (short i2 = 0; i2 < networkSite.Length; i2++)
            {
                pointSetup.netPoints[i2].zone0 = networkSite[i2];
            }

            i = 0;

            while (i < repeatZone.Length / 4)
            {
                int j = i * 4;

                if (repeatZone[j] == 0)
                {
                    // This point has no data associated with it.
                    i++;
                    continue;
                }

                int p = (repeatZone[j + 1] << 16) +
                        (repeatZone[j + 2] << 8) +
                        (repeatZone[j + 3]);

                // Only the 24-bit repeater ID is applied here; the type byte serves just to mark
                // empty records.
                repeaters.repeaterLocation[i].identifier = p.ToString("00000000");

                i++;
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
