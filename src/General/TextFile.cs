/*
 * Shows text and PDF file dialogs that start in the user's Personal (Documents) folder. open
 * returns the chosen .txt path or an empty string. save writes the given text to the chosen file,
 * records it in RecentlySaved with the date and reports success. savePDF only picks a path and
 * leaves writing the file to the caller.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.IO;

namespace ZalvaVio.General
{
    class TextFile
    {
        public static string open()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Title = "Please select a valid text document";
            openFileDialog.Filter = "Text Document|*.txt";

            if (openFileDialog.ShowDialog() == true)
            {
                // A missing file shows a message and returns the same empty string as a cancel, so
                // callers cannot tell the two apart.
                if(!File.Exists(openFileDialog.FileName))
                {
                    MessageBox.Show("The text document you have chosen cannot be found.", "Load Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return "";

                }
                return openFileDialog.FileName;
            }
            return "";
        }

        public static void save(string lines, string desc, string device, int id)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.Title = "Please select a location to save this "+desc+" text document";
            saveFileDialog.DefaultExt = ".txt";
            saveFileDialog.Filter = "Text Document|*.txt";
            // The suggested name joins device, id and description with underscores: device
            // "Panel", id 3, desc "Zone Notes" gives "Panel_3_Zone_Notes", and DefaultExt adds
            // ".txt".
            saveFileDialog.FileName = device + "_" + id + "_"+ desc.Replace(" ", "_");

            if (saveFileDialog.ShowDialog() == true)
            {
                // GetDirectoryRoot returns only the drive root such as "C:\", so this checks that
                // the drive exists, not the chosen folder.
                String root = Directory.GetDirectoryRoot(saveFileDialog.FileName);
                if(!Directory.Exists(root))
                {
                    MessageBox.Show("The save directory you have chosen cannot be found.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                //First need to save the data to the location.
                using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName))
                    writer.WriteLine(lines);

                //Now that the saving is competed, update the recently saved list
                General.RecentlySaved.addSavedItem(saveFileDialog.FileName, desc,
                    DateTime.Now.Month + "/" + DateTime.Now.Day + "/" + DateTime.Now.Year);
                // This shows only after the write and the recent-list update both finish. The date
                // recorded just above is month, day and year joined by slashes without zero
                // padding, and RecentlySaved compares it as text.
                MessageBox.Show("Your "+desc+" text document has saved successfully.", "Save Successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            

        }

        public static string savePDF(string desc, string device, int id)
        {
            // The empty string stays the result on cancel or when the drive root is missing.
            string path = "";

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.Title = "Please select a location to save this " + desc + " text document";
            saveFileDialog.DefaultExt = ".pdf";
            saveFileDialog.Filter = "PDF Document|*.pdf";
            saveFileDialog.FileName = device + "_" + id + "_" + desc.Replace(" ", "_");

            if (saveFileDialog.ShowDialog() == true)
            {
                String root = Directory.GetDirectoryRoot(saveFileDialog.FileName);
                if (!Directory.Exists(root))
                {
                    MessageBox.Show("The save directory you have chosen cannot be found.", "Save Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    // Only the path is returned: no file is written and no recent-list entry is
                    // added here.
                    path = saveFileDialog.FileName;
                }
            }

            return path;

        }

    }
}
