/*
 * Code-behind for a panel that shows the current LNVR server and a form for a new address, user
 * name and password. It sets localized captions and selects a field's whole content when the field
 * gets focus. It also toggles the Confirm button according to whether the new address is blank.
 */
using System.Windows.Controls;
using System.Windows;
using BririTor.Common.I18N;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// Interaction logic for LNVRServerLogin.xaml
    /// </summary>
    public partial class LNVRServerLogin : UserControl
    {
        public LNVRServerLogin()
        {
            InitializeComponent();
            labelCurrentLNVRServerHeader.Content = UILabel.LabelCurrentLNVRServer;
            textAddress.Text = UILabel.TextBlockAddress;
            buttonChangeLNVRServer.Content = UILabel.ButtonChangeLNVRServer;
            labelChangeLNVRServerHeader.Content = UILabel.LabelNewLNVRServer;
            textSettingAddress.Text = UILabel.TextBlockSettingAddress;
            textUserName.Text = UILabel.TextBlockUserName;
            textPassword.Text = UILabel.TextBlockPassword;
            buttonConfirmChangeLNVRServer.Content = UILabel.ButtonConfirm;
            buttonCancelChangeLNVRServer.Content = UILabel.ButtonCancel;
        }

        /// <summary>
        /// The sender must be a TextBox, or the as-cast gives null and the handler throws.
        /// SelectAll supersedes the caret moved to the end just before, so the whole text ends up
        /// selected.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
            (sender as TextBox).SelectAll();
        }

        private void TextBox_GotMouseFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// The sender must be a PasswordBox; selecting everything lets typing replace the stored
        /// password in one go.
        /// </summary>
        private void PasswordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }

        private void PasswordBox_GotMouseFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }

        private void setNewLNVRServerAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (setNewLNVRServerAddress.Text.Trim().Equals(""))
            {
                buttonConfirmChangeLNVRServer.IsEnabled = false;
            }
            else {
                buttonConfirmChangeLNVRServer.IsEnabled = true;
            }
        }
    }
}
