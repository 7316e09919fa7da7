/*
 * Window whose back button closes it; nothing else happens here beyond initialising the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for Spy.xaml
    /// </summary>
    public partial class Spy : Window
    {
        public Spy()
        {
            InitializeComponent();
        }
        private void back_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
