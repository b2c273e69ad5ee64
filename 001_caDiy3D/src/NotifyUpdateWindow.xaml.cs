/*
 * Shows update details for the latest version in an embedded WebView2 page and lets the user close
 * the window, open the download page, or confirm an install. The constructor picks the page
 * language from a saved combo index or from the app culture, then resolves the page URL with HEAD
 * requests of up to one second each, so construction can block briefly. InitializeAsync must run
 * for the page to load, because navigation to m_PageURL happens only once WebView2 initialization
 * completes. The m_IsClosing flag is shared by every button, closing and activation handler, so a
 * closing window does not navigate again. Results go back through StartInstallFlg,
 * _2xUpdates.SetNotNotify and the saved settings.
 */
using MahApps.Metro.Controls;
using Microsoft.Web.WebView2.Core;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;

namespace caDiy3D
{
    public partial class NotifyUpdateWindow : MetroWindow
    {
        private _2xUpdates m_Update;
        private string m_PageURL;
        /// <summary>
        /// True while the window is closing, which stops the Activated and Deactivated handlers
        /// from reloading the page; GotFocus and a cancelled install reset it.
        /// </summary>
        private bool m_IsClosing = false;
        public bool StartInstallFlg { get; set; }

        public bool IsInstallButtonVisible { get; }

        public NotifyUpdateWindow(_2xUpdates update, bool blnInstall)
        {
            InitializeComponent();

            m_Update = update;
            // A stored index of -1 means no language was chosen yet, so the combo is set to the
            // entry matching the app culture; with no match it keeps its XAML selection.
            if (caDiy3D.Properties.Settings.Default.NotifyUpdateLanguageIdx == -1)
            {
                App app = Application.Current as App;
                for (int i = 0; i < CultureResources.Cultures.Count(); i++)
                {
                    if (app.curCulture.Equals(CultureResources.Cultures[i]))
                    {
                        cmbNotifyUpDateLanguage.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                cmbNotifyUpDateLanguage.SelectedIndex = caDiy3D.Properties.Settings.Default.NotifyUpdateLanguageIdx;
            }
            // Runs after the combo index is set, because the URL depends on the selected language.
            m_PageURL = selectUpdateInfoPageLanguage(m_Update.LatestVersion.DetailsURL);

            if (blnInstall) {
                buttonMoveUpdateURL.Visibility = Visibility.Collapsed;
                buttonInstall.Visibility = Visibility.Visible;
            }
            else
            {
                buttonMoveUpdateURL.Visibility = Visibility.Visible;
                buttonInstall.Visibility = Visibility.Collapsed;
            }

            IsInstallButtonVisible = blnInstall;
        }

        /// <summary>
        /// WebViewを初期化
        /// </summary>
        /// <returns></returns>
        public async Task InitializeAsync()
        {
            string userDataFolder = _2xUtility.UserAppDataPath;
            // Uses the app's user data folder for WebView2 data; the page itself loads in the
            // initialization-completed handler.
            var environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder, null);
            await webView2.EnsureCoreWebView2Async(environment);
        }

        private void WebView2_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // CoreWebView2 is null when initialization failed, in which case nothing is loaded.
            if (webView2.CoreWebView2 != null)
            {
                webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                webView2.CoreWebView2.Navigate(m_PageURL);
            }
        }

        /// <summary>
        /// 「ダウンロードページへ移動する」ボタンクリック
        /// </summary>
        private void buttonMoveUpdateURL_Click(object sender, RoutedEventArgs e)
        {
            m_IsClosing = true;

            // 明日以降表示するのチェックボックス再確認
            SetDisplayNextTimeCondition();

            // Opens the download URL with the system's default handler, and StartInstallFlg tells
            // the caller the user chose to update.
            System.Diagnostics.Process.Start(m_Update.LatestVersion.DownloadURL);
            StartInstallFlg = true;
            Close();
        }

        /// <summary>
        /// 「OK」ボタンクリック
        /// </summary>
        private void buttonNotifyUpdateOK_Click(object sender, RoutedEventArgs e)
        {
            m_IsClosing = true;
            // 明日以降表示するのチェックボックス再確認
            SetDisplayNextTimeCondition();

            Close();
        }

        /// <summary>
        /// Window loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Windowを移動を可能にする
            this.MouseLeftButtonDown += delegate
            {
                this.DragMove();
            };

            Activated += NotifyUpdateWindow_Activated;
            Deactivated += NotifyUpdateWindow_Deactivated;
            GotFocus += NotifyUpdateWindow_GotFocus;
        }

        /// <summary>
        /// 最小化ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMinimized_Click(object sender, RoutedEventArgs e)
        {
            m_IsClosing = true;

            // Minimizing goes through the Close handler, so this button closes the window and
            // clears SetNotNotify as well.
            buttonClose_Click(sender, e);

        }

        /// <summary>
        /// Closeボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            m_IsClosing = true;
            // Clears the do-not-notify flag whatever the checkbox shows, then saves settings
            // before closing.
            m_Update.SetNotNotify = false;
            Properties.Settings.Default.Save();
            Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            m_IsClosing = true;
            // Saves settings on every close path, including the language index stored by the combo
            // handler.
            Properties.Settings.Default.Save();
        }

        private void buttonInstall_Click(object sender, RoutedEventArgs e)
        {
            string strMessage = Properties.Resources.UpdatebuttonInstallMsgConfirm;
            string strTtitle = Properties.Resources.UpdatebuttonInstallTtlConfirm;
            if (CustomMessageBox.Show(this, strMessage, strTtitle, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
            {

                // 明日以降表示するのチェックボックス再確認
                SetDisplayNextTimeCondition();

                m_IsClosing = true;
                StartInstallFlg = true;
                Close();
            }
            else
            {
                // After a cancel the window stays open, so the flag is cleared and the page is
                // reloaded as on a normal activation.
                m_IsClosing = false;
                Activate();
                NotifyUpdateWindow_Activated(this, new EventArgs());
            }

        }

        /// <summary>
        /// Returns the default URL when the app culture is Japanese; otherwise it tries the US page
        /// and falls back to the default if the HEAD request fails or takes longer than one second.
        /// </summary>
        private string getUpdateInfoPage(string strDefaultUrl)
        {
            if (((Application.Current as App).curCulture).Equals(CultureResources.JapanCulture)) {
                return strDefaultUrl;
            }

            string strStem = Path.GetFileNameWithoutExtension(strDefaultUrl);
            // String.Replace swaps every occurrence of the file stem in the whole URL, for example
            // ".../index.html" becomes ".../index_v3_US.html".
            string strUSPageUrl= strDefaultUrl.Replace(strStem, "index_v3_US");

            WebRequest request = WebRequest.Create(strUSPageUrl);
            request.Timeout = 1000;
            request.Method = "HEAD";
            bool fExistUsUrlFile = true;
            try {
                request.GetResponse().Close();
                fExistUsUrlFile = true;
            } catch {
                fExistUsUrlFile = false;
            }
            if (fExistUsUrlFile) {
                return strUSPageUrl;
            }

            return strDefaultUrl;
        }

        /// <summary>
        /// Maps the combo's culture text to a page URL: ja-JP gives the default page, en-US gives
        /// the US page, and any other value follows the app culture through getUpdateInfoPage.
        /// </summary>
        private string selectUpdateInfoPageLanguage(string strDefaultUrl)
        {
            string strSelectUrl = "";
            switch (this.cmbNotifyUpDateLanguage.SelectedItem.ToString().Trim())
            {
                case "ja-JP":
                    strSelectUrl = strDefaultUrl;
                    break;
                case "en-US":
                    string strStem = Path.GetFileNameWithoutExtension(strDefaultUrl);
                    strSelectUrl = strDefaultUrl.Replace(strStem, "index_v3_US");
                    break;
                default:
                    strSelectUrl = getUpdateInfoPage(m_Update.LatestVersion.DetailsURL);
                    break;
            }
            // Checks any non-default URL with a one-second HEAD request and uses the default page
            // if that fails; in the default case a second request may follow the one in
            // getUpdateInfoPage.
            if (strSelectUrl != strDefaultUrl)
            {
                WebRequest request = WebRequest.Create(strSelectUrl);
                request.Timeout = 1000;
                request.Method = "HEAD";
                try
                {
                    request.GetResponse().Close();
                }
                catch
                {
                    strSelectUrl = strDefaultUrl;
                };
            }

            return strSelectUrl;
        }

        private void cmbNotifyUpdateLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Skipped until the WebView2 control is loaded, so selection changes made in the
            // constructor neither navigate nor overwrite the stored index.
            if (this.webView2.IsLoaded)
            {
                m_PageURL = selectUpdateInfoPageLanguage(m_Update.LatestVersion.DetailsURL);
                webView2.CoreWebView2?.Navigate(m_PageURL);
                caDiy3D.Properties.Settings.Default.NotifyUpdateLanguageIdx = cmbNotifyUpDateLanguage.SelectedIndex;
            }
        }

        /// <summary>
        /// Reloads the page and gives it focus on each activation, but only once the window is
        /// loaded, WebView2 is ready and the window is not closing.
        /// </summary>
        private void NotifyUpdateWindow_Activated(object sender, System.EventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }
            if (webView2.CoreWebView2 == null)
            {
                return;
            }
            if (m_IsClosing)
            {
                return;
            }

            webView2.CoreWebView2.Navigate(m_PageURL);
            webView2.InnerFocus();
        }

        /// <summary>
        /// Does the same as the Activated handler but without the IsLoaded check; both are
        /// subscribed only in Window_Loaded.
        /// </summary>
        private void NotifyUpdateWindow_Deactivated(object sender, System.EventArgs e)
        {
            if (webView2.CoreWebView2 == null)
            {
                return;
            }
            if (m_IsClosing)
            {
                return;
            }

            webView2.CoreWebView2.Navigate(m_PageURL);
            webView2.InnerFocus();
        }

        private void NotifyUpdateWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            m_IsClosing = false;
        }

        private void SetDisplayNextTimeCondition()
        {
            // IsChecked is nullable, so an indeterminate checkbox counts as unchecked and
            // notifications stay on.
            if (checkBoxNotNotify.IsChecked == true)
            {
                // アップデートの通知を行わない
                m_Update.SetNotNotify = true;
            }
            else
            {
                // アップデートの通知を行う
                m_Update.SetNotNotify = false;
            }
        }

    }
}
