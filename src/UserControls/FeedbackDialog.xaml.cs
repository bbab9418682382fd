/*
 * Code-behind for a feedback window showing localized contact details (web, email, phone,
 * toll-free) taken from UILabel. The web button passes the displayed address to
 * ProcessManager.OpenWebSite, Close shuts the window, and pressing the left mouse button anywhere
 * starts a window drag.
 */
using BririTor.Common.I18N;
using BririTor.Common.Utility;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// Interaction logic for FeedbackDialog.xaml
    /// </summary>
    public partial class FeedbackDialog : Window
    {
        public FeedbackDialog()
        {
            InitializeComponent();
            textTitle.Text = UILabel.ButtonFeedback;
            textSummary.Text = UILabel.FeedbackTitle;
            buttonWebFeedback.Content = UILabel.ButtonWebFeedback;
            textComments.Text = UILabel.FeedbackComments;
            textWeb.Text = UILabel.FeedbackWeb;
            textWebAddress.Text = UILabel.FeedbackWebAddress;
            textEmail.Text = UILabel.FeedbackEmail;
            textEmailAddress.Text = UILabel.FeedbackEmailAddress;
            textPhone.Text = UILabel.FeedbackPhone;
            textPhoneNumber.Text = UILabel.FeedbackPhoneNumber;
            textTollfree.Text = UILabel.FeedbackTollFree;
            textTollFreeNumber.Text = UILabel.FeedbackTollFreeNumber;
            buttonClose.Content = UILabel.ButtonCloseContent;
        }

        private void ButtonWebFeedback_Click(object sender, RoutedEventArgs e)
        {
            ProcessManager.OpenWebSite(textWebAddress.Text);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, which this preview handler
            // guarantees.
            DragMove();
            e.Handled = false;
        }
    }
}
