/*
 * Shows WPF open and save file dialogs for binary files and returns the chosen path, or an empty
 * string when the user cancels. Each public method creates a dialog and passes it through
 * preferRemovableDrive to pick the starting folder. It then sets the title and filter from the
 * device, description and extension it was given. preferRemovableDrive starts at the Desktop and,
 * if a removable drive is listed, moves to the deepest of the drive, its LOOKOUT.SD folder or the
 * requested subfolder inside that folder that exists.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using ZalvaVio.View;
using System.IO;

namespace ZalvaVio.General
{
    class BinaryFile
    {
        public static string open(string device, string description, string folder, string ext)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The cast back is valid because preferRemovableDrive returns the same dialog object
            // it was given.
            openFileDialog = (OpenFileDialog)preferRemovableDrive(openFileDialog, folder);
            openFileDialog.Title = "Please select a valid " + description.ToLower() + " file to load";
            // The filter is built as text, e.g. device "Panel", description "Config", ext "cfg"
            // gives "Panel Config File|*.cfg".
            openFileDialog.Filter = device + " " + description + " File|*." + ext;

            if (openFileDialog.ShowDialog() == true)
                return openFileDialog.FileName;
            // The empty string is the only cancel signal, so callers must check for it before
            // using the result.
            return "";
        }

        public static string save(string device, string description, string folder, string ext)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog = (SaveFileDialog)preferRemovableDrive(saveFileDialog, folder);
            saveFileDialog.Title = "Please select a location to save your " + description.ToLower() + " file";
            saveFileDialog.Filter = device + " " + description + " File|*." + ext;
            // The suggested name is the only difference from saveMap, which suggests POINTID
            // instead.
            saveFileDialog.FileName = "CONFIG";
            // DefaultExt appends the extension when the user types a name without one.
            saveFileDialog.DefaultExt = "." + ext;

            if (saveFileDialog.ShowDialog() == true)
                return saveFileDialog.FileName;

            return "";
        }

        public static string saveMap(string device, string description, string folder, string ext)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog = (SaveFileDialog)preferRemovableDrive(saveFileDialog, folder);
            saveFileDialog.Title = "Please select a location to save your " + description.ToLower() + " file";
            saveFileDialog.Filter = device + " " + description + " File|*." + ext;
            saveFileDialog.FileName = "POINTID";
            saveFileDialog.DefaultExt = "." + ext;

            if (saveFileDialog.ShowDialog() == true)
                return saveFileDialog.FileName;

            return "";
        }

        private static FileDialog preferRemovableDrive(FileDialog fd, string folder)
        {

            RemovableDrives removableDrives = new RemovableDrives();

            // The Desktop stays the starting folder when no removable drive is reported.
            fd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

            if (removableDrives.getRemovableDrivesCount() > 0)
            {
                // Only the first listed removable drive is considered.
                String drive = removableDrives.getRemovableDrives()[0];
                // The path is joined by plain concatenation, so it relies on the drive string
                // ending in a separator, e.g. "E:\" gives "E:\LOOKOUT.SD".
                if (Directory.Exists(drive + "LOOKOUT.SD"))
                {
                    if (Directory.Exists(drive + "LOOKOUT.SD\\" + folder))
                    {
                        fd.InitialDirectory = drive + "LOOKOUT.SD\\" + folder;
                    }
                    else
                    {
                        fd.InitialDirectory = drive + "LOOKOUT.SD";
                    }
                }
                else
                {
                    fd.InitialDirectory = drive;
                }
            }

            removableDrives.Close();
            return fd;
        }
    }
}
