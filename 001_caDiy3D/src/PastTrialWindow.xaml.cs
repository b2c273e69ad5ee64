/*
 * Full-screen dialog that lets the user go on with a trial, register a license key, or leave. The
 * parameterless constructor starts a one-second timer counting down from 30 and enables the trial
 * button only when it reaches zero. The constructor taking a bool hides the countdown, purchase
 * info and trial panel and starts no timer, so only registration or closing remain. DialogResult
 * true means continue (trial or successful registration), and IsRegisted tells the two apart. The
 * window starts at zero size, and Window_Loaded stretches it over the work area of its monitor.
 */
using caDiy3D.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

namespace caDiy3D
{
    /// <summary>
    /// 使用期間を表示するための画面
    /// </summary>
    public partial class PastTrialWindow : Window
    {
        private Forms.Timer m_TrialStartTimer;
        /// <summary>
        /// Seconds left before the trial button is enabled; each tick decrements it.
        /// </summary>
        private int m_TrialStartCounter = 30;
        /// <summary>
        /// Keeps the button's own brush so the tick handler can put it back after the grey look set
        /// here.
        /// </summary>
        private Brush backGroundBrush;

        /// <summary>
        /// ライセンスキーが入力されたか
        /// </summary>
        public bool IsRegisted { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PastTrialWindow()
        {
            InitializeComponent();

            Title = Path.GetFileNameWithoutExtension(Forms.Application.ExecutablePath);
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Shows the product version as major.minor.build, e.g. "Version:3.1.5".
            labelVersion.Content = "Version:" + ver.ProductMajorPart.ToString() + "." + ver.ProductMinorPart.ToString() + "." + ver.ProductBuildPart.ToString();

            string num = string.Format(Properties.Resources.TrialWndtxtRemainTime, m_TrialStartCounter);
            labelCountDown.Content = num;

            //ボタンを無効にしておく
            buttonTrial.IsEnabled = false;
            backGroundBrush = buttonTrial.Background;
            buttonTrial.Background = (Brush)new BrushConverter().ConvertFrom("#FFcccccc");
            buttonTrial.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FFcccccc");

            // Zero size until Window_Loaded sets the real size from the monitor's work area.
            this.Width = 0;
            this.Height = 0;
            this.WindowState = WindowState.Normal;

            // The theme check reads the static _2xSettings.Instance, not this local object.
            _2xSettings setting = new _2xSettings();
            setting.LoadFromXmlFile();
            if (_2xSettings.Instance.IsDark)
            {
                // The dark theme uses light grey (204) caption buttons; the light theme uses dark
                // grey (51).
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Dark.png", UriKind.Relative));
                this.Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                this.Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
            }
            else
            {
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Light.png", UriKind.Relative));
                this.Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
                this.Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
            }

            //タイマーの準備
            m_TrialStartTimer = new Forms.Timer();
            // Ticks every 1000 ms and is never stopped here, so it keeps ticking after the count
            // reaches zero.
            m_TrialStartTimer.Enabled = true;
            m_TrialStartTimer.Interval = 1000;
            m_TrialStartTimer.Tick += m_TrialStartTimer_Tick;

            IsRegisted = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PastTrialWindow(bool isExpiryDate)
        {
            InitializeComponent();

            Title = Path.GetFileNameWithoutExtension(Forms.Application.ExecutablePath);
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            labelVersion.Content = "Version:" + ver.ProductMajorPart.ToString() + "." + ver.ProductMinorPart.ToString() + "." + ver.ProductBuildPart.ToString();

            //カウントダウンと購入案内は表示しない
            labelCountDown.Visibility = Visibility.Collapsed;
            stkRestrictioninfo.Visibility = Visibility.Collapsed;
            buttonGoSite.Visibility = Visibility.Collapsed;

            //ボタンを無効にしておく
            buttonTrial.IsEnabled = false;
            // No timer is created in this constructor, so the trial button stays disabled and
            // hidden.
            stkTrial.Visibility = Visibility.Collapsed;
            backGroundBrush = buttonTrial.Background;
            buttonTrial.Background = (Brush)new BrushConverter().ConvertFrom("#FFcccccc");
            buttonTrial.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#FFcccccc");

            this.Width = 0;
            this.Height = 0;
            this.WindowState = WindowState.Normal;

            _2xSettings setting = new _2xSettings();
            setting.LoadFromXmlFile();
            if (_2xSettings.Instance.IsDark)
            {
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Dark.png", UriKind.Relative));
                this.Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                this.Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
            }
            else
            {
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Light.png", UriKind.Relative));
                this.Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
                this.Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
            }

            IsRegisted = false;
        }

        private void m_TrialStartTimer_Tick(object sender, EventArgs e)
        {
            // Tick at 1 gives 0 and enables the button; a further tick shows -1 in the now hidden
            // label and then clamps the count back to 0.
            m_TrialStartCounter--;
            string num = string.Format(Properties.Resources.TrialWndtxtRemainTime, m_TrialStartCounter);
            labelCountDown.Content = num;

            if (m_TrialStartCounter < 1)
            {
                m_TrialStartCounter = 0;
                labelCountDown.Visibility = Visibility.Hidden;
                buttonTrial.IsEnabled = true;
                buttonTrial.Background = backGroundBrush;
                buttonTrial.BorderBrush = backGroundBrush;
            }
        }

        private void buttonGoSite_Click(object sender, RoutedEventArgs e)
        {
            // Opens the purchase page in the default browser and closes the dialog with false.
            Process.Start("http://license-shop.example/wp/license_purchase/");
            this.DialogResult = false;
        }

        private void buttonRegist_Click(object sender, RoutedEventArgs e)
        {
            // A modal registration window; only a true result marks this dialog as registered, and
            // cancelling or closing it closes this dialog with false.
            RegistWindowVer3 window = new RegistWindowVer3();
            var result = window.ShowDialog();
            if (result == true)
            {
                IsRegisted = true;
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void buttonTrial_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Finds the monitor the window is on and divides by the DPI scale to turn device
            // pixels into WPF units, e.g. a 1920x1040 work area at scale 1.5 gives 1280x693.3.
            Forms.Screen scr = Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            System.Windows.Point point = _2xUtility.GetDpiScaleFactor(this);

            this.Width = scr.WorkingArea.Width * (1 / point.X);
            this.Height = scr.WorkingArea.Height * (1 / point.Y);
            // Left is aligned with the monitor's left edge and Top is fixed at 0.
            this.Left = scr.Bounds.Left * (1 / point.X);
            this.Top = 0;
            this.WindowState = WindowState.Normal;
        }

        private void buttonMinimized_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
    }
}
