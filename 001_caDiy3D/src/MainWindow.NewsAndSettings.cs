/*
 * Handles what the main window does after its notification windows close and when it saves its own
 * state. Closing the update window either starts installation or runs the blog-article check,
 * whose completion handler may build a NotifyNewBlogArticlesWindow; that window becomes visible
 * once its WebView2 page loads, and its Closed handler carries the user's choices back and
 * continues through ProcessAfterNotifyWindowDisplayed. Other helpers record manual PDF versions,
 * back up and restore manual files around a download, close an open manual in the PDF viewer, and
 * check saved window positions against the screens. The rest applies screw diameters from a combo
 * box and copies panel widths and UI state into m_Settings before SaveToXmlFile writes them.
 */
using MahApps.Metro.Controls;
using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Runs when the article-list fetch finishes. A non-blank e.Msg marks failure and returns
        /// early. Otherwise m_Updates is replaced by e.Updates, which SetReadAllArticles and the
        /// window-closed handlers read later. The article window is built only on a manual request,
        /// or when the app is in CreateNew mode, and only if WebView2 is usable and there is a
        /// reason to show it. Every branch that shows no window still calls
        /// ProcessAfterNotifyWindowDisplayed, so the flow after the notification never stalls.
        /// </summary>
        public void GetNewArticleList_Completed(object sender, GetNewArticleListEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Msg))
            {
                // The error box appears only for a button request. Automatic checks fail silently,
                // but the news button is re-enabled either way so the user can retry.
                if (e.ButtonClickFlag)
                {
                    CustomMessageBox.Show(this, e.Msg, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                buttonDisplayNews.IsEnabled = true;
                return;
            }

            m_Updates = e.Updates;

            // Automatic path: the locally stored article IDs are written back unchanged through
            // the Set* properties. No window is shown, and the read state stays as it was.
            if (!e.ButtonClickFlag && !((App)Application.Current).CreateNew) // オートの場合
            {
                m_Updates.SetBlogArticlesID = m_Updates.LocalVersion.BlogArticlesID;
                m_Updates.SetNotNotify_BlogArticlesID = m_Updates.LocalVersion.BlogArticlesNotNotify;

                this.ProcessAfterNotifyWindowDisplayed();
            }
            else
            {
                // Without a usable WebView2 the article window cannot render, so it is skipped and
                // the post-notification processing runs at once.
                if (!this.CheckWebView2(MainWindow.WebView2InstallMsg.e_NotifyBrogArticles))
                {
                    this.ProcessAfterNotifyWindowDisplayed();
                    return;
                }


                // The window is shown when any of these holds: trial mode, unread new posts, or a
                // button request. Example: not trial, no new posts, automatic start in CreateNew
                // mode gives false || false || false, so nothing is shown.
                bool is_new_article_exist = m_Updates.Exists_NotificationOfNewPosts();

                // 新規記事がなく、試用モードでもなく、ボタン操作でもない場合は非表示
                if (!(m_IsTrial || is_new_article_exist || e.ButtonClickFlag))
                {
                    //NotifyNewBlogArticlesWindow非表示
                    this.ProcessAfterNotifyWindowDisplayed();
                    return;
                }


                // A new window is created on every display, since the Closed handler disposes its
                // WebView2. Both handlers are attached before InitializeAsync so that the first
                // NavigationCompleted is not missed.
                m_NotifyNewBlogArticlesWindow = new NotifyNewBlogArticlesWindow();
                m_NotifyNewBlogArticlesWindow.Closed += new System.EventHandler(this.NotifyNewBlogArticlesWindow_Closed);
                m_NotifyNewBlogArticlesWindow.webView2.NavigationCompleted += new System.EventHandler<CoreWebView2NavigationCompletedEventArgs>(this.NotifyNewBlogArticles_NavigationCompleted);
                m_NotifyNewBlogArticlesWindow.InitializeAsync();
                // Updates is set after InitializeAsync is called, but before the window is shown.
                m_NotifyNewBlogArticlesWindow.Updates = m_Updates;

                m_NotifyNewBlogArticlesWindow.SetTrialModeRender(m_IsTrial);
                m_NotifyNewBlogArticlesWindow.SetTabletModeRender(m_IsTabletMode);

                if (e.ButtonClickFlag)
                {
                    m_NotifyNewBlogArticlesWindow.SetVisibilityFromClicked();
                }

                // The window is made and then hidden straight away.
                // NotifyNewBlogArticles_NavigationCompleted makes it visible once the page has
                // finished loading, so the user never sees an empty frame.
                m_NotifyNewBlogArticlesWindow.Show();
                m_NotifyNewBlogArticlesWindow.Hide();
            }
        }

        /// <summary>
        /// Fires on every completed navigation of the article window's WebView2, so later
        /// navigations call Show again on the already visible window.
        /// </summary>
        public void NotifyNewBlogArticles_NavigationCompleted(object sender, EventArgs e)
        {
            m_NotifyNewBlogArticlesWindow.Show();
        }

        /// <summary>
        /// ChangeParameterOfUpdateInfo reads the user's choices from the closing window first,
        /// before the follow-up processing runs. The WebView2 is then disposed because each display
        /// creates a fresh window.
        /// </summary>
        public void NotifyNewBlogArticlesWindow_Closed(object sender, EventArgs e)
        {
            ChangeParameterOfUpdateInfo(m_NotifyNewBlogArticlesWindow);

            this.ProcessAfterNotifyWindowDisplayed();
            m_NotifyNewBlogArticlesWindow.webView2.Dispose();
        }


        /// <summary>
        /// NotifyUpdateWindow の描画完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NotifyUpdate_NavigationCompleted(object sender, EventArgs e)
        {
            // In tablet mode the update window is brought forward, maximized and kept topmost
            // before it is shown.
            if (m_IsTabletMode)
            {
                m_NotifyUpdateWindow.Activate();
                m_NotifyUpdateWindow.WindowState = WindowState.Maximized;
                m_NotifyUpdateWindow.Topmost = true;
                // 全画面表示で最小化と閉じるのみ有効になる
                m_NotifyUpdateWindow.ShowMaxRestoreButton = false;
            }
            m_NotifyUpdateWindow.Show();
        }

        /// <summary>
        /// NotifyUpdateWindow を閉じたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NotifyUpdateWindow_Closed(object sender, EventArgs e)
        {
            // Falls back to the shared singleton instances when the window closed before these
            // fields were assigned, so the settings code below has objects to use.
            if (m_Updates == null)
            {
                m_Updates = _2xUpdates.Instance;
            }

            if (m_Settings == null)
            {
                m_Settings = _2xSettings.Instance;
            }

            // 更新情報の設定を保存
            Properties.Settings.Default.Not_NotifyVersion = !m_Updates.GetNotNotify_Version;
            m_Settings.IsVersionNotification = Properties.Settings.Default.Not_NotifyVersion;

            // Choosing install hands over to startInstallation, and the blog check is skipped.
            // Otherwise the update button may be offered, and the article check starts as an
            // automatic request.
            if (m_NotifyUpdateWindow.StartInstallFlg == true)
            {
                this.startInstallation(m_Updates, m_NotifyUpdateWindow.IsInstallButtonVisible);
            }
            else
            {
                if (m_NotifyUpdateWindow.IsInstallButtonVisible)
                {
                    this.setUpdateButton(m_Updates);
                }

                this.ProcessDisplayBlog(false);
            }

            // 表示毎に破棄
            m_NotifyUpdateWindow.webView2.Dispose();
        }


        /// <summary>
        /// 操作説明書のバージョン情報を更新
        /// </summary>
        /// <param name="filePath"></param>
        private void UpdateManualVersionInfo(String filePath, Boolean isSetReset = false)
        {
            // Records which manual version is now installed locally. Without a known latest
            // version there is nothing to record, unless isSetReset asks to clear the entry. The
            // local version is loaded on demand, and the method gives up if it is still missing.
            // The file name picks one of four manual slots, and any other name changes nothing.
            // Example: a path ending in PDF_ENGLISH with isSetReset true sets
            // ReferenceManualVersionEng and SetEnglishReferenceManualVersion both to "".
            if (m_Updates.LatestVersion == null && !isSetReset)
            {
                return;
            }

            if (m_Updates.LocalVersion == null)
            {
                m_Updates.GetLocalUpdateInfo();
                if (m_Updates.LocalVersion == null)
                {
                    return;
                }
            }

            if (System.IO.Path.GetFileName(filePath) == PDF_JAPANESE)
            {
                // On reset the stored version becomes "", so the next comparison with the latest
                // version treats the manual as outdated. Otherwise the latest version's value is
                // copied.
                m_Updates.LocalVersion.ReferenceManualVersion = isSetReset ? "" : m_Updates.LatestVersion?.ReferenceManualVersion;
                m_Updates.SetReferenceManualVersion = m_Updates.LocalVersion.ReferenceManualVersion;
            }
            else if (System.IO.Path.GetFileName(filePath) == PDF_ENGLISH)
            {
                m_Updates.LocalVersion.ReferenceManualVersionEng = isSetReset ? "" : m_Updates.LatestVersion?.ReferenceManualVersionEng;
                m_Updates.SetEnglishReferenceManualVersion = m_Updates.LocalVersion.ReferenceManualVersionEng;
            }
            else if (System.IO.Path.GetFileName(filePath) == PDF_JAPANESE_USER)
            {
                m_Updates.LocalVersion.UserManualVersion = isSetReset ? "" : m_Updates?.LatestVersion?.UserManualVersion;
                m_Updates.SetUserManualVersion = m_Updates.LocalVersion.UserManualVersion;
            }
            else if (System.IO.Path.GetFileName(filePath) == PDF_ENGLISH_USER)
            {
                m_Updates.LocalVersion.UserManualVersionEng = isSetReset ? "" : m_Updates?.LatestVersion?.UserManualVersionEng;
                m_Updates.SetEnglishUserManualVersion = m_Updates.LocalVersion.UserManualVersionEng;
            }
        }

        /// <summary>
        /// 操作説明書を閉じる(Adobe Read)
        /// </summary>
        /// <param name="manualName"></param>
        private void CloseManual(String manualName)
        {
            // Closes the first PDF viewer window whose title contains manualName. The process name
            // comes from m_PDFProcessName if set. Otherwise it is derived from the default value
            // of a registry key: quotes are stripped and the file name is taken without extension.
            // Example: "\"C:\\Apps\\Viewer.exe\"" gives "Viewer". If the lookup throws or yields
            // nothing, the method returns without touching any process.
            String process_name = m_PDFProcessName;
            if (string.IsNullOrEmpty(process_name))
            {
                try
                {
                    string path =
                        (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\Software\Adobe\Acrobat\Exe", string.Empty, string.Empty);
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = path.Replace("\"", "");
                        process_name = System.IO.Path.GetFileNameWithoutExtension(path);
                    }
                }
                catch
                {
                    process_name = string.Empty;
                }
            }

            if (string.IsNullOrEmpty(process_name))
            {
                return;
            }
            // Only processes with that exact name are searched. Processes whose main window title
            // is empty are skipped.
            System.Diagnostics.Process[] ps_opentk = System.Diagnostics.Process.GetProcessesByName(process_name);
            foreach (System.Diagnostics.Process p in ps_opentk)
            {
                if (!string.IsNullOrEmpty(p.MainWindowTitle) && p.MainWindowTitle.Contains(manualName))
                {
                    // CloseMainWindow only posts a close request and does not wait for it. The 300
                    // ms pause gives the viewer time to react before the caller goes on, and only
                    // the first match is closed.
                    p.CloseMainWindow();
                    System.Threading.Thread.Sleep(300);

                    break;
                }
            }
        }

        /// <summary>
        /// 操作説明書のBackUp処理
        /// </summary>
        /// <param name="file_path"></param>
        private string ManualBackup(string file_path)
        {
            // backUp処理郡
            String back_up_FilePath = System.IO.Path.Combine(new string[] { _2xUpdates.GetDownloadContentsPath() + "Back_" + System.IO.Path.GetFileName(file_path) });

            // 操作説明書ファイル(PDF)がある場合はバックアップする
            if (System.IO.File.Exists(file_path))
            {
                // Any older backup is deleted first so that MoveTo does not fail on an existing
                // target. The original is then moved away, not copied, so the file path is free
                // for the new download.
                try
                {
                    // すでにBackUpファイルが存在する場合は削除
                    System.IO.File.Delete(back_up_FilePath);

                    // BackUpファイルへ移動
                    System.IO.FileInfo file_info = new System.IO.FileInfo(file_path);
                    file_info.MoveTo(back_up_FilePath);
                    return back_up_FilePath;
                }
                catch
                {

                }
            }

            // An empty string means no backup exists, either because there was no file or because
            // the delete or move threw. RetriveManualFile then finds no backup at this path and
            // does nothing with it.
            return "";
        }


        /// <summary>
        /// 操作説明書ファイル復活処理
        /// </summary>
        /// <param name="hasDownLoadError"></param>
        /// <param name="backUpFilePath"></param>
        /// <param name="file_path"></param>
        private void RetriveManualFile(Boolean hasDownLoadError, String backUpFilePath, String file_path, Boolean hasPreviousManual)
        {
            // Call this after a download that used ManualBackup. On error the backup is copied
            // back over the file. If there is no backup and no manual existed before, the newly
            // written file is deleted so no unusable manual is left behind. The backup is removed
            // afterwards whether or not the download failed. With an empty backup path,
            // File.Exists is false and only the no-backup branch can act.
            if (hasDownLoadError)
            {
                if (System.IO.File.Exists(backUpFilePath))
                {
                    // バックアップファイルがあればもとに復活する
                    try
                    {
                        System.IO.File.Copy(backUpFilePath, file_path, true);
                    }
                    catch { }
                }
                else
                {
                    if (!hasPreviousManual && System.IO.File.Exists(file_path))
                    {
                        // バックアップファイルが無く、以前の説明書も無い場合は削除する
                        try
                        {
                            File.Delete(file_path);
                        }
                        catch { }
                    }
                }
            }

            // 操作説明書ファイルのbackupとして保存したファイルを削除
            if (System.IO.File.Exists(backUpFilePath))
            {
                try
                {
                    File.Delete(backUpFilePath);
                }
                catch { }
            }

        }

        /// <summary>
        /// Computes the file's SHA-256 checksum and lets m_Updates compare it against the expected
        /// value for that manual or quick-start file. Returns false when the file is missing or
        /// m_Updates is null.
        /// </summary>
        private bool CheckCheckSumValue(string file_path)
        {
            bool retVal = false;
            if (System.IO.File.Exists(file_path))
            {
                String checkSum = _2xUtility.GetSHA256Checksum(file_path);
                if (m_Updates != null)
                {
                    retVal = m_Updates.IsManualOrQuickStartChecksumEqual(checkSum, file_path);
                }
            }
            return retVal;
        }

        /// <summary>
        /// ウィンドウがマルチディスプレイ領域外かどうかを判断
        /// 結果に応じて、CADiy3Dのウィンドウの場所を再設定
        /// </summary>
        private void CheckAndResetWindowPosition()
        {
            // Validates the saved top-left corner of the main window. When it lies off the current
            // screens, the window is moved to the origin and opened maximized, so it is never
            // restored out of reach after a monitor is removed.
            int top = m_Settings.FormTop;
            int left = m_Settings.FormLeft;

            System.Drawing.Point leftTopPoint = new System.Drawing.Point(left, top);
            if (IsDisplayPositionPerfect(leftTopPoint))
            {
                return;
            }

            m_Settings.FormTop = 0;
            m_Settings.FormLeft = 0;
            m_Settings.WindowState = 2; // 2:WindowState.Maximize
        }

        /// <summary>
        /// Same check for utility windows: an off-screen point is replaced through the ref
        /// parameter by (0,0), and a valid point is left as it is.
        /// </summary>
        private void CheckUtilityWindowsPosition(ref System.Drawing.Point displayPosition)
        {
            if (IsDisplayPositionPerfect(displayPosition))
            {
                return;
            }

            displayPosition = new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// Builds the bounding box of all screens' working areas, with left and top edges inclusive
        /// and right and bottom edges exclusive. The point must lie inside that box and also below
        /// the virtual screen width and height. Example: two 1920-wide screens side by side with
        /// working areas 0–1040 high give a box of 0–3840 by 0–1040, so (2000, 500) passes and
        /// (-10, 0) fails. Only the top-left point is tested, and a point in part of the box that
        /// no screen covers still passes.
        /// </summary>
        private bool IsDisplayPositionPerfect(System.Drawing.Point displayPosition)
        {
            int top = displayPosition.Y;
            int left = displayPosition.X;

            int minLeft = int.MaxValue;
            int minTop = int.MaxValue;
            int maxLeft = int.MinValue;
            int maxBottom = int.MinValue;

            double width = SystemParameters.VirtualScreenWidth;
            double height = SystemParameters.VirtualScreenHeight;

            foreach (System.Windows.Forms.Screen scr in System.Windows.Forms.Screen.AllScreens)
            {
                minLeft = Math.Min(minLeft, scr.WorkingArea.Left);
                minTop = Math.Min(minTop, scr.WorkingArea.Top);

                maxLeft = Math.Max(maxLeft, scr.WorkingArea.Right);
                maxBottom = Math.Max(maxBottom, scr.WorkingArea.Bottom);
            }

            bool isDisplayPositonGood = left >= minLeft && left < maxLeft && top >= minTop && top < maxBottom;
            bool isok = left < width && top < height;

            return isDisplayPositonGood && isok;
        }

        private void CheckStandardFileAndSetToCombobox()
        {
            // The standard-set manager is recreated so the file list is read fresh. The version
            // check and update runs only when no custom standard-set files are found. The combo
            // box is filled afterwards in either case.
            m_StandardSetInfo = new _2xStandardSetManager();

            if (m_StandardSetInfo.GetCustomStandardSetFiles().Count == 0)
            {
                m_StandardManager.CheckAndUpdateStandardVersion();
            }

            //Standardsetをコンボボックスに設定
            InitStandardSetCombobox(true);
        }

        /// <summary>
        /// 既読にする最後の記事IDの設定.
        /// </summary>
        private void SetReadAllArticles()
        {
            // Marks every article as read. The last ID is the largest entry of ListArticleIDs,
            // e.g. 40 for the numbers 12, 40 and 7. When that list is empty or null, the latest
            // version's BlogArticlesID is used instead. The ID is written to the local version and
            // through SetBlogArticlesID, and the new-article count is reset to 0.
            if (m_Updates == null)
            {
                return;
            }

            String lastArticleId = m_Updates.LatestVersion.BlogArticlesID;
            if (m_Updates.ListArticleIDs != null && m_Updates.ListArticleIDs.Count > 0)
            {
                lastArticleId = m_Updates.ListArticleIDs.Max().ToString();
            }
            m_Updates.LocalVersion.BlogArticlesID = lastArticleId;
            m_Updates.SetBlogArticlesID = lastArticleId;
            m_Updates.Number_NewArticles = 0;
        }

        /// <summary>
        /// The fetcher and its completion handler are created only once. Later calls reuse the same
        /// instance, so GetNewArticleList_Completed is never subscribed twice.
        /// </summary>
        private void ProcessDisplayBlog(bool isShowButton = false)
        {
            if (m_GetNewArticleList == null)
            {
                m_GetNewArticleList = new GetNewArticleList();
                m_GetNewArticleList.GetNewArticleList_Completed += GetNewArticleList_Completed;
            }
            m_GetNewArticleList.GetNewArticelList(isShowButton, m_Updates);
        }

        /// <summary>
        /// Removes the cached blog files only when this is the only running process with this
        /// executable's name, so other open instances keep the files they may still be showing.
        /// </summary>
        private void RemoveBlogHtmlFiles()
        {
            if (m_Updates == null)
            {
                return;
            }
            // 他に caDIY3D プロセスが起動していないかどうかを判断
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
            if (ps.Length == 1)
            {
                if (m_Updates.ExitsHtmlFiles())
                {
                    m_Updates.RemoveTxt();
                }
            }
        }
        /// <summary>
        /// Completion handler for the WebView2 of the pre-cut service window. Failure, a missing
        /// CoreWebView2, or an exception while configuring it sets showError, and the exception
        /// text is appended to the message. The finally block always clears the busy cursor. It
        /// then either shows the window with inner focus requested, or closes it and reports the
        /// error.
        /// </summary>
        private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            Boolean showError = false;
            String errorMsg = "";
            String caption = Properties.Resources.VeldatixWindowWebViewSystemError;

            try
            {
                if (!e.IsSuccess || m_EPreCutServiceWindow.webView.CoreWebView2 == null)
                {
                    showError = true;
                    errorMsg = caption;
                    if (e.InitializationException != null)
                    {
                        errorMsg = errorMsg + Environment.NewLine + e.InitializationException.Message;
                    }

                    // This return still runs the finally block, which is what closes the window
                    // and shows the message.
                    return;
                }

                // ブラウザ上の既定のコンテキスト メニューを無効にする
                m_EPreCutServiceWindow.webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;

                //WebApp起動時にデフォルト（スタート）ページを表示
                m_EPreCutServiceWindow.webView.CoreWebView2.Navigate("https://precut-service.example/");

            }
            catch (Exception exp)
            {
                showError = true;
                errorMsg = caption + Environment.NewLine + exp.Message;
            }
            finally
            {
                Mouse.OverrideCursor = null;
                if (!showError)
                {
                    m_EPreCutServiceWindow.IsNeedInnerFocus = true;
                    m_EPreCutServiceWindow.Show();

                }
                else
                {
                    m_EPreCutServiceWindow.Close();
                    CustomMessageBox.Show(this, errorMsg, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        #region Event
        /// <summary>
        /// Applies the chosen diameter to every selected screw. It exits early when nothing is
        /// selected, no selected model is a screw, or the item cannot be parsed to a positive size.
        /// A screw whose diameter changes also has its position slider reset. One undo entry is
        /// pushed for the whole change and only if some screw actually changed, while the scene is
        /// redrawn in every case, even after an exception in the loop.
        /// </summary>
        private void ComboBoxScrewDiameter_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (m_SelectedModels == null || m_SelectedModels.Count == 0)
            {
                return;
            }

            if (m_SelectedModels.Count(x => x.ModelType == ModelType.eModelTypeScrew) == 0)
            {
                return;
            }

            if (ComboBoxScrewDiameter.SelectedIndex < 0)
            {
                return;
            }

            ComboBoxItem selectedItem = (ComboBoxItem)ComboBoxScrewDiameter.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            float changeDiameter = GetScrewDiameterFromComboItem(selectedItem);

            if (changeDiameter <= 0)
            {
                return;
            }

            Boolean isSelectModelDiameterChanged = false;
            try
            {
                foreach (_2xObject Object in m_SelectedModels)
                {
                    _2xScrew screwObject = Object as _2xScrew;
                    if (screwObject != null)
                    {
                        if (screwObject.ScrewDiameter != changeDiameter)
                        {
                            screwObject.ScrewDiameter = changeDiameter;
                            this.SetScrewPosition(screwObject);

                            isSelectModelDiameterChanged = true;
                        }
                    }
                }
            }
            finally
            {
                if (isSelectModelDiameterChanged)
                {
                    UndoPushExecute();
                }

                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        /// <summary>
        /// Turns a label such as "2.7mm" into metres: "mm" is removed, the text is trimmed and
        /// parsed, then divided by 1000, giving 0.0027. Returns -1 when the item's label text
        /// cannot be parsed, which callers treat as invalid.
        /// </summary>
        private float GetScrewDiameterFromComboItem(ComboBoxItem selectedItem)
        {
            Label oItem = (Label)selectedItem.Content;
            if (oItem != null)
            {
                float outValue = -1;
                if (float.TryParse(oItem.Content.ToString().Replace("mm", "").Trim(), out outValue))
                {
                    return (float)(outValue / 1000.0f);
                }
            }

            return -1;
        }

        /// <summary>
        /// Without a selected item the screw is left unchanged. An unparsable item falls back to
        /// SCREW_DIAMETER_DEFAULT_VALUE.
        /// </summary>
        private void SetScrewDiameter(ref _2xScrew screwObject)
        {

            ComboBoxItem selectedItem = (ComboBoxItem)ComboBoxScrewDiameter.SelectedItem;
            if (selectedItem != null)
            {
                float outValue = GetScrewDiameterFromComboItem(selectedItem);
                if (outValue > 0)
                {
                    screwObject.ScrewDiameter = outValue;
                }
                else
                {
                    screwObject.ScrewDiameter = _2xScrew.SCREW_DIAMETER_DEFAULT_VALUE;
                }
            }
        }

        /// <summary>
        /// Finds the combo index whose parsed value equals the screw's diameter. The comparison is
        /// exact float equality, and the method returns -1 when no item matches.
        /// </summary>
        private int GetScrewDiameterSelectedIndex(_2xScrew screwObject)
        {
            foreach (ComboBoxItem oItem in ComboBoxScrewDiameter.Items)
            {
                if (screwObject.ScrewDiameter == GetScrewDiameterFromComboItem(oItem))
                {
                    {
                        return ComboBoxScrewDiameter.Items.IndexOf(oItem);
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Older files carry no usable diameter, so every screw from them is given 0.0027, the
        /// metre value of 2.7 mm.
        /// </summary>
        private void UpdatePreviousFileDiameterInfo(ref _2xScrew screwObject)
        {
            // 以前のファイルは一律  ２．７㎜  で表示
            screwObject.ScrewDiameter = 0.0027f;
        }

        /// <summary>
        /// The slider range depends on screw length: the minimum is -(length × 1.5 ×
        /// const_CUT_SIDE_PANEL_MIN_W) and the maximum is length × 0.5 ×
        /// const_CUT_SIDE_PANEL_MIN_W, each truncated to int. Example: if length ×
        /// const_CUT_SIDE_PANEL_MIN_W were 5, the range is -7 to 2. The slider, its text and the
        /// screw's stored position all return to 0.
        /// </summary>
        private void SetScrewPosition(_2xScrew screwModel)
        {
            // 保存してある位置情報を一度リセットする
            scrollScrewPosition.Minimum = -(int)(screwModel.ScrewLength * 1.5 * const_CUT_SIDE_PANEL_MIN_W);//　スクロールバーの移動可能領域の最小を設定
            scrollScrewPosition.Maximum = (int)(screwModel.ScrewLength * 0.5 * const_CUT_SIDE_PANEL_MIN_W);//　スクロールバーの移動可能領域の最大を設定
            scrollScrewPosition.Value = 0f;  // スクロールバーの初期値設定
            textBoxScrewPosition.Text = string.Format("{0:0}mm ", scrollScrewPosition.Value);
            screwModel.ScrewPosition = 0f;
        }

        /// <summary>
        /// Gathers panel, status bar, window, object, display, language and folder state into
        /// m_Settings. The shared singleton is replaced before the XML file is written, so code
        /// reading _2xSettings.Instance sees these values.
        /// </summary>
        private void SaveSettingsInfo()
        {
            // SidePanel設定情報の保存
            this.SaveSidePanelsSettings();

            // StatusBar設定情報の保存
            this.SaveStatusBarSettingProperties();

            // Window設定情報の保存
            this.SaveWindowSettings();

            // オブジェクト関連の設定情報
            m_Settings.ObjectTextBillboard = (bool)tbCheckBoxTextBillboard.IsChecked;
            m_StumpMenuObject.Save(ref m_Settings);
            // コンボボックスで選択された標準セットを保存

            m_Settings.SelectedStandardSetID = GetComboboxSelectedItemSetID();

            // Index 0 means large and 2 means small. Every other index, including 1 and -1 for no
            // selection, saves medium.
            switch (tbComboBoxTextSize.SelectedIndex)
            {
                case 0:
                    m_Settings.ObjectTextSize = TextSize.e_TextSizeLarge;
                    break;
                case 2:
                    m_Settings.ObjectTextSize = TextSize.e_TextSizeSmall;
                    break;
                default:
                    m_Settings.ObjectTextSize = TextSize.e_TextSizeMedium;
                    break;
            }

            // 表示設定の保存
            m_Settings.PreserveMatWidth = (bool)chkboxPreserveWidth.IsChecked;
            m_Settings.PreserveMatLength = (bool)chkboxPreserveLength.IsChecked;

            // 言語設定の保存
            App app = (App)Application.Current;
            m_Settings.Culture = app.curCulture.Name;

            // ワーキングフォルダの変更を保存
            m_Settings.WorkingFolder = m_DrawingFolder;
            // ワーキングフォルダが存在しない場合は、既定のフォルダを設定する
            if (!System.IO.Directory.Exists(m_DrawingFolder))
            {
                // A working folder that no longer exists is replaced by the default one in both
                // the field and the settings, so the next start does not point at a missing
                // directory.
                m_Settings.WorkingFolder = m_DrawingFolder = _2xUtility.GetSoftWorkingFolder();
            }

            _2xSettings.Instance = m_Settings;
            m_Settings.SaveToXmlFile();
        }

        /// <summary>
        /// Size and position are recorded only in the normal state, so the last normal-state values
        /// are kept when the window is maximized or minimized. A minimized state is saved as normal
        /// so the next start does not open minimized.
        /// </summary>
        private void SaveWindowSettings()
        {
            // Resize Main Window
            if (WindowState != System.Windows.WindowState.Maximized && WindowState != System.Windows.WindowState.Minimized)
            {
                m_Settings.FormHeight = (int)this.Height;
                m_Settings.FormWidth = (int)this.Width;

                m_Settings.FormLeft = (int)Left;
                m_Settings.FormTop = (int)Top;
            }

            m_Settings.WindowState = (int)WindowState;
            if (m_Settings.WindowState == (int)System.Windows.WindowState.Minimized)
                m_Settings.WindowState = (int)System.Windows.WindowState.Normal;
        }

        /// <summary>
        /// Each panel's width is recorded only while its column is open (width &gt; 0), so a
        /// collapsed panel keeps its last open width. The dock width counts only when the expander
        /// is open and neither the cut-list nor the standard-set toolbar is visible. All four
        /// cached widths are copied into m_Settings at the end.
        /// </summary>
        private void SaveSidePanelsSettings()
        {
            // SideDockPanels のSplitterに関する情報の保存
            int nTargetIndex = (int)MainGridColumnIndex.SidePanelDock;
            if (ExpanderSidePanel.IsExpanded &&
                !ToolBarCutList.IsVisible && !ToolBarObjectAdd.IsVisible && MainGrid.ColumnDefinitions.Count > nTargetIndex)//CutListPanel、StandardPanelになっていないか
            {
                if (MainGrid.ColumnDefinitions[nTargetIndex].Width.Value > 0) //パネルが開いているか
                {
                    m_SidePanelWidth = MainGrid.ColumnDefinitions[nTargetIndex].Width.Value;
                }
            }
            if (ToolBarCutList.IsVisible)//切り出しパネルが選択されているか
            {
                nTargetIndex = (int)MainGridColumnIndex.SidePanelCutList;
                if (MainGrid.ColumnDefinitions.Count > nTargetIndex)
                {
                    if (MainGrid.ColumnDefinitions[nTargetIndex].Width.Value > 0) //切り出しパネルが開いているか
                    {
                        m_CutListPanelWidth = MainGrid.ColumnDefinitions[nTargetIndex].Width.Value;
                    }
                }
            }
            if (ToolBarObjectAdd.IsVisible)//「標準セット」が選択されているか
            {
                nTargetIndex = (int)MainGridColumnIndex.SidePanelStandard;
                if (MainGrid.ColumnDefinitions.Count > nTargetIndex)
                {
                    if (MainGrid.ColumnDefinitions[nTargetIndex].Width.Value > 0)//「標準セット」が開いているか
                    {
                        m_StandardPanelWidth = MainGrid.ColumnDefinitions[nTargetIndex].Width.Value;
                    }
                }
            }

            if (ToolBarMaterial.IsVisible)
            {
                nTargetIndex = (int)MainGridColumnIndex.SidePanelPaints;
                if (MainGrid.ColumnDefinitions.Count > nTargetIndex)
                {
                    if (MainGrid.ColumnDefinitions[nTargetIndex].Width.Value > 0)
                    {
                        m_PaintPanelWidth = MainGrid.ColumnDefinitions[nTargetIndex].Width.Value;
                    }
                }
            }

            m_Settings.SidePanelWidth = m_SidePanelWidth;
            m_Settings.PaintsPanelWidth = m_PaintPanelWidth;
            m_Settings.LayoutPanelWidth = m_CutListPanelWidth;
            m_Settings.StandardPanelWidth = m_StandardPanelWidth;
        }

        private void SaveStatusBarSettingProperties()
        {
            m_Settings.AxisChecked = (bool)tbRadioAxisWorld.IsChecked;
            //パース
            switch (cmbStatusBarPers.SelectedIndex)
            {
                case 2:
                    m_Settings.Perspective = PersMode.e_PersMedium;
                    break;
                case 3:
                    m_Settings.Perspective = PersMode.e_PersStrong;
                    break;

                default:
                    m_Settings.Perspective = PersMode.e_PersWeak;
                    break;
            }

            m_Settings.SceneShadowEnabled = (bool)StatusBarToggleShadow.IsChecked;      //影
            m_Settings.SceneFloorEnabled = (bool)StatusBarToggleFloor.IsChecked;        //床面
            m_Settings.SceneOutlineEnabled = (bool)StatusBarToggleOutline.IsChecked;    //ｱｳﾄﾗｲﾝ
            m_Settings.LightFollow = (bool)StatusBarToggleLightFollow.IsChecked;   //ﾗｲﾄﾌｫﾛｰ
            m_Settings.AutoSnap = (bool)StatusBarToggleAutoSnap.IsChecked;       //ｵｰﾄｽﾅｯﾌﾟ
            m_Settings.Balloon = (bool)StatusBarToggleBalloon.IsChecked;           //バルーン
            m_Settings.StumpMenu = (bool)StatusBarToggleStumpMenu.IsChecked;        // StumpMenu
            m_Settings.EffectSound = (bool)StatusBarToggleSoundEffect.IsChecked;    //効果音
            m_Settings.Animation = (bool)StatusBarToggleAnimationOnOff.IsChecked;  //アニメーション
        }
        /// <summary>
        /// Does nothing unless the tutorial window exists and is loaded. With isClose the full
        /// closing handler runs. Otherwise only the window's position and size are recorded.
        /// </summary>
        private void SaveTutorialWindowsettings(Boolean isClose = false)
        {
            if (m_TutorialWindow != null && m_TutorialWindow.IsLoaded)
            {
                if (isClose)
                {
                    this.TutorialWindow_WindowClosing(m_TutorialWindow, EventArgs.Empty);

                }
                else
                {
                    TutorialWindow window = m_TutorialWindow as TutorialWindow;
                    if (window != null)
                    {
                        SetTutorialWindowPosition(window);
                    }
                }
            }
        }

        private void SetTutorialWindowPosition(TutorialWindow window)
        {
            // Position and size are truncated to int and stored both in the application settings
            // and in m_Settings, so the two hold the same values.
            Properties.Settings.Default.QuickStartPos = new System.Drawing.Point((int)window.Left, (int)window.Top);
            Properties.Settings.Default.QuickStartSize = new System.Drawing.Size((int)window.Width, (int)window.Height);
            m_Settings.QuickStartWndPos = Properties.Settings.Default.QuickStartPos;
            m_Settings.QuickStartWndSize = Properties.Settings.Default.QuickStartSize;
        }

        /// <summary>
        /// The width is ignored before the window has loaded. After that, the side dock width is
        /// updated only in the same state that SaveSidePanelsSettings uses for it.
        /// </summary>
        private void SideDockPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            if (ExpanderSidePanel.IsExpanded &&
                !ToolBarCutList.IsVisible && !ToolBarObjectAdd.IsVisible)
            {
                GetSidePanelGridWidth(MainGridColumnIndex.SidePanelDock, ref m_SidePanelWidth);
                m_Settings.SidePanelWidth = m_SidePanelWidth;
            }
        }

        private void GridPaintsPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            // Only a visible panel's width is recorded, so resizing while hidden cannot overwrite
            // its saved width. The cut-list and standard-set handlers below follow the same
            // pattern.
            if (gridPaintsPanel.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            GetSidePanelGridWidth(MainGridColumnIndex.SidePanelPaints, ref m_PaintPanelWidth);
            m_Settings.PaintsPanelWidth = m_PaintPanelWidth;
        }

        private void GridCutListSidePanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            if (gridCutListSidePanel.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            GetSidePanelGridWidth(MainGridColumnIndex.SidePanelCutList, ref m_CutListPanelWidth);
            m_Settings.LayoutPanelWidth = m_CutListPanelWidth;
        }

        private void GridStandardPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            if (gridStandardPanel.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            GetSidePanelGridWidth(MainGridColumnIndex.SidePanelStandard, ref m_StandardPanelWidth);
            m_Settings.StandardPanelWidth = m_StandardPanelWidth;
        }

        /// <summary>
        /// Copies the column's current width into gridWidth only when it is positive. A null grid
        /// or a closed column leaves the previous value in place.
        /// </summary>
        private void GetSidePanelGridWidth(MainGridColumnIndex colIndex, ref double gridWidth)
        {
            int index = (int)colIndex;
            if (MainGrid == null || MainGrid.ColumnDefinitions.Count < index)
            {
                return;
            }

            if (MainGrid.ColumnDefinitions[index].Width.Value > 0)
            {
                gridWidth = MainGrid.ColumnDefinitions[index].Width.Value;
            }
        }
        #endregion

        /// <summary>
        /// The closed windows are set to null so that later null checks know they must be created
        /// again.
        /// </summary>
        private void CloseToolsWindows()
        {
            CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }
        }

        /// <summary>
        /// Starts another instance of this executable to open openDrawingFile. The path is quoted
        /// so spaces stay in one argument, followed by "True" or "False" for isOnlineModel. The
        /// current process ID is appended only when this window is still untouched. Example: path
        /// "C:\a b\x.ext", not online, untouched, ID 1234 gives "\"C:\a b\x.ext\" False 1234".
        /// </summary>
        private void StartCadiyProcess(string openDrawingFile, bool isOnlineModel = false)
        {
            string cadiyExePath = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);

            string argument = "\"" + openDrawingFile + "\"";
            if (!isOnlineModel)
            {
                argument = argument + " False";
            }
            else
            {
                argument = argument + " True";
            }

            // Untouched means: no undo or redo steps, no edit flags, an empty scene, no installer
            // download running and no scene name.
            bool isStartupWithoutManualEdit = (!m_UndoManag.IsUndoPossible() && !m_UndoManag.IsRedoPossible() && !m_UndoManag.Edited && m_SceneModels.Count == 0 && !m_DrawingEdited && !m_StandardEdited && !m_InstallerDownloading && m_SceneName.Length == 0);

            // 起動後に編集していない場合は、現在のプロセスIDを引数に追加する
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process oNewProcess = new System.Diagnostics.Process();
            oNewProcess.StartInfo.FileName = cadiyExePath;
            if (isStartupWithoutManualEdit)
            {
                argument = argument + " " + currentProcess.Id.ToString();
                oNewProcess.StartInfo.Arguments = argument;
                oNewProcess.StartInfo.UseShellExecute = false;
                oNewProcess.Start();
            }
            else
            {
                oNewProcess.StartInfo.Arguments = argument;
                oNewProcess.StartInfo.UseShellExecute = false;
                oNewProcess.Start();
            }
        }

        /// <summary>
        /// Only when the current folder is missing does this fall back to the default working
        /// folder, creating it if it does not exist yet.
        /// </summary>
        private void CheckAndCreateWorkingFolder()
        {
            if (!System.IO.Directory.Exists(m_DrawingFolder))
            {
                m_DrawingFolder = _2xUtility.GetSoftWorkingFolder();
                if (!System.IO.Directory.Exists(m_DrawingFolder))
                {
                    System.IO.Directory.CreateDirectory(m_DrawingFolder);
                }
            }
        }

        /// <summary>
        /// Only a file that exists is added to the history, and the working folder then follows
        /// that file's directory.
        /// </summary>
        private void UpdateFileHistoryAndWorkingFolder(string workingFile)
        {
            // workingfile path をヒストリーに追加
            if (System.IO.File.Exists(workingFile))
            {
                m_Settings.AddHistory(workingFile);
                m_DrawingFolder = System.IO.Path.GetDirectoryName(workingFile);
                m_Settings.WorkingFolder = m_DrawingFolder;
            }
        }

    }
}
