/*
 * Shows a window whose only code-behind action is closing it when the close button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.General;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for ScheduleTipsBroadcast.xaml
    /// </summary>
    public partial class ScheduleTipsBroadcast : Window
    {
        public ScheduleTipsBroadcast()
        {
            InitializeComponent();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
