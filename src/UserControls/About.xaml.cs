/*
 * Code-behind for the About window. The constructor fills every visible text from localized
 * UILabel strings and from the entry assembly's version. Clicking the link opens the feedback
 * address in a browser, and dragging anywhere moves the window.
 */
using BririTor.Common.I18N;
using BririTor.Common.Utility;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        private const string Space = " ";
        public About()
        {
            InitializeComponent();
            textTitle.Text = UILabel.ButtonAbout;
            // The label is followed by one space and the entry assembly's four-part version, such
            // as 1.2.0.0.
            aboutVersion.Text = UILabel.Version + Space + Assembly.GetEntryAssembly().GetName().Version;
            aboutWarning.Text = UILabel.AboutWarning;
            aboutCompanyInfo.Text = UILabel.AboutCompanyInfo;
            textHttpLink.Text = UILabel.FeedbackWebAddress;
            buttonClose.Content = UILabel.ButtonCloseContent;
        }

        private void TextHttpLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ProcessManager.OpenWebSite(textHttpLink.Text);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            // Leaving the event unhandled lets it continue to the link and the Close button
            // underneath.
            e.Handled = false;
        }
    }
}
