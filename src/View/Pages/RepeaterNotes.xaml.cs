/*
 * Gives the page its own new RepeatersVM, lists that view model's repeater locations, and selects
 * or trims text box contents on events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for RepeaterNotes.xaml
    /// </summary>
    public partial class RepeaterNotes : UserControl
    {
        public RepeatersVM dc { get; set; }
        public RepeaterNotes()
        {
            InitializeComponent();
            dc = new RepeatersVM();
            DataContext = dc;
            // Source set in code, on top of the DataContext set above.
            repeaterLocations.ItemsSource = dc.repeaterLocation;
        }

        private void selectAll(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.SelectAll();
        }

        private void trim(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.Text = tb.Text.Trim();
        }
    }
}
