/*
 * Modal message box whose text, icon and buttons are set once in the constructor, then shown by
 * ShowMessageDialog over the application's main window. Three physical buttons carry all choices:
 * a default button (Yes, OK, Restart or Continue), a No button and a cancel button (Cancel or
 * Close). Each click stores true, false or null and closes the window, and ShowMessageDialog
 * returns that stored value.
 */
using System.Windows;
using System.Windows.Input;

using BririTor.Common.I18N;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// MessageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class MessageDialog : Window
    {
        /// <summary>
        /// Button captions are looked up once, when the class is first used, and shared by all
        /// dialogs.
        /// </summary>
        private static readonly string ButtonOKContent = UILabelResource.GetValue("ButtonOKContent");
        private static readonly string ButtonRestartContent = UILabelResource.GetValue("ButtonRestartContent");
        private static readonly string ButtonContinueContent = UILabelResource.GetValue("ButtonContinueContent");
        private static readonly string ButtonCloseContent = UILabelResource.GetValue("ButtonCloseContent");
        private static readonly string ButtonCancelContent = UILabelResource.GetValue("ButtonCancelContent");
        private static readonly string ButtonYesContent = UILabelResource.GetValue("ButtonYesContent");
        private static readonly string ButtonNoContent = UILabelResource.GetValue("ButtonNoContent");

        /// <summary>
        /// Stays null if the window closes without a button click, which callers get back the same
        /// as Cancel.
        /// </summary>
        private bool? dialogResult;

        public MessageDialog(string message, MessageIcon messageIcon, MessageButton messageButton)
        {
            InitializeComponent();
            textMessage.Text = message;
            SetIcons(messageIcon);
            SetButtons(messageButton);
        }

        public bool? ShowMessageDialog()
        {
            // With no visible main window the dialog is never shown and false is returned, the
            // same value as a No click.
            if (Application.Current.MainWindow.IsVisible)
            {
                Owner = Application.Current.MainWindow;
                ShowDialog();
                return dialogResult;
            }
            else
            {
                return false;
            }        
        }

        /// <summary>
        /// 对话框图标样式选择，包括用户输入操作，操作干预，信息等
        /// </summary>
        /// <param name="messageIcon">图标样式</param>
        private void SetIcons(MessageIcon messageIcon)
        {
            // One icon is visible when the value matches one of these three; any other value
            // collapses all of them.
            InformationIcon.Visibility = messageIcon == MessageIcon.InformationIcon ? Visibility.Visible : Visibility.Collapsed;
            WarningIcon.Visibility = messageIcon == MessageIcon.WarningIcon ? Visibility.Visible : Visibility.Collapsed;
            CriticalIcon.Visibility = messageIcon == MessageIcon.CriticalIcon ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 对话框按钮样式选择，包括重启，退出，是，否，取消等的一种或者一组
        /// </summary>
        /// <param name="messageButtons">按钮样式</param>
        private void SetButtons(MessageButton messageButtons)
        {
            // All three buttons start collapsed, so only the flags present in the argument make
            // buttons visible.
            buttonDefault.Visibility = Visibility.Collapsed;
            buttonNo.Visibility = Visibility.Collapsed;
            buttonCancel.Visibility = Visibility.Collapsed;

            // The argument is treated as bit flags and tested in order; later matches overwrite
            // the caption of the same button, so for Yes together with OK the default button reads
            // OK, and Close overrides Cancel.
            if ((messageButtons & MessageButton.Yes) == MessageButton.Yes)
            {
                buttonDefault.Content = ButtonYesContent;
                buttonDefault.Visibility = Visibility.Visible;
            }

            if ((messageButtons & MessageButton.No) == MessageButton.No)
            {
                buttonNo.Content = ButtonNoContent;
                buttonNo.Visibility = Visibility.Visible;
            }

            if ((messageButtons & MessageButton.Cancel) == MessageButton.Cancel)
            {
                buttonCancel.Content = ButtonCancelContent;
                buttonCancel.Visibility = Visibility.Visible;
            }

            if ((messageButtons & MessageButton.Close) == MessageButton.Close)
            {
                buttonCancel.Content = ButtonCloseContent;
                buttonCancel.Visibility = Visibility.Visible;
            }

            if ((messageButtons & MessageButton.OK) == MessageButton.OK)
            {
                buttonDefault.Content = ButtonOKContent;
                buttonDefault.Visibility = Visibility.Visible;
            }

            if ((messageButtons & MessageButton.Restart) == MessageButton.Restart)
            {
                buttonDefault.Content =ButtonRestartContent;
                buttonDefault.Visibility = Visibility.Visible;
            }
            if ((messageButtons & MessageButton.Continue) == MessageButton.Continue)
            {
                buttonDefault.Content = ButtonContinueContent;
                buttonDefault.Visibility = Visibility.Visible;
            }

            // Keyboard focus goes to the cancel button when it is shown, otherwise to the default
            // button, even if that one stayed collapsed.
            if (buttonCancel.Visibility == Visibility.Visible)
            {
                buttonCancel.Focus();
            }
            else
            {
                buttonDefault.Focus();
            }
        }

        private void ButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            dialogResult = true;
            Close();
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            dialogResult = false;
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Null distinguishes Cancel or Close from an explicit No.
            dialogResult = null;
            Close();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the left button anywhere on the window drags it; the event is left
            // unhandled so it keeps routing to the element under the pointer.
            DragMove();
            e.Handled = false;
        }

    }
}
