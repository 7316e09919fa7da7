/*
 * A message window whose body text and title come from its caller; RemovableDrives shows it while
 * scanning drives.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalvaVio.View
{
    public partial class ScanningDrives : Window
    {
        public ScanningDrives(String message, String title)
        {
            InitializeComponent();
            msg.Text = message;
            Title = title;
        }
    }
}
