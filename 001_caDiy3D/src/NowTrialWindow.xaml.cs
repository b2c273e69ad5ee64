/*
 * Shows the trial-start dialog, which fills the whole working area of the current screen and
 * displays the product version, the remaining trial count and theme-dependent logo and button
 * colors. The caller reads the result from DialogResult together with StartMode and IsRegisted:
 * normal start, quick start, or a successful registration through RegistWindowVer3.
 */
using caDiy3D;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace caDiy3D
{
    public partial class NowTrialWindow : Window
    {
        private TrialStartMode m_StartMode;
        public TrialStartMode StartMode
        {
            get
            {
                return m_StartMode;
            }
        }

        public bool IsRegisted { get; private set; }

        /// <summary>
        /// remain is the trial count shown in the label through a format resource.
        /// </summary>
        public NowTrialWindow(int remain)
        {
            InitializeComponent();

            Title = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);

            var fv = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Shows major.minor.build of the product version, for example "Version:3.1.2"; the
            // revision part is left out.
            labelVersion.Content = "Version:" + fv.ProductMajorPart.ToString() + "."
                + fv.ProductMinorPart.ToString() + "." + fv.ProductBuildPart.ToString();
            labelRemainTrial.Content = string.Format(caDiy3D.Properties.Resources.TraiWndlabelRemainTrial, remain);
            // Window place
            Width = 0;
            // The window starts at zero size; Window_Loaded then sizes it to the screen.
            Height = 0;
            WindowState = WindowState.Normal;
            // Window color
            _2xSettings options = new _2xSettings();
            // Loads settings from the XML file, then takes the logo and the minimize and close
            // button colors from _2xSettings.Instance.IsDark: light gray (204) on the dark theme
            // and dark gray (51) on the light one.
            options.LoadFromXmlFile();
            if (_2xSettings.Instance.IsDark)
            {
                RogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/cadiy3dx_rogo_Dark.png", UriKind.Relative));
                Minimize.Foreground = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromRgb(204, 204, 204));
                Close.Foreground = new System.Windows.Media.SolidColorBrush(
                        System.Windows.Media.Color.FromRgb(204, 204, 204));
            }
            else
            {
                RogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/cadiy3dx_rogo_Light.png", UriKind.Relative));

                Minimize.Foreground = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromRgb(51, 51, 51));
                Close.Foreground = new System.Windows.Media.SolidColorBrush(
                        System.Windows.Media.Color.FromRgb(51, 51, 51));
            }
            IsRegisted = false;
        }

        /// <summary>
        /// 「製品サイトを開く」ボタンクリック
        /// </summary>
        private void buttonGoSite_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.product-site.example/wp/license_purchase/");
            // Setting DialogResult closes the dialog, so opening the purchase page ends it with a
            // false result.
            DialogResult = false;
        }

        private void buttonTrial_Click(object sender, RoutedEventArgs e)
        {
            m_StartMode = TrialStartMode.e_TrialStarNormal;
            DialogResult = true;
        }

        private void buttonRegist_Click(object sender, RoutedEventArgs e)
        {
            RegistWindowVer3 regDlg = new RegistWindowVer3();
            regDlg.Owner = this;
            // Minimizing the registration dialog also minimizes this window.
            regDlg.WindowMinimized += RegDialog_WindowMinimized;

            m_StartMode = TrialStartMode.e_TrialStarNormal;

            // Only a true result from the registration dialog marks the trial as registered; any
            // other result closes this dialog with false.
            if (regDlg.ShowDialog() == true)
            {
                IsRegisted = true;
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }

        private void RegDialog_WindowMinimized(object sender, EventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void buttonQuickStart_Click(object sender, RoutedEventArgs e)
        {
            m_StartMode = TrialStartMode.e_TrialQuickStart;
            DialogResult = true;
        }

        /// <summary>
        /// Window loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            var screen = System.Windows.Forms.Screen.FromHandle(window);

            System.Windows.Point dpiScl = _2xUtility.GetDpiScaleFactor(this);
            // Screen sizes are in physical pixels, so they are divided by the DPI scale to get WPF
            // units, for example a 1920-pixel-wide working area at scale 1.5 gives a width of
            // 1280.
            Width = screen.WorkingArea.Width * (1.0 / dpiScl.X);
            Height = screen.WorkingArea.Height * (1.0 / dpiScl.Y);
            this.Left = screen.Bounds.Left * (1.0 / dpiScl.X);
            this.Top = 0;
            WindowState = WindowState.Normal;
        }

        /// <summary>
        /// 最小化ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMinimized_Click(object sender, RoutedEventArgs e)
        {
            // 最小化
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Closeボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // base.Close is needed because a control named Close hides Window.Close in this class;
            // DialogResult is not set here.
            base.Close();
        }
    }
}
