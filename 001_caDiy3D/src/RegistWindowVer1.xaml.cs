/*
 * Checks a version 1 mail address and key, trimmed of surrounding spaces. An accepted pair closes
 * the dialog with true. A rejected pair shows an error and leaves the dialog open for another try.
 */
using System;
using System.Windows;

namespace caDiy3D
{
    /// <summary>
    /// 旧版(Ver.1)ライセンスの入力Window(アップグレード認証用)。Ver.1 のキーなら true で閉じる。
    /// </summary>
    public partial class RegistWindowVer1 : Window
    {
        public RegistWindowVer1()
        {
            InitializeComponent();
            this.Title = "caDIY3D (Ver.1)";
        }

        private void buttonRegistOK_Click(object sender, RoutedEventArgs e)
        {
            caDIYCtl ctl = new caDIYCtl();
            // Any return value other than `NG_VAL_V1` counts as accepted. Setting `DialogResult`
            // closes the modal window.
            if (ctl.Get_caDIY(this.wTextBoxAddress.Text.Trim(), this.wTextBoxKey.Text.Trim()) != caDIYCtl.NG_VAL_V1)
            {
                this.DialogResult = true;
                return;
            }
            CustomMessageBox.Show(this, Properties.Resources.RegistWindowmsgInputChkAuthentication,
                Properties.Resources.RgstWndTitleAuthenticationNG, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
