/*
 * Posts a design image with text to the posting service through CoreTweet. The caller sets Image,
 * then calls CreateImagePreview and GetToken. GetToken either signs in with access tokens saved in
 * an encrypted file, or starts PIN sign-in and shows the PIN panel with OK disabled. A correct PIN
 * stores new tokens and enables OK, which uploads the image as PNG and posts it; logging out
 * deletes the saved tokens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using CoreTweet;

namespace caDiy3D
{
    /// <summary>
    /// 設計図画像の投稿(PIN方式のサインイン、画像の送信と投稿)
    /// </summary>
    public partial class CustomTweetDialog
    {
        // 投稿サービスに登録したアプリのキー(配布物に含める)
        private const string CONSUMER_KEY = "";
        private const string CONSUMER_SECRET = "";
        private const string TOKEN_FILE = "Posting.dat";
        /// <summary>
        /// The limit is checked against string.Length, which counts the UTF-16 code units of the
        /// trimmed text.
        /// </summary>
        private const int MAX_TEXT_LENGTH = 140;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private Tokens m_Tokens;
        private OAuth.OAuthSession m_Session;

        /// <summary>投稿する画像</summary>
        public Bitmap Image { get; set; }

        public CustomTweetDialog()
        {
            InitializeComponent();
            this.Title = Properties.Resources.CustomTweetDialog_Title;
            textBlockAuthenticationPin.Text = Properties.Resources.CustomTweetDialog_AuthenticationPin;
            MaterialDesignThemes.Wpf.HintAssist.SetHint(textBoxPin, Properties.Resources.CustomTweetDialog_Hint_PINcode);
            MaterialDesignThemes.Wpf.HintAssist.SetHint(textBoxTweet, Properties.Resources.CustomTweetDialog_Hint_TweetText);
            textBoxTweet.Text = Environment.NewLine + Properties.Resources.CustomTweetDialog_HashTag;
            buttonLogOut.Content = Properties.Resources.CustomTweetDialog_ButtonLogOut;
            buttonLogOut.ToolTip = Properties.Resources.CustomTweetDialog_ToolTip_LogOut;
            buttonCancel.Content = Properties.Resources.CustomTweetDialog_ButtonCancel;
            buttonOK.Content = Properties.Resources.CustomTweetDialog_ButtonOK;
        }

        private static string TokenFilePath
        {
            get { return Path.Combine(_2xUtility.UserAppDataPath, TOKEN_FILE); }
        }

        public void CreateImagePreview()
        {
            if (Image == null)
            {
                return;
            }
            // GetHbitmap creates a GDI bitmap that the caller must free; DeleteObject releases it
            // after the BitmapSource has been built from it.
            IntPtr hbmp = Image.GetHbitmap();
            imagePreview.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hbmp);
        }

        /// <summary>
        /// 保存したトークンで確認する。無ければサインインを始め(ブラウザでPINを表示)、PIN入力欄を出す。
        /// サービスに届かない・断られた時は false。
        /// </summary>
        public bool GetToken()
        {
            try
            {
                if (File.Exists(TokenFilePath))
                {
                    // The file holds the access token and its secret joined by a newline,
                    // encrypted with ProtectedData for the current Windows user. A file without a
                    // second line throws IndexOutOfRangeException and a file that fails decryption
                    // throws CryptographicException; both are reported as false.
                    string[] saved = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(TokenFilePath), null, DataProtectionScope.CurrentUser)).Split('\n');
                    m_Tokens = Tokens.Create(CONSUMER_KEY, CONSUMER_SECRET, saved[0], saved[1]);
                    // VerifyCredentials is a network call, so a revoked account or an unreachable
                    // service fails here rather than at posting time.
                    m_Tokens.ScreenName = m_Tokens.Account.VerifyCredentials().ScreenName;
                    buttonLogOut.ToolTip = Properties.Resources.CustomTweetDialog_ToolTip_Account + " @" + m_Tokens.ScreenName;
                    return true;
                }
                // Without saved tokens a new authorization session starts; m_Session is kept so
                // buttonPinOK_Click can exchange the PIN.
                m_Session = OAuth.Authorize(CONSUMER_KEY, CONSUMER_SECRET);
                Process.Start(m_Session.AuthorizeUri.AbsoluteUri);
                panelPin.Visibility = Visibility.Visible;
                // OK stays disabled until a PIN has been accepted.
                buttonOK.IsEnabled = false;
                return true;
            }
            catch (Exception ex) when (ex is TwitterException || ex is System.Net.WebException || ex is CryptographicException || ex is IndexOutOfRangeException)
            {
                Log.GetInstance().WriteException(ex);
                return false;
            }
        }

        private void buttonPinOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exchanges the PIN for access tokens and writes them to the token file in the
                // same newline format that GetToken reads.
                m_Tokens = m_Session.GetTokens(textBoxPin.Text.Trim());
                byte[] data = Encoding.UTF8.GetBytes(m_Tokens.AccessToken + "\n" + m_Tokens.AccessTokenSecret);
                File.WriteAllBytes(TokenFilePath, ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser));
                textBlockPinResult.Text = Properties.Resources.CustomTweetDialog_LabelPINCodeAuthOK;
                buttonOK.IsEnabled = true;
            }
            catch (Exception ex) when (ex is TwitterException || ex is System.Net.WebException)
            {
                // The failure comes from the exchange, before the file is written, so the saved
                // tokens are unchanged and OK stays disabled while the PIN is entered again.
                textBlockPinResult.Text = Properties.Resources.CustomTweetDialog_LabelPINcodeAuthNG;
            }
        }

        private void buttonLogOut_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(TokenFilePath))
            {
                File.Delete(TokenFilePath);
            }
            m_Tokens = null;
            // Closes the dialog with false, so nothing is posted.
            this.DialogResult = false;
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            string text = textBoxTweet.Text.Trim();
            if (text.Length > MAX_TEXT_LENGTH)
            {
                CustomMessageBox.Show(this, Properties.Resources.CustomTweetDialog_Msg_TooLong, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The bitmap is encoded as PNG into memory and the stream is rewound before
                    // upload; the returned media id is attached to the status update.
                    Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    MediaUploadResult media = m_Tokens.Media.Upload(ms);
                    m_Tokens.Statuses.Update(text, new List<long> { media.MediaId });
                }
                this.DialogResult = true;
            }
            catch (Exception ex) when (ex is TwitterException || ex is System.Net.WebException)
            {
                Log.GetInstance().WriteException(ex);
                CustomMessageBox.Show(this, Properties.Resources.CustomTweetDialog_Msg_Failed, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
