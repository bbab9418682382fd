using BririTor.Common.Utility;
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
        }

        private void TextHttpLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ProcessManager.OpenWebSite(textHttpLink.Text);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            e.Handled = false;
        }
    }
}
