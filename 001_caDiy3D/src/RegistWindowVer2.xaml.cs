/*
 * Checks a version 2 address and key in two steps, each of which closes the dialog with its own
 * result. If neither check accepts the pair, an error is shown and the dialog stays open.
 */
using System;
using System.Windows;

namespace caDiy3D
{
    /// <summary>
    /// 旧版(Ver.2)ライセンスの入力Window(Ver.3 へのアップグレード認証用)
    /// Ver.2 のキーなら true で閉じる。Ver.1→Ver.2 の追加キーなら false で閉じ、呼び出し側が Ver.1 を確認する。
    /// </summary>
    public partial class RegistWindowVer2 : Window
    {
        public RegistWindowVer2()
        {
            InitializeComponent();
            this.Title = "caDIY3D+ (Ver.2)";
        }

        private void buttonRegistOK_Click(object sender, RoutedEventArgs e)
        {
            String wmail = this.wTextBoxAddress.Text.Trim();
            String wkey = this.wTextBoxKey.Text.Trim();
            caDIYCtl ctl = new caDIYCtl();
            // The full version 2 check runs first. A pair accepted by both checks therefore
            // returns true and never reaches the add-on check.
            if (ctl.Get_caDIY_Double(wmail, wkey) != caDIYCtl.NG_VAL_PLUS)
            {
                this.DialogResult = true;
            }
            else if (ctl.Get_caDIY_Add(wmail, wkey) != caDIYCtl.NG_VAL_V1_TO_PLUS)
            {
                // False still closes the dialog. Callers tell this result apart from a plain close
                // by checking whether the result is false or null.
                this.DialogResult = false;
            }
            else
            {
                CustomMessageBox.Show(this, Properties.Resources.RegistWindowmsgInputChkAuthentication,
                    Properties.Resources.RgstWndTitleAuthenticationNG, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
