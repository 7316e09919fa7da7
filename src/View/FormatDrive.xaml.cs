/*
 * Formats a user-chosen removable drive as FAT32 and creates a fixed folder tree on it. The
 * constructor shows a wait window, lists the drives through getInfo and closes the wait window,
 * all before the form appears. getInfo fills the drive combo box and two parallel arrays whose
 * indexes match the combo items. format_Click uses the selected index to pick the drive, asks for
 * confirmation, runs the system format command, then creates the folders. It reports success or
 * failure and closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZalvaVio.ViewModel;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for FormatDrive.xaml
    /// </summary>
    public partial class FormatDrive : Window
    {
        /// <summary>
        /// Number of ready removable drives found by getInfo, which is also the length of both
        /// arrays.
        /// </summary>
        int count;
        /// <summary>
        /// Root paths such as "E:\", in the same order as the items in the drives combo box.
        /// </summary>
        string[] driveNames;
        string[] volumeLabels;

        public FormatDrive()
        {
            InitializeComponent();
            
            ScanningDrives scan = new ScanningDrives("Please wait while we scan your computer for available removable drives, this may take a few moments.", "Scanning Removable Drives");
            scan.Show();
            try
            {
                // Pauses the UI thread for half a second while the wait window is shown, before
                // the drive scan runs.
                System.Threading.Thread.Sleep(500);
            }
            catch { }
            getInfo();
            scan.Close();
        }

        /// <summary>
        /// Returns the array getInfo built, so it is set only after construction.
        /// </summary>
        public string[] getRemovableDrives()
        {
            return driveNames;
        }

        public int getRemovableDrivesCount()
        {
            return count;
        }

        private void getInfo()
        {
            count = 0;
            List<string> driveList = new List<string>();
            List<string> volumeLabelList = new List<string>();

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {

                // Drives that are not ready are skipped, so getInfo reads their labels only on
                // ready removable drives.
                if (d.IsReady)
                {
                    if (d.DriveType == DriveType.Removable)
                    {
                        // The same index is used in the combo box and in both lists, so a selected
                        // index maps straight to a name and a label.
                        drives.Items.Add(d.VolumeLabel + " (" + d.Name + ")");
                        driveList.Add(d.Name);
                        volumeLabelList.Add(d.VolumeLabel);
                        count++;
                    }
                }
            }

            // Copies the lists into fixed arrays sized by count.
            driveNames = new string[count];
            for (int i = 0; i < count; i++)
            {
                driveNames[i] = driveList[i];
            }

            volumeLabels = new string[count];
            for (int i = 0; i < count; i++)
            {
                volumeLabels[i] = volumeLabelList[i];
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Preselects the last drive found. With no drives this sets -1, and format_Click then
            // does nothing.
            drives.SelectedIndex = drives.Items.Count - 1;
        }

        private void format_Click(object sender, RoutedEventArgs e)
        {
            if (drives.SelectedIndex < 0)
                return;

            string name = driveNames[drives.SelectedIndex];
            string volumeLabel = volumeLabels[drives.SelectedIndex];
            MessageBoxResult result = MessageBox.Show("Are you sure your would like to completely format and setup the SD card " + volumeLabel + " (" + name + ")? This will erase all data on the drive, please use with caution. Once started this operation may take a few seconds to complete.", 
                                                      "Continue Format & Setup", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                ScanningDrives scan = new ScanningDrives("Please wait while your SD card is being formatted and setup, this may take a few moments.", "Formatting & Setting Up");
                try
                {
                    scan.Show();

                    // Takes the drive letter and colon from the root path, e.g. "E:\" gives "E:".
                    // cmd /c then runs a quick (/Q) FAT32 format with the volume label set by /V.
                    string formatCommand = "/c \"format " + name.Substring(0, 2) + " /Y /FS:FAT32 /V:Lookout /Q\"";

                    Process p = new Process();
                    p.StartInfo = new ProcessStartInfo("cmd", formatCommand)
                    {
                        RedirectStandardOutput = false,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };

                    p.Start();
                    // Blocks the UI thread until the format finishes. A non-zero exit code is
                    // treated as failure.
                    p.WaitForExit();
                    bool formatted = p.ExitCode == 0;
                    p.Dispose();

                    if (!formatted)
                        throw new IOException("format did not complete");

                    // name ends with a backslash, so this creates e.g. "E:\LOOKOUT.SD", and then
                    // its subfolders one by one.
                    Directory.CreateDirectory(name + "LOOKOUT.SD");
                    Directory.CreateDirectory(name + "LOOKOUT.SD\\CONFIG");
                    Directory.CreateDirectory(name + "LOOKOUT.SD\\HISTORY");
                    Directory.CreateDirectory(name + "LOOKOUT.SD\\TEST");
                    Directory.CreateDirectory(name + "LOOKOUT.SD\\UPDATES");
                    Directory.CreateDirectory(name + "LOOKOUT.SD\\VPROMPTS");

                    scan.Close();

                    MessageBox.Show("Format and setup of SD card completed succesfully.", "Format & Setup Successful", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch
                {
                    scan.Close();
                    MessageBox.Show("Your SD card has failed to format and setup correctly.", "Format & Setup Failure", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // Closes whether the user answered Yes or No, and whether the format succeeded or
            // failed.
            this.Close();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
