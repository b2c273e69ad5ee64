/*
 * Fills the four tabs of a product information window once, in the constructor, with text from the
 * resources, the application file version, the `_2xIceLens` instance, the running system and a
 * text file beside the executable. Nothing is refreshed after the window opens.
 */
using System;
using System.IO;

namespace caDiy3D
{
    /// <summary>
    /// 製品情報(バージョン・ライセンス・システム・使用許諾)
    /// </summary>
    public partial class ProductInfoWindow
    {
        /// <summary>使用許諾書(実行ファイルと同じフォルダ)</summary>
        private const string LICENSE_AGREEMENT_FILE = "LicenseAgreement.txt";

        public ProductInfoWindow()
        {
            InitializeComponent();
            this.Title = Properties.Resources.ProductInfoWindow_Title;
            TabVersionInfo.Header = Properties.Resources.ProductInfoWindow_TabVersionInfo_Header;
            TabLicenseInfo.Header = Properties.Resources.ProductInfoWindow_TabLicenseInfo_Header;
            TabSystemInfo.Header = Properties.Resources.ProductInfoWindow_TabSystemInfo_Header;
            TabLicenseAgreement.Header = Properties.Resources.ProductInfoWindow_TabLicenseAgreement_Header;

            var ver = _2xUtility.AppFileVersion();
            textVersionInfo.Text = ver.ProductName + Environment.NewLine + ver.ProductVersion + Environment.NewLine + ver.LegalCopyright;

            _2xIceLens license = _2xIceLens.Instance;
            // When `_2xIceLens.Instance` is null the license tab is left empty instead of failing.
            // Otherwise it shows the user name and mail address on two lines.
            textLicenseInfo.Text = (license != null) ? license.UserName + Environment.NewLine + license.MailAddress : "";

            // Builds three lines: the OS version string with " (64bit)" or " (32bit)" appended,
            // then ".NET CLR" and the runtime version, then the UI culture name, such as "ja-JP".
            textSystemInfo.Text = Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64bit)" : " (32bit)")
                + Environment.NewLine + ".NET CLR " + Environment.Version
                + Environment.NewLine + System.Globalization.CultureInfo.CurrentUICulture.Name;

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LICENSE_AGREEMENT_FILE);
            // If the agreement file is missing, the tab keeps whatever text the XAML gave it and
            // no exception is raised.
            if (File.Exists(path))
            {
                textLicenseAgreement.Text = File.ReadAllText(path);
            }
        }
    }
}
