/*
 * A window whose only code-behind action is its close button, which closes it; everything else
 * comes from its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for ScheduleTipsOnOff.xaml
    /// </summary>
    public partial class ScheduleTipsOnOff : Window
    {
        public ScheduleTipsOnOff()
        {
            InitializeComponent();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
