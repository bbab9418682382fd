/*
 * Splash screen shown modally through BuildSplashWindow; its private constructor fills in title,
 * version and loading texts and starts a 25 ms dispatcher timer. Finish only sets a static flag.
 * The timer's tick, on the splash window's thread, notices it, waits 100 ms and closes the window,
 * which lets ShowDialog return.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;

using BririTor.Common.I18N;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// SplashWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SplashWindow : Window
    {
        private const int UpdateInterval = 25;
        private static SplashWindow splashWindow;
        private static bool isFinished;

        private SplashWindow()
        {
            InitializeComponent(); 
            aboutSoftwareName.Text = UILabel.Title;
            // The version number comes from the entry assembly, so it shows the running
            // application's version rather than this library's.
            aboutVersion.Text = UILabel.Version + " " + Assembly.GetEntryAssembly().GetName().Version;
            aboutCompanyInfo.Text = UILabel.AboutCompanyInfo;
            textMessage.Text = UILabel.LoadingMessage;
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Send);
            timer.Interval = new TimeSpan(0, 0, 0, 0, UpdateInterval);
            timer.Tick += new EventHandler(SetProgress);
            timer.Start();
        }

        public static void Finish()
        {
            isFinished = true;
        }

        public static void BuildSplashWindow()
        {
            splashWindow = new SplashWindow();
            splashWindow.ShowDialog();
        }

        private void SetProgress(object sender, EventArgs e)
        {
            if (isFinished)
            {
                Thread.Sleep(100);
                Close();
                return;
            }
        }
    }
}
