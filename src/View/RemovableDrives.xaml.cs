/*
 * Lists ready removable FAT32 drives and, on request, creates a folder tree on the chosen one. The
 * constructor shows a ScanningDrives notice, waits, fills the list and closes the notice, all
 * before this window is shown. driveNames holds root paths in the same order as the list entries,
 * so a list index picks its drive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using IO = System.IO;
using System.Threading;

namespace ZalvaVio.View
{
    public partial class RemovableDrives : Window
    {
        /// <summary>
        /// Counts only the drives that pass getInfo's filter and equals driveNames.Length.
        /// </summary>
        private int count;  //The number of removable drives attached to the system
        private String[] driveNames;

        public RemovableDrives()
        {
            InitializeComponent();
            ScanningDrives scanning = new ScanningDrives("Please wait while we scan your computer for available removable drives, this may take a few moments.", "Scanning Removable Drives");
            scanning.Show();
            try
            {
                // Blocks the UI thread for 750 ms; any exception from the wait is swallowed.
                Thread.Sleep(750);
            }
            catch
            { }
            getInfo();
            scanning.Close();
        }

        public String[] getRemovableDrives()
        {
            return driveNames;
        }

        public int getRemovableDrivesCount()
        {
            return count;
        }

//---------------------------------
        private void getInfo()
        {
            count = 0;
            List<String> names = new List<String>();
            foreach (IO.DriveInfo drive in IO.DriveInfo.GetDrives())
            {
                // IsReady is tested first because DriveFormat throws for a drive that is not
                // ready, and && stops evaluation there.
                if (drive.IsReady
                    && drive.DriveType == IO.DriveType.Removable
                    && drive.DriveFormat == "FAT32")
                {
                    // An entry reads like "LABEL (E:\)", while names keeps just "E:\".
                    drives.Items.Add(drive.VolumeLabel + " (" + drive.Name + ")");
                    names.Add(drive.Name);
                    count++;
                }   //End if
            }   //End foreach

            driveNames = new String[count];
            for(int i = 0; i < count; i++)
            {
                driveNames[i] = names[i];
            }   //End for
        }   //End getInfo()

//---------------------------------
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selects the last listed drive; with no drives this sets -1, meaning no selection.
            drives.SelectedIndex = drives.Items.Count - 1;
        }

//---------------------------------
        private void format_Click(object sender, RoutedEventArgs e)
        {
            // Rejects both "nothing selected" and any index without a matching driveNames entry.
            if (drives.SelectedIndex < 0 || drives.SelectedIndex >= count)
                return;

            String path = driveNames[drives.SelectedIndex];
            try {
                // Drive names end in a backslash, so "E:\" plus "LOOKOUT.SD" gives E:\LOOKOUT.SD.
                // CreateDirectory also succeeds when the folder already exists, so a repeat run
                // reports success.
                IO.Directory.CreateDirectory(path + "LOOKOUT.SD");
                IO.Directory.CreateDirectory(path + @"LOOKOUT.SD\CONFIG");
                IO.Directory.CreateDirectory(path + @"LOOKOUT.SD\HISTORY");
                IO.Directory.CreateDirectory(path + @"LOOKOUT.SD\TEST");
                IO.Directory.CreateDirectory(path + @"LOOKOUT.SD\UPDATES");
                IO.Directory.CreateDirectory(path + @"LOOKOUT.SD\VPROMPTS");

                MessageBox.Show("Setup complete, your SD Card is now ready to use.", "Setup Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            } catch {
                MessageBox.Show("Your SD Card has failed to configure correctly.", "Setup Failure", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            Close();
        }

//---------------------------------
        private void cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
    }
}
