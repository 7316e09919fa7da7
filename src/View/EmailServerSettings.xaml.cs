/*
 * Edits the email server settings held by a DeviceSettingsVM. Window_Loaded copies the view-model
 * values into the controls, and save_Click writes them back and closes. The text-input and key
 * handlers limit what can be typed into each box. The focus handlers check the address and clamp
 * the port as each box loses focus. The password lives in either a masked box or a plain text box,
 * and password_Show switches between them, so saving reads from whichever one is visible.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvaVio.ViewModel;
using ZalvaVio.General;

namespace ZalvaVio.View
{
    /// <summary>
    /// Interaction logic for EmailServerSettings.xaml
    /// </summary>
    public partial class EmailServerSettings : Window
    {
        /// <summary>
        /// Shared view model: read when the window loads and written only by save_Click, so Cancel
        /// leaves it unchanged.
        /// </summary>
        DeviceSettingsVM dc;
        /// <summary>
        /// Symbols allowed, besides letters and digits, by userServerFilter.
        /// </summary>
        private char[] userServer = { '-', '.', '@' };
        /// <summary>
        /// Wider symbol set allowed by addressPasswordFilter, which covers the characters an
        /// address or password may need beyond letters and digits.
        /// </summary>
        private char[] addressPassword = { '!', '#', '$', '%', '&', '\'', '*', '+', '-', '.', '/', '=', '?', '^', '_', '`', '{', '|', '}', '~', '@' };

        public EmailServerSettings(DeviceSettingsVM context)
        {
            InitializeComponent();
            dc = context;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            server.Text = dc.serverName;
            port.Text = dc.portNumber.ToString();
            address.Text = dc.emailAddress;
            user.Text = dc.emailUsername;
            pass.Password = dc.emailPassword;
            ssl.SelectedIndex = dc.SSLTLSOnOff;
        }

        private void save_Click(object sender, RoutedEventArgs e)
        {
            string email = address.Text;

            // An empty address is accepted. A non-empty one must pass Utilities.isValidEmail, or
            // nothing is saved and the window stays open with the warning shown.
            if (email.Length > 0 && !Utilities.isValidEmail(email))
            {
                invalidEmail.Visibility = Visibility.Visible;
                address.SelectAll();
            }
            else
            {
                string password = "";
                // The two password boxes only exchange text when password_Show toggles them, so
                // only the visible box holds what the user last typed.
                if (pass.Visibility == Visibility.Visible)
                {
                    password = pass.Password;
                }
                else
                    password = passView.Text;

                dc.serverName = server.Text;
                // Convert.ToUInt16 accepts 0 to 65535. portMaximum puts an empty or larger entry
                // back to 65535 when the port box loses focus.
                dc.portNumber = Convert.ToUInt16(port.Text);
                dc.emailAddress = address.Text;
                dc.emailUsername = user.Text;
                dc.emailPassword = password;
                dc.SSLTLSOnOff = ssl.SelectedIndex;
                this.Close();
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void numOnly(object sender, TextCompositionEventArgs e)
        {
            // Only the last character of the composed text is tested, so input of one character at
            // a time is filtered character by character.
            if (e.Text.Length < 1) return;

            char last = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));
            // Marking the input handled stops it from reaching the box, so only digits get
            // through, e.g. "8" is kept and "a" is dropped.
            if (!Char.IsDigit(last))
            {
                e.Handled = true;
            }
        }

        private void userServerFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length < 1) return;

            char last = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));
            // Letters and digits always pass. Any other character must be one of the userServer
            // symbols, e.g. "@" passes and "!" is rejected.
            if (!Char.IsLetterOrDigit(last)) //not alpha nor numeric
            {
                if (!userServer.Contains(last)) //not valid symbol
                {
                    e.Handled = true;
                }
            }
        }

        private void addressPasswordFilter(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length < 1) return;

            char last = Convert.ToChar(e.Text.Substring(e.Text.Length - 1));
            // Same test as userServerFilter, but checked against the wider addressPassword set, so
            // "!" passes here.
            if (!Char.IsLetterOrDigit(last)) //not alpha nor numeric
            {
                if (!addressPassword.Contains(last)) //not valid symbol
                {
                    e.Handled = true;
                }
            }
        }

        private void spaceCheck(object sender, KeyEventArgs e)
        {
            // Space is blocked at the key level, apart from the text-composition filters above.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs when the box loses keyboard focus. It shows or hides the same invalidEmail warning
        /// that save_Click uses, and selects the text when the address is invalid.
        /// </summary>
        private void emailVerify(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string email = tb.Text;

            if (email.Length > 0 && !Utilities.isValidEmail(email))
            {
                invalidEmail.Visibility = Visibility.Visible;
                tb.SelectAll();
                e.Handled = true;
            }
            else
            {
                invalidEmail.Visibility = Visibility.Hidden;
            }
        }

        private void portMaximum(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            // An empty port becomes 65535 rather than being left blank, so the later ToUInt16
            // conversion has a number. For example, "70000" also becomes "65535".
            if (tb.Text == "")
            {
                tb.Text = "65535";
            }
            else if (Convert.ToInt32(tb.Text) > 65535)
            {
                tb.Text = "65535";
            }
        }

        private void password_Show(object sender, RoutedEventArgs e)
        {
            // Read before the visibility switch so the masked value can be copied into the plain
            // box.
            string pw = pass.Password;

            if (pass.Visibility == Visibility.Visible)
            {
                pass.Visibility = Visibility.Hidden;
                passView.Visibility = Visibility.Visible;
                passView.Text = pw;
            }
            else
            {
                pass.Visibility = Visibility.Visible;
                passView.Visibility = Visibility.Hidden;
                // Copies the plain text back into the masked box, so edits made while the password
                // was shown are kept.
                pass.Password = passView.Text;
            }
        }
    }
}
