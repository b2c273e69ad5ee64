using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;

namespace caDiy3D {
    /// <summary>
    /// テキスト設定変更イベント引数クラス
    /// </summary>
    public class EventArgsChgTextSetting : EventArgs {
        public caDiy3D.TextSize TextSize;                                   // テキストスタイルのテキストサイズ
        public System.Drawing.FontStyle TextStyle;                          // テキストスタイルのフォントスタイル
        public string TextFont;                                             // テキストスタイルのフォント欄
        public bool TextBillboard;                                          // テキストスタイルのビルボード欄
    }

    /// <summary>
    /// ビューの背景モード切り替え
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float")]
    public class EventArgsChgBackground : EventArgs {
        public BackgroundMode mode;         // 切り替えモード
    }

    /// <summary>
    /// ビューのグリット設定の設定
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
    public class EventArgsChgGridSetting : EventArgs {
        public int MainGridBrightness;                                      // 主グリッィドの明るさ
        public int SubGridBrightness;                                       // 副グリッドの明るさ
        public float MainGridPitch;                                          // 主グリッィドの間隔
        public int SubGridDiv;                                              // 副グリッィドの分割数
    }

    /// <summary>
    /// 登録Windowクラス(Ver.3)
    /// </summary>
    public partial class RegistWindowVer3 : Window {
        private _2xIceLens m_License;

        public event EventHandler<EventArgs> WindowMinimized;

        protected virtual void OnWindowMinimized(EventArgs e) {
            // Copied to a local first so an unsubscribe between the null check and the call cannot
            // leave a null handler.
            var handler = WindowMinimized;
            if (handler != null)
                handler(this, e);
        }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistWindowVer3() {
            InitializeComponent();

            // Mutexで使用している名前に気を付けて
            this.Title = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Shows major.minor.build only; the revision part is left out.
            this.labelVersion.Content =
                "Version:" +
                info.ProductMajorPart.ToString() + "." +
                info.ProductMinorPart.ToString() + "." +
                info.ProductBuildPart.ToString();
            this.m_License = _2xIceLens.Instance;
            // Zero size until Window_Loaded sizes the window to the screen's working area.
            this.Width = 0;
            this.Height = 0;
            this.WindowState = WindowState.Normal;

            _2xSettings iceLens = new _2xSettings();
            iceLens.LoadFromXmlFile();
            // The theme is read from Instance after the settings load. Dark uses light gray
            // buttons and the dark logo, light uses dark gray.
            if (_2xSettings.Instance.IsDark) {
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Dark.png", UriKind.Relative));
                Minimize.Foreground = new SolidColorBrush(Color.FromRgb(0xCC, 0xCC, 0xCC));
                Close.Foreground = new SolidColorBrush(Color.FromRgb(0xCC, 0xCC, 0xCC));
            } else {
                RogoImage.Source = new BitmapImage(new Uri("Image/cadiy3dx_rogo_Light.png", UriKind.Relative));
                Minimize.Foreground = new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33));
                Close.Foreground = new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33));
            }
        }

        #endregion

        #region ユーザイベント

        /// <summary>
        /// キャンセル
        /// </summary>
        /// <param name="sender">イベント発生側オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonRegistCancel_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes the window and is only allowed when it was opened with
            // ShowDialog.
            this.DialogResult = false;
        }

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="sender">イベント発生側オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonRegistOK_Click(object sender, RoutedEventArgs e) {
            String wuser = this.wTextBoxName.Text.Trim();
            // The name is required before the key is checked at all; blank or whitespace-only
            // input stops here.
            if (wuser.Length == 0) {
                CustomMessageBox.Show(
                this,
                Properties.Resources.RegistWindowmsgInputChkNameEmpty,
                Properties.Resources.RgstWndTitleNameEmpty,
                System.Windows.MessageBoxButton.OK,
                System.Windows.MessageBoxImage.Error);
                return;
            }

            String wmail = this.wTextBoxAddress.Text.Trim();
            String wkey = this.wTextBoxKey.Text.Trim();

            // A new control object is created on every click.
            caDIYCtl ctl = new caDIYCtl();
            if (LicenseCheckVer3(ctl, wmail, wkey)) {
                CustomMessageBox.Show(
                this,
                String.Format(Properties.Resources.RegistWindowmsgLicenseSuccess, wuser),
                Properties.Resources.RgstWndTitleAuthenticationOK,
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Information);
                // License fields are written only after a successful check. On failure
                // DialogResult is untouched, so the window stays open for another try.
                m_License.UserName = wuser;
                m_License.MailAddress = wmail;
                m_License.ClinkEyes = wkey;
                m_License.SaveToXmlFile(0);  // Add/Ver2と同じになるように0指定
                this.DialogResult = true;
                return;
            }
        }
        #endregion

        #region ユーザメソッド
        /// <summary>
        /// caDIY3D認証処理(Ver.3)
        /// </summary>
        /// <param name="caDIY3DCtl">caDIY認証クラス</param>
        /// <param name="address">メールアドレス</param>
        /// <param name="key">認証文字列</param>
        /// <returns>判定結果(true:OK/false:NG)</returns>
        private bool LicenseCheckVer3(caDIYCtl caDIY3DCtl, String address, String key) {
            // 先頭3桁
            int iTriple = caDIY3DCtl.Get_caDIY_Triple(address, key);
            // Any result other than 5056 skips every further check and accepts the key as it is.
            if (iTriple == 5056) {     // LicenseCheckVer3
                int iTripleScore = caDIY3DCtl.Get_caDIY_Triple_Score(address, key);
                if (iTripleScore != 7420) {
                    String WordCP = "*CP";
                    // The date is the text between "*CP" and the next "*" in the address; num
                    // points just past "*CP".
                    int num = address.IndexOf(WordCP) + WordCP.Length;
                    int num2 = address.IndexOf("*", num);
                    string str2 = address.Substring(num, num2 - num);
                    DateTime today = DateTime.Now;
                    DateTime result;
                    if (DateTime.TryParse(str2, out result)) {
                        // The date string parses to midnight, and Days truncates toward zero. A
                        // date 10 hours behind now gives Days 0 and still passes; 34 hours behind
                        // gives -1 and fails. So the stated day itself is still valid.
                        TimeSpan span = result - today;
                        if (span.Days >= 0) {
                            // Even an unexpired date is refused when SaveTime fails.
                            if (false == _2xIceLens.Instance.SaveTime()) {
                                CustomMessageBox.Show(
                                this,
                                Properties.Resources.RegistWindowVer3MsgIllegalDate,
                                Properties.Resources.RegistWindow_MsgInformation,
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Error);
                                return false;
                            }
                            return true;
                        } else {
                            CustomMessageBox.Show(
                                this,
                                Properties.Resources.RegistWindow_MsgLicensePeriod,
                                Properties.Resources.RegistWindow_MsgInformation,
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Information);
                        }
                    }
                    // A date that does not parse falls through to here with no message shown.
                    return false;
                } else {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    // A non-empty result is the error text itself and is shown as the message.
                    string error = _2xUtility.LicenseCheckError(address, key, info.ProductMajorPart);
                    if (String.IsNullOrEmpty(error)) {
                        int nLicense  = caDIY3DCtl.Get_caDIY_Multi(address, key);
                        if (nLicense != 2430) {  // Multi
                            {
                                bool status = false;
                                // Load
                                status = m_License.LoadFromXmlFile(_2xIceLens.eAppDataMode.UserData, 2);
                                if (status == false) {
                                    // Load
                                    status = m_License.LoadFromXmlFile(_2xIceLens.eAppDataMode.CommonData, 2);
                                }
                                if (status == true) {
                                    // Re-read from Instance so the check below uses the
                                    // credentials just loaded.
                                    m_License = _2xIceLens.Instance;
                                    // Stored credentials that pass here are accepted without
                                    // showing the Ver2 window.
                                    if (caDIY3DCtl.Get_caDIY_Double(m_License.MailAddress, m_License.ClinkEyes) != 9439) {    // 2台
                                        return true;
                                    }
                                }
                                // Otherwise the Ver2 window decides; true from it is final.
                                RegistWindowVer2 registWindowVer2 = new RegistWindowVer2();
                                registWindowVer2.Owner = this;
                                bool? ret = registWindowVer2.ShowDialog();
                                if (ret == true) {
                                    return true;
                                } else {
                                    // On cancel, the key typed into the closed Ver2 window is
                                    // still examined; 5417 here means refusal.
                                    if (caDIY3DCtl.Get_caDIY_Add(registWindowVer2.wTextBoxAddress.Text.Trim(), registWindowVer2.wTextBoxKey.Text.Trim()) != 5417) {   // Add
                                        // Same fallback order as above, with argument 1 this time.
                                        status = m_License.LoadFromXmlFile(_2xIceLens.eAppDataMode.UserData, 1);
                                        if (status == false) {
                                            // Load
                                            status = m_License.LoadFromXmlFile(_2xIceLens.eAppDataMode.CommonData, 1);
                                        }
                                        if (status == true) {
                                            m_License = _2xIceLens.Instance;
                                            if (caDIY3DCtl.Get_caDIY(m_License.MailAddress, m_License.ClinkEyes) != 29) {    // 2
                                                return true;
                                            }
                                        }
                                        // Last step: the Ver1 window's result is returned as is.
                                        RegistWindowVer1 regist2 = new RegistWindowVer1();
                                        regist2.Owner = this;
                                        ret = regist2.ShowDialog();
                                        if (ret == true) {
                                            return true;
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                }
                            }
                        } else {
                            CustomMessageBox.Show(
                            this,
                            Properties.Resources.RegistWindowmsgInputChkAuthentication,
                            Properties.Resources.RgstWndTitleAuthenticationNG,
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Error);
                            return false;
                        }
                    } else {
                        CustomMessageBox.Show(
                        this,
                        error,
                        Properties.Resources.RgstWndTitleAuthenticationNG,
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Error);
                        return false;
                    }
                }
            } else {
                return true;
            }
        }


        /// <summary>
        /// Window.Loaded
        /// </summary>
        /// <param name="sender">イベント発生側オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            var screen = System.Windows.Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle);
            Point p = _2xUtility.GetDpiScaleFactor(this);
            // WorkingArea is in device pixels, so it is divided by the DPI scale to get WPF units;
            // 1920 px at scale 1.5 gives 1280.
            this.Width = screen.WorkingArea.Width * (1d / p.X);
            this.Height = screen.WorkingArea.Height * (1d / p.Y);
            // Left comes from the full screen bounds, while Top is fixed at 0.
            this.Left = screen.Bounds.Left * (1d / p.X);
            this.Top = 0;
            this.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonMinimized_Click(object sender, RoutedEventArgs e) {
            this.WindowState = WindowState.Minimized;
            // Raised after the state change, so handlers already see the window minimized.
            OnWindowMinimized(EventArgs.Empty);
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void buttonClose_Click(object sender, RoutedEventArgs e) {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }
        #endregion
    }
}
