/*
 * Splash window that shows the product logo, a licence line and the version, using light or dark
 * colours taken from the saved settings. The constructor fills in the labels and keeps the window
 * at zero size. Window_Loaded then sizes and places it over its monitor's working area, once a
 * native handle exists. The close button also closes the application's MainWindow.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.IO;

namespace caDiy3D
{
    /// <summary>
    /// SplashWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
            Title = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);

            // WPF treats a single underscore in Label content as an access-key marker, so
            // underscores are doubled to show the user name literally.
            string licenseNumber = _2xIceLens.Instance.UserName.Replace("_", "__");
            App app = Application.Current as App;
            if (app.ExeMode == App.ExecuteMode.eModeRegisted ||app.ExeMode == App.ExecuteMode.eMode_CP_Registed)
            {
            }
            else
            {
                // In any mode other than the two registered ones, the user name is replaced by a
                // resource string.
                licenseNumber = Properties.Resources.lcnmianNotRegist;
            }

            if (app.ExeMode != App.ExecuteMode.eModeDemoRegisted)
            {
                labelLicense.Content = string.Format(Properties.Resources.labelLicense, licenseNumber);
            }
            else
            {
                // Demo mode shows a notice that the product can be used until LimitDate (formatted
                // yyyy/M/d) in place of the licence line.
                labelLicense.Content = string.Format("この製品は「{0:yyyy/M/d}」までご利用できます。",app.LimitDate);
            }

            // Reads the product version from the executing assembly's file, giving for example
            // "Version:1.2.3" for major 1, minor 2, build 3.
            var ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            labelVersion.Content = "Version:"+ ver.ProductMajorPart.ToString()
                 + "." + ver.ProductMinorPart.ToString()
                 + "." + ver.ProductBuildPart.ToString();

            // Zero size keeps the window from showing at a default size before Window_Loaded
            // resizes it.
            this.Width = 0;
            this.Height = 0;
            WindowState = WindowState.Normal;
            _2xSettings setting = new _2xSettings();
            // The settings load runs before the theme check below reads
            // _2xSettings.Instance.IsDark.
            setting.LoadFromXmlFile();

            if (_2xSettings.Instance.IsDark)
            {
                // ダーク
                RogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("Image/cadiy3dx_rogo_Dark.png", UriKind.Relative));
                Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xCC, 0xCC, 0xCC));
                Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xCC, 0xCC, 0xCC));
            }
            else
            {
                // ライト
                RogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("Image/cadiy3dx_rogo_Light.png", UriKind.Relative));
                Minimize.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x33, 0x33, 0x33));
                Close.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x33, 0x33, 0x33));
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The monitor can only be found from a native window handle, which exists from Loaded
            // onward, not in the constructor.
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            var point = _2xUtility.GetDpiScaleFactor(this);
            // Divides pixel sizes by the DPI factors to get WPF units. For example, a
            // 1920-pixel-wide work area with factor 1.5 gives a width of 1280.
            this.Width = screen.WorkingArea.Width * (1.0 / point.X);
            this.Height = screen.WorkingArea.Height * (1.0 / point.Y);
            // Left comes from the monitor's full bounds, while width and height come from its
            // working area; Top is fixed at 0.
            Left = screen.Bounds.Left * (1.0 / point.X);
            Top = 0;
            WindowState = WindowState.Normal;

        }

        private void buttonMinimized_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // The main window is closed only if it is a MainWindow; the splash window then closes
            // itself.
            MainWindow main = Application.Current.MainWindow as MainWindow;
            if (main != null)
            {
                main.Close();
            }
            base.Close();
        }
    }
}
