/*
 * Binds the page to the shared DeviceSettingsVM and filters what can be typed into the ID, phone
 * and suffix boxes. It also checks e-mail addresses when focus changes and opens the e-mail server
 * dialog. Each text filter looks only at the last character of the composed text and cancels the
 * input by marking the event handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvaVio.ViewModel;
using System.Windows.Input;
using ZalvaVio.General;


namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for EmailPhoneSettings.xaml
    /// </summary>
    public partial class EmailPhoneSettings : UserControl
    {
        public DeviceSettingsVM dc { get; private set; }
        public EmailPhoneSettings()
        {
            InitializeComponent();
            this.dc = DeviceSettingsVM.getInstance();
            this.DataContext = dc;
        }

        /// <summary>
        /// Allows digits only; if several characters arrive in one event, only the last is tested.
        /// </summary>
        private void idFilter(object sender, TextCompositionEventArgs e)
        {            
            if (e.Text.Length > 0)
            {
                // The one-character substring converts to that single character.
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));

                if (!Char.IsDigit(c))
                {
                    e.Handled = true;
                }
            }
        }

        private void phoneFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));

                // Digits, commas and asterisks pass, and anything else is dropped.
                if (!Char.IsDigit(c) && !c.Equals(',') && !c.Equals('*'))
                {
                    e.Handled = true;
                }
            }
        }

        private void suffixFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                char c = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));

                // Letters, digits and periods pass.
                if (!Char.IsLetterOrDigit(c) && !c.Equals('.'))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Stops the space key at the key-event level by marking it handled, alongside the text
        /// filters.
        /// </summary>
        private void spaceCheck(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void emailVerify(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            String email = tb.Text;
            // An empty box counts as acceptable and hides the warning; an invalid address shows
            // the warning and selects the text so it can be retyped.
            if (email.Length > 0 && !Utilities.isValidEmail(email))
            {
                invalidEmail.Visibility = Visibility.Visible;
                tb.SelectAll();
                e.Handled = true;
            }
            else { invalidEmail.Visibility = Visibility.Collapsed; }
        }

        private void emailServerSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // The modal dialog receives the same view model instance, so its edits land in the
            // shared settings.
            new EmailServerSettings(dc).ShowDialog();
        }
    }
}
