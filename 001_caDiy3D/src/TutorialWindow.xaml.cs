/*
 * Shows a quick-start guide as folders of images, and hides instead of closing so the window can
 * be shown again. InitializeTutorial makes sure the downloaded zip is present and current,
 * extracts it once into a folder beside it, and fills the tree with the folder hierarchy.
 * CanShowWindow tells the caller whether there is anything to show. Picking a tree item loads that
 * folder's images into m_Pages, and ShowPage, driven by the previous and next buttons, moves
 * through them by m_PageIndex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace caDiy3D
{
    /// <summary>
    /// クイックスタート(チュートリアル)
    /// 内容は QuickStart.zip(最新版情報の QuickStartURL から取得)を展開した章フォルダで、各フォルダの画像を順にめくる。
    /// </summary>
    public partial class TutorialWindow
    {
        private const string QUICKSTART_FOLDER = "QuickStart";

        /// <summary>
        /// Image paths of the selected folder in display order; m_PageIndex points into this list.
        /// </summary>
        private List<string> m_Pages = new List<string>();
        private int m_PageIndex;

        /// <summary>利用者が閉じたとき(ウィンドウは隠すだけで再表示できる)</summary>
        public event EventHandler<EventArgs> WindowClosing;

        /// <summary>表示できる内容があるとき true</summary>
        public bool CanShowWindow { get; private set; }

        public TutorialWindow()
        {
            InitializeComponent();
            buttonPrev.Content = Properties.Resources.TutorialBtnPrev;
            buttonNext.Content = Properties.Resources.TutorialBtnNext;
        }

        /// <summary>
        /// 初めて表示する時、保存した位置と大きさにする
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            System.Drawing.Point pos = Properties.Settings.Default.QuickStartPos;
            System.Drawing.Size size = Properties.Settings.Default.QuickStartSize;
            // An empty point means no saved position, so a window saved at exactly (0,0) opens at
            // its default place.
            if (pos != System.Drawing.Point.Empty)
            {
                Left = pos.X;
                Top = pos.Y;
            }
            if (size.Width > 0 && size.Height > 0)
            {
                Width = size.Width;
                Height = size.Height;
            }
        }

        /// <summary>
        /// 内容を用意して目次を作る。パッケージが無い・最新版と違う時は取得する。
        /// </summary>
        public void InitializeTutorial(_2xUpdates updates)
        {
            CanShowWindow = false;
            string zipPath = _2xUpdates.GetDownloadContentsPath() + _2xUpdates.QUICKSTART_FILE;
            string folder = _2xUpdates.GetDownloadContentsPath() + QUICKSTART_FOLDER;
            _2xUpdateVersionInfo latest = updates?.LatestVersion;
            bool reported = false;

            // A download is due when the zip is missing, or when version information exists and
            // the checksum check fails; without version information an existing zip is kept as it
            // is.
            bool needDownload = !File.Exists(zipPath) ||
                (latest != null && !updates.IsManualOrQuickStartChecksumEqual(_2xUtility.GetSHA256Checksum(zipPath), zipPath));
            if (needDownload && latest != null && !string.IsNullOrEmpty(latest.QuickStartURL))
            {
                // An empty string means the network is usable; any other value is treated as an
                // error and shown as a warning.
                string netError = _2xUtility.IsNetworkAvailable();
                if (!string.IsNullOrEmpty(netError))
                {
                    reported = true;
                    CustomMessageBox.Show(this.Owner, Properties.Resources.TutorialNetWorkError, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    ProgressWindow progress = new ProgressWindow { Owner = this.Owner, Title = string.Empty };
                    progress.textBlock1.Content = Properties.Resources.TutorialDownloadingNow;
                    progress.buttonOK.Visibility = Visibility.Hidden;
                    progress.buttonCancel.Visibility = Visibility.Hidden;
                    // The download below runs on this thread, so the window is shown and DoEvents
                    // is called before the thread blocks.
                    progress.Show();
                    _2xUtility.DoEvents();
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            // 失敗しても手元のパッケージを壊さないよう別名で受けてから置き換える
                            client.DownloadFile(new Uri(latest.QuickStartURL), zipPath + ".part");
                        }
                        File.Copy(zipPath + ".part", zipPath, true);
                        File.Delete(zipPath + ".part");
                        if (Directory.Exists(folder))
                        {
                            // Removing the extracted folder makes the extraction step below unpack
                            // the new package.
                            Directory.Delete(folder, true);
                        }
                    }
                    catch (WebException)
                    {
                        // Only WebException is handled here; the previous zip, if there is one,
                        // stays in place and is used below.
                        reported = true;
                        CustomMessageBox.Show(this.Owner, Properties.Resources.TutorialDownloadErrorTryAfter, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    finally
                    {
                        progress.Close();
                    }
                }
            }

            // CanShowWindow is still false at this point, so the caller will not show the window.
            if (!File.Exists(zipPath))
            {
                // 最新版情報が得られず取得もできなかった
                if (!reported)
                {
                    CustomMessageBox.Show(this.Owner, Properties.Resources.TutorialDownloadErrorTryAfter, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                return;
            }
            try
            {
                // Extraction runs only when the folder is missing, which means on first use or
                // after a new download.
                if (!Directory.Exists(folder))
                {
                    System.IO.Compression.ZipFile.ExtractToDirectory(zipPath, folder);
                }
            }
            catch (InvalidDataException)
            {
                // 壊れたパッケージは次回取り直す
                File.Delete(zipPath);
                return;
            }

            treeViewTutorialMenu.Items.Clear();
            AddFolderItems(treeViewTutorialMenu.Items, folder);
            // A package with no folders leaves CanShowWindow false.
            CanShowWindow = treeViewTutorialMenu.Items.Count > 0;
        }

        private static void AddFolderItems(ItemCollection items, string folder)
        {
            // Ordinal sorting orders names by character code, so a folder named 10 comes before
            // one named 2. Each item keeps its full path in Tag for the selection handler, and
            // subfolders become child items through recursion.
            foreach (string sub in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                TreeViewItem item = new TreeViewItem { Header = CsvDealingLanguage.getItemHeader(sub), Tag = sub };
                AddFolderItems(item.Items, sub);
                items.Add(item);
            }
        }

        private void treeViewTutorialMenu_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = e.NewValue as TreeViewItem;
            if (item == null)
            {
                return;
            }
            string[] ext = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };
            // Only files directly inside the selected folder count, and extensions are matched
            // without regard to case. A folder holding only subfolders therefore gives an empty
            // page list.
            m_Pages = Directory.GetFiles((string)item.Tag)
                .Where(f => ext.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal).ToList();
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            // Clamps the index into the list: with 5 pages, 7 becomes 4 and -1 becomes 0. With no
            // pages, Min gives -1 and Max lifts it to 0, and then the image, the counter and both
            // buttons are cleared or disabled.
            m_PageIndex = Math.Max(0, Math.Min(index, m_Pages.Count - 1));
            imageTutorial.Source = (m_Pages.Count > 0) ? new BitmapImage(new Uri(m_Pages[m_PageIndex])) : null;
            textBlockPage.Text = (m_Pages.Count > 0) ? string.Format("{0} / {1}", m_PageIndex + 1, m_Pages.Count) : "";
            buttonPrev.IsEnabled = m_PageIndex > 0;
            buttonNext.IsEnabled = m_PageIndex < m_Pages.Count - 1;
        }

        private void buttonPrev_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(m_PageIndex - 1);
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(m_PageIndex + 1);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 利用者が閉じた時は隠して次回 Show で再表示する(親が閉じる時はキャンセルされない)
            WindowClosing?.Invoke(this, EventArgs.Empty);
            // Cancelling stops the window from being destroyed, so the same instance can be shown
            // again.
            e.Cancel = true;
            Hide();
        }
    }
}
