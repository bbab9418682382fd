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
        }

        private void ButtonWebFeedback_Click(object sender, RoutedEventArgs e)
        {
            ProcessManager.OpenWebSite(textWebAddress.Text);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            e.Handled = false;
        }
    }
}
