/*
 * Shows a window that lists 3D model files published on a server, lets the user page through and
 * filter them, and downloads the chosen one. On first activation or after a tab change,
 * GetModelView asks the server for that tab's list through GetOpenList, and SetFilteringList then
 * fills the filter combo. The filter handler copies matching items from m_AllItemLists into that
 * tab's ModelInfo, and PageListVeiw shows one page of it. m_AllItemLists caches the parsed list
 * per tab, ModelInfo holds the paging state per tab, and both are indexed by (int)ModelType.
 * Opening a selection goes through Item_Open, which downloads the file, registers the download on
 * the server, and then either closes the dialog or, for parts, raises OnlinePartsAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using MahApps.Metro.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace caDiy3D
{
    /// <summary>
    /// OpenListWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class OpenListWindow : MetroWindow
    {
        //ホストURI
        private static readonly String host = (_2xSettings.Instance ?? new _2xSettings()).OnlineModelsURL;

        //ホストURI_WordPress
        private static readonly String host_wp = host + "wp/";

        //サーバーに投げるPHPパスを作る
        private static readonly String phpPath1 = host + "php/index.php?action={action}&value1={value1}&value2={value2}";

        //サーバーに投げるPHPパスを作る
        private static readonly String phpPath2 = host + "php/index2.php?value={value}";

        //データパスを作成
        private static readonly String uploads_folder = host_wp + "wp-content/uploads/";

        //DBのカテゴリーで「サンプルモデル」と完全一致するカテゴリー名を入れる
        private static readonly String SampleModelParam = "sample_model,archives/sample_post/,model_type";
        //DBのカテゴリーで「ユーザー投稿」と完全一致するカテゴリー名を入れる
        private static readonly String UserPostParam = "user_model,archives/user_post/,post_genre";
        //DBのカテゴリーで「パーツモデル」と完全一致するカテゴリー名を入れる
        private static readonly String PartsModelParam = "parts_model,archives/user_post/,parts_genre";

        /// <summary>
        /// モデルファイルパス
        /// </summary>
        private string m_OpenFilePath;

        /// <summary>
        /// モデルファイルパス
        /// </summary>
        public string OpenFilePath
        {
            // Holds the local path returned by the last successful download in Item_Open, or an
            // empty string until then.
            get { return (this.m_OpenFilePath); }
            set { ; }
        }

        /// <summary>
        /// モデルイメージパス
        /// </summary>
        public string OpenImagePath
        {
            // Reads through the current selection, so it needs a non-null selection.
            get { return (this.m_SelectItem.LocalImagePath); }
        }

        /// <summary>
        /// モデルInfo
        /// </summary>
        private OnlineModelInfo[] ModelInfo = new OnlineModelInfo[3];

        //モデルタイプ
        public ModelInfoType ModelType
        {
            // The tab Tags are assigned in the constructors, so this property, and everything that
            // indexes ModelInfo or m_AllItemLists with it, works only after that assignment and
            // only while a tab is selected.
            get { return (ModelInfoType)((tabModelView.SelectedItem as TabItem).Tag); }
        }

        /// <summary>
        /// Raised after an item on the parts tab has been downloaded and its download registered on
        /// the server, while the window stays open.
        /// </summary>
        public event EventHandler<System.EventArgs> OnlinePartsAdded;
        protected virtual void OnOnlinePartsAdded(System.EventArgs e)
        {
            if (OnlinePartsAdded != null)
                OnlinePartsAdded(this, e);
        }

        /// <summary>
        /// Raised from the Closing handler, only when the window is in parts mode.
        /// </summary>
        public event EventHandler<System.EventArgs> OnlinePartsWindowClosed;
        protected virtual void OnOnlinePartsWindowClosed(System.EventArgs e)
        {
            if (OnlinePartsWindowClosed != null)
                OnlinePartsWindowClosed(this, e);
        }

        //項目リスト（[0]:サンプルモデル、[1]:ユーザー投稿、[2]:パーツモデル）
        private List<OpenListItem>[] m_AllItemLists = new List<OpenListItem>[3];

        //選択項目
        private OpenListItem m_SelectItem;

        /// <summary>
        /// 選択項目
        /// </summary>
        public OpenListItem SelectItem
        {
            get { return (this.m_SelectItem); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OpenListWindow()
        {
            // Uses the sample/user setup only; unlike the typed constructor, it leaves the title,
            // tab visibility and button captions unchanged and does not touch the TLS setting.
            InitializeComponent();
            m_OpenFilePath = "";

            // InitialSetting reaches the views through the index overload of getModelView, so it
            // does not depend on the Tags assigned below.
            InitialSetting(ModelInfoType.SAMPLE_MODEL);

            //タグ設定
            tabItemSampleModel.Tag = ModelInfoType.SAMPLE_MODEL;
            tabItemUserModel.Tag = ModelInfoType.USER_POST;
            tabItemPartsModel.Tag = ModelInfoType.PARTS_MODEL;

            //Open項目リストを用意
            for (int nItem = 0; nItem < m_AllItemLists.Length; nItem++)
            {
                // Each tab starts with an empty list, and an empty list is what makes GetModelView
                // fetch that tab from the server.
                m_AllItemLists[nItem] = new List<OpenListItem>();
            }

            // The timer is created disabled; tab changes enable it.
            SetTimer();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type"></param>
        public OpenListWindow(ModelInfoType type)
        {
            InitializeComponent();
            m_OpenFilePath = "";

            // Only the ModelInfo entries for the chosen group (sample and user, or parts) are
            // created and the others stay null, so only that group's tabs may be shown. The next
            // statement ORs TLS 1.1 and 1.2 into the process-wide ServicePointManager setting and
            // keeps any protocols already enabled.
            InitialSetting(type);

            // https通信を明示的に利用する
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            //タグ設定
            tabItemSampleModel.Tag = ModelInfoType.SAMPLE_MODEL;
            tabItemUserModel.Tag = ModelInfoType.USER_POST;
            tabItemPartsModel.Tag = ModelInfoType.PARTS_MODEL;

            //Open項目リストを用意
            for (int nItem = 0; nItem < m_AllItemLists.Length; nItem++)
            {
                m_AllItemLists[nItem] = new List<OpenListItem>();
            }

            //オンラインモデル・オンラインパーツのラベル文字の変更
            switch (type)
            {
                // Sample and user modes share one layout: both model tabs are visible, the parts
                // tab is hidden, the site button is shown, and the buttons read Open/Cancel.
                case ModelInfoType.SAMPLE_MODEL:
                case ModelInfoType.USER_POST:
                    {
                        this.Title = Properties.Resources.OpenListWindow_OnlineMode;
                        tabItemSampleModel.Visibility = Visibility.Visible;
                        tabItemUserModel.Visibility = Visibility.Visible;
                        tabItemPartsModel.Visibility = Visibility.Collapsed;
                        tabItemSampleModel.IsSelected = true;
                        btnSiteJump.Visibility = Visibility.Visible;
                        btnWindowClose.Content = Properties.Resources.OpenListWindow_Cancel;
                        btnFileOpen.Content = Properties.Resources.OpenListWindow_Open;
                    }
                    break;

                // Parts mode shows only the parts tab, hides the site button and turns the buttons
                // into Add/Close, because adding a part leaves the window open.
                case ModelInfoType.PARTS_MODEL:
                    {
                        this.Title = Properties.Resources.OpenListWindow_OnlineParts;
                        tabItemSampleModel.Visibility = Visibility.Collapsed;
                        tabItemUserModel.Visibility = Visibility.Collapsed;
                        tabItemPartsModel.Visibility = Visibility.Visible;
                        tabItemPartsModel.IsSelected = true;
                        btnSiteJump.Visibility = Visibility.Collapsed;
                        btnWindowClose.Content = Properties.Resources.OpenListWindow_Close;
                        btnFileOpen.Content = Properties.Resources.OpenListWindow_AddModel;
                    }
                    break;
            }

            //タイマイベント追加
            SetTimer();
        }

        /// <summary>
        /// オンラインモデルが読み込みチェック有効にしている時は、選択したタブと中のフィルタリング・ページ情報を取得できるか確認する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetInfoTimer_Tick(System.Object sender, System.EventArgs e)
        {
            // Disabling the timer first makes it one-shot, so each tab change triggers a single
            // load about one second later.
            m_GetInfoTimer.Enabled = false;
            //情報が取得できなかったら、情報更新ボタンを表示します。
            this.GetModelView();
        }

        //OpenListItemの初期値
        private OpenListItem SetOpenListItem(string[] modelInformation)
        {
            //戻り値
            OpenListItem return_item = new OpenListItem
            {
                FileID = modelInformation[0],
                FileName = modelInformation[1],
                FileVerID = modelInformation[2],
                FilePath = uploads_folder + modelInformation[3].Substring(modelInformation[3].IndexOf("dlm_uploads")),
                ImagePath = uploads_folder + modelInformation[4],
                Tag = modelInformation[5],
            };

            //マウスイベント追加
            return_item.MouseDown += new MouseButtonEventHandler(Item_MouseDown);
            // Expects at least six fields, with field 3 containing dlm_uploads; GetOpenList checks
            // both before calling. The file path is uploads_folder plus field 3 from that marker
            // onward, so a field ending in x/dlm_uploads/5/a.cadiy gives uploads_folder +
            // dlm_uploads/5/a.cadiy. Field 5 becomes the Tag used by the filter.
            return_item.MouseDoubleClick += new MouseButtonEventHandler(Item_MouseDoubleClick);
            // Items start hidden; PageListVeiw makes an item visible, loading its icon, only when
            // the item's page is shown.
            return_item.Visibility = Visibility.Collapsed;

            return return_item;
        }



        /// <summary>
        /// OnlineModelView Controlを取得する
        /// </summary>
        /// <returns></returns>
        private OnlineModelView getModelView()
        {
            // Maps the selected tab's ModelType to its view; any value outside the three cases
            // leaves the result null.
            OnlineModelView model_View = null;

            switch (this.ModelType)
            {
                case ModelInfoType.SAMPLE_MODEL:
                    {
                        model_View = ModelViewSampleModel;
                    }
                    break;

                case ModelInfoType.USER_POST:
                    {
                        model_View = ModelViewUserPost;
                    }
                    break;

                case ModelInfoType.PARTS_MODEL:
                    {
                        model_View = ModelViewPartsModel;
                    }
                    break;
            }
            return model_View;
        }

        /// <summary>
        /// OnlineModelView Controlを取得する
        /// </summary>
        /// <returns></returns>
        private OnlineModelView getModelView(int index)
        {
            // This index form is used before the tab Tags exist. Index 0 and 1 map to the sample
            // and user views, and every other index maps to the parts view.
            OnlineModelView model_View = null;

            switch (index)
            {
                case 0:
                    {
                        model_View = ModelViewSampleModel;
                    }
                    break;

                case 1:
                    {
                        model_View = ModelViewUserPost;
                    }
                    break;

                default:
                    {
                        model_View = ModelViewPartsModel;
                    }
                    break;
            }
            return model_View;
        }

        //指定ページのリストを表示
        private void PageListVeiw(int Page_no)
        {
            //表示ページとホワイルページの範囲チェック
            if (Page_no < 1 || Page_no > this.ModelInfo[(int)this.ModelType].PageMax) return;

            // EndNo is the 1-based number of the last item on the page, clipped to ItemNum. With
            // ViewNum 20, Page_no 3 and ItemNum 45 it is 60, cut to 45, and the label later reads
            // 41 ～ 45 / 45.
            int EndNo = this.ModelInfo[(int)this.ModelType].ViewNum * Page_no;

            if (EndNo > this.ModelInfo[(int)this.ModelType].ItemNum) EndNo = this.ModelInfo[(int)this.ModelType].ItemNum;

            //ネットワークが動いているか確認
            string checkResult = _2xUtility.IsNetworkAvailable();
            // An empty result from the network check means the network is usable. A non-empty one
            // is an error message that is shown below, and the page is not redrawn.
            if (string.IsNullOrEmpty(checkResult))
            {
                //再描画不可
                this.IsEnabled = false;
                // The window is disabled with a wait cursor while icons load and is re-enabled
                // after the loop, including when the loop stops on an icon error.
                Mouse.OverrideCursor = Cursors.Wait;

                OnlineModelView model_view = this.getModelView();

                // First/Previous are disabled on page 1 and Next/Last on the last page; with a
                // single page all four are disabled.
                model_view.btnViewFirst.IsEnabled = Page_no == 1 ? false : true;
                model_view.btnViewPrevious.IsEnabled = Page_no == 1 ? false : true;
                model_view.btnViewNext.IsEnabled = (Page_no == this.ModelInfo[(int)this.ModelType].PageMax) ? false : true;
                model_view.btnViewLast.IsEnabled = (Page_no == this.ModelInfo[(int)this.ModelType].PageMax) ? false : true;

                // Clearing the selection dims every item and disables Open, so no selection
                // remains on an item that may become hidden.
                this.ItemSelect(null);

                OpenListItem add_item;
                // Walks every filtered item. Items whose index lies in [ViewNum*(Page_no-1),
                // ViewNum*Page_no) are shown and the rest are hidden, so page 2 with ViewNum 20
                // shows indexes 20 to 39.
                for (int i = 0; i < this.ModelInfo[(int)this.ModelType].ItemNum; i++)
                {
                    add_item = this.ModelInfo[(int)this.ModelType].Item(i);

                    if (i >= this.ModelInfo[(int)this.ModelType].ViewNum * (Page_no - 1) && i < this.ModelInfo[(int)this.ModelType].ViewNum * Page_no)
                    {
                        if (add_item.Visibility == Visibility.Collapsed)
                        {
                            // Runs whenever a hidden item is shown. A non-empty result is an error
                            // message that stops the loop and is reported below.
                            checkResult = add_item.UpdateModelImageIcon();

                            // 例外処理
                            if (!String.IsNullOrEmpty(checkResult))
                            {
                                break;
                            }

                            add_item.Visibility = Visibility.Visible;
                        }

                        // An item whose ModelDisplayPosition is -1 is added to the panel and given
                        // the index Children.Add returns, so later calls only toggle its
                        // visibility.
                        if (add_item.ModelDisplayPosition == -1)
                        {
                            add_item.ModelDisplayPosition = model_view.FileListPanel.Children.Add(add_item);
                        }

                    }
                    else
                    {
                        // Items outside the page are only hidden, not removed, so their stored
                        // panel position stays valid.
                        if (add_item.Visibility == Visibility.Visible)
                            add_item.Visibility = Visibility.Collapsed;
                    }
                }

                //スクロールを自動的に先頭に移動
                model_view.scrollView.UpdateLayout();
                // Scrolls to the top after layout so that a new page starts at its first row.
                model_view.scrollView.ScrollToVerticalOffset(0);

                //再描画可
                this.IsEnabled = true;
                Mouse.OverrideCursor = null;
            }

            //エラー戻り値が返ってきたら
            if (!string.IsNullOrEmpty(checkResult))
            {
                // Covers both a failed network check and a failed icon load. setErrorInfo then
                // clears the tab and shows the refresh button, and the stored page position is
                // left unchanged.
                CustomMessageBox.Show(this, checkResult,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK,
                    MessageBoxImage.Error);
                setErrorInfo("");
                return;
            }



            // Position is stored only after a successful draw, and the Previous and Next handlers
            // step from it.
            this.ModelInfo[(int)this.ModelType].Position = Page_no;

            OnlineModelView mView = this.getModelView();
            mView.lblViewPageNo.Content = this.ModelInfo[(int)this.ModelType].Position.ToString() + " / "
                + this.ModelInfo[(int)this.ModelType].PageMax.ToString();

            // With no items, the count label shows 0 and the info label carries the empty-list
            // message instead of a range.
            if (this.ModelInfo[(int)this.ModelType].ItemNum > 0)
            {
                mView.lblWindowInfo.Content = "";

                mView.lblViewInfo.Content = (this.ModelInfo[(int)this.ModelType].ViewNum * (Page_no - 1) + 1).ToString() + " ～ " + EndNo.ToString() + " / " +
                    this.ModelInfo[(int)this.ModelType].ItemNum.ToString() + Properties.Resources.OlstWndlblViewInfoPageListVeiw;
            }
            else
            {
                //「nlblWindowInfo」を「モデルデータが一つもありません」に変更する
                mView.lblWindowInfo.Content = Properties.Resources.OpenListWindow_lblWindowInfo;
                mView.lblViewInfo.Content = "0" + Properties.Resources.OlstWndlblViewInfoPageListVeiw;
            }
        }

        /// <summary>
        /// execute php on server
        /// </summary>
        /// <param name="php_url"></param>
        /// <returns></returns>
        private string execute_php_mysql(string php_url)
        {
            // Returns the response body, or an empty string when the network check fails or the
            // request throws; callers treat an empty string as failure.
            string strReturn = "";

            //ネットワークが無効ならば、終了
            if (!_2xUtility.IsNetworkAvailable(this))
            {
                return strReturn;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (WebClient oClient = new WebClient())
                {
                    //文字化けしないようにエンコードを指定
                    oClient.Encoding = Encoding.UTF8;

                    //リモート上のファイルを取得
                    strReturn = oClient.DownloadString(php_url);
                }
            }
            //タイムアウトはWebExceptionを送出
            catch (Exception Ex)
            {
                // Any exception, including a WebException on timeout, is shown to the user, and
                // the method then returns an empty string.
                Mouse.OverrideCursor = null;

                //文字列を生成
                string strMsg = Properties.Resources.OlstWndlblWindowInfoGetOpenList;
                // The message is the resource text, a blank line, and then the exception text.
                strMsg += "\r\n" + "\r\n";
                strMsg += Ex.Message;

                CustomMessageBox.Show(this, strMsg,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK,
                    MessageBoxImage.Error);

                strReturn = "";
            }
            // Resets the cursor for the success path; the catch block resets it earlier so the
            // message box is not shown with a wait cursor.
            Mouse.OverrideCursor = null;
            return strReturn;
        }

        /// <summary>
        /// オンラインモデル情報を取得
        /// </summary>
        /// <returns></returns>
        private bool GetOpenList(string catecory)
        {
            // Always rebuilds this tab's list from scratch. The panel and the cached list are
            // cleared before the request, so a failed request leaves the tab empty.
            OnlineModelView model_view = this.getModelView();

            this.IsEnabled = false;
            Mouse.OverrideCursor = Cursors.Wait;

            model_view.lblWindowInfo.Content = Properties.Resources.openlistlblWindowInfoInProcess;

            model_view.progressBar.Visibility = Visibility.Visible;

            _2xUtility.DoEvents();

            //OpenList View Clear
            model_view.FileListPanel.Children.Clear();
            //Item ListClear
            int selectModel = (int)this.ModelType;
            m_AllItemLists[selectModel] = new List<OpenListItem>();

            // Builds the getlist request by filling the URL template; value1 is the category name
            // from the tab's parameter string, and value2 is empty.
            string strReturn = this.execute_php_mysql(phpPath1.Replace("{action}", "getlist").Replace("{value1}", catecory).Replace("{value2}", ""));

            // A valid reply starts with connect_ok. Anything else, including the empty string from
            // a failed request, leaves the list empty.
            if (strReturn != "" && strReturn.Length >= 10 && strReturn.Substring(0, 10) == "connect_ok")
            {

                //'送られてきたファイルのリストのパース
                strReturn = strReturn.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("\\", "").Replace("\r", "").Replace("\n", "");

                //'まず、行に分解
                string[] lines = strReturn.Split(';');
                //'1行目はconnect_okなので無視
                for (int i = 1; i < lines.Count(); i++)
                {
                    //項目(値)の数を数える
                    string[] items = lines[i].Split(',');

                    // A line is kept only with at least six fields, a non-empty ID, name and
                    // version, and a path containing dlm_uploads. After brackets, quotes,
                    // backslashes and line breaks are stripped, a reply like
                    // connect_ok;7,Chair,2,x/dlm_uploads/7/chair.cadiy,img/c.png,desk/wood yields
                    // one item tagged desk/wood. A field that itself held a comma or semicolon
                    // would be split apart.
                    if (items.Count() >= 6
                        && items[0] != "" && items[1] != "" && items[2] != "" && items[3].IndexOf("dlm_uploads") >= 0)
                    {
                        // Only .cadiy and .zip files are listed; the comparison is case-sensitive,
                        // so an upper-case extension is skipped.
                        if (System.IO.Path.GetExtension(items[3]) != ".cadiy" && System.IO.Path.GetExtension(items[3]) != ".zip")
                        {
                            continue;
                        }
                        //Item Set
                        OpenListItem add_item = this.SetOpenListItem(items);

                        this.m_AllItemLists[selectModel].Add(add_item);

                        _2xUtility.DoEvents();
                    }
                }
            }

            this.IsEnabled = true;
            Mouse.OverrideCursor = null;

            //Progress Bar OFF
            model_view.progressBar.Visibility = Visibility.Collapsed;

            model_view.lblWindowInfo.Content = "";

            //タブを選択したら毎回webから情報を取得して、情報を更新させるため、もし情報が取れなかったらエラー情報を表示して、処理を終了させます。
            if (m_AllItemLists[selectModel].Count == 0)
            {
                // An empty result, whether from a failed request or from every line being
                // rejected, puts the tab into the error state and returns false, so GetModelView
                // skips the filter setup.
                setErrorInfo("");
                return false;
            }

            return true;
        }


        //OpenListItemサムネイルのマウスダウン
        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            // A single click only selects; opening is done by the Open button or by a
            // double-click.
            this.ItemSelect((OpenListItem)sender);
        }

        //OpenListItemのオープン
        private void ItemSelect(OpenListItem select_item)
        {
            // Every child of the panel is cast to OpenListItem, so the panel must hold only such
            // items.
            OnlineModelView oView = this.getModelView();

            //選択中のコントロールは半透明
            this.m_SelectItem = select_item;

            foreach (OpenListItem child_obj in oView.FileListPanel.Children)
            {
                if (child_obj != this.m_SelectItem)
                {
                    // Unselected items get a fainter title background (0.4) than the selected one
                    // (0.80); passing null dims them all.
                    child_obj.gridTitleBack.Opacity = 0.4;
                }
                else
                {
                    child_obj.gridTitleBack.Opacity = 0.80;
                }
            }

            // Open is enabled only while an item is selected, which keeps the button from calling
            // Item_Open without a selection.
            this.btnFileOpen.IsEnabled = this.m_SelectItem == null ? false : true;
        }

        //Open項目をマウスダブルクリック
        private void Item_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // ネットワークが動いているか確認
            if (!_2xUtility.IsNetworkAvailable(this))
            {
                return;
            }

            //システムの都合上、本体開くか重複するためMenuStripに追加する部分かを分けなければならない
            if (this.ModelType != ModelInfoType.PARTS_MODEL)
            {
                // The clicked item becomes the selection before opening; on the model tabs, a
                // successful open closes the dialog.
                this.m_SelectItem = ((OpenListItem)sender);
                this.Item_Open(true);
            }
            else
            {
                // Parts keep the window open, and listeners are notified only when both the
                // download and its registration succeed.
                this.m_SelectItem = ((OpenListItem)sender);
                if (this.Item_Open(false))
                    this.OnOnlinePartsAdded(new System.EventArgs());
            }
        }



        //「先頭」ボタンのクリック
        private void btnViewFirst_Click(object sender, System.EventArgs e)
        {
            this.PageListVeiw(1);
        }

        //「前ページ」ボタンのクリック
        private void btnViewPrevious_Click(object sender, System.EventArgs e)
        {
            // Steps from the stored Position; PageListVeiw ignores any page outside 1..PageMax, so
            // Previous on page 1 and Next on the last page do nothing.
            this.PageListVeiw(this.ModelInfo[(int)this.ModelType].Position - 1);
        }

        //「次」ボタンのクリック
        private void btnViewNext_Click(object sender, System.EventArgs e)
        {
            this.PageListVeiw(this.ModelInfo[(int)this.ModelType].Position + 1);
        }

        //「最終」ボタンのクリック
        private void btnViewLast_Click(object sender, System.EventArgs e)
        {
            this.PageListVeiw(this.ModelInfo[(int)this.ModelType].PageMax);
        }

        //「開く」ボタンをクリック
        private void btnFileOpen_Click(object sender, RoutedEventArgs e)
        {
            // ネットワークが動いているか確認
            if (!_2xUtility.IsNetworkAvailable(this))
            {
                return;
            }

            //システムの都合上、本体開くか重複するためMenuStripに追加する部分かを分けなければならない
            if (this.ModelType != ModelInfoType.PARTS_MODEL)
            {
                // Uses the current selection, which ItemSelect keeps non-null while this button is
                // enabled.
                this.Item_Open(true);
            }
            else
            {
                if (this.Item_Open(false))
                    this.OnOnlinePartsAdded(new System.EventArgs());
            }
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        /// <returns></returns>
        private bool Item_Open(bool Closed)
        {
            // An item with an empty FilePath is refused without any message.
            if (this.m_SelectItem.FilePath == "")
            {
                return false;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            // DownloadFile returns the local path or an empty string, and the empty string is the
            // failure signal checked below.
            this.m_OpenFilePath = this.m_SelectItem.DownloadFile();

            //オンラインパーツならイメージファイルをダウロードする
            if (this.ModelType == ModelInfoType.PARTS_MODEL)
            {
                // For parts, the image is also downloaded, but only after the model file download
                // succeeded.
                if (m_OpenFilePath != "")
                    m_SelectItem.DownloadImageFile();
            }

            Mouse.OverrideCursor = null;

            if (this.m_OpenFilePath == "")
            {
                string errMessage = Properties.Resources.OlstWndErrMsgItem_Open;

                CustomMessageBox.Show(this, errMessage,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return false;
            }



            //'ダウンロード回数登録
            if (this.execute_php_mysql(phpPath1.Replace("{action}", "download_countup").Replace("{value1}", this.m_SelectItem.FileID).Replace("{value2}", this.m_SelectItem.FileVerID)) == "")
            {
                // The download is counted on the server using the item's FileID and FileVerID. An
                // empty reply returns false, so the dialog stays open and no parts event is
                // raised, even though m_OpenFilePath already holds the downloaded path.
                return false;
            }

            //'ファイルパス
            //ローカルファイルパス設定しただけの処理
            if (Closed)
            {
                // Setting DialogResult closes a window shown with ShowDialog and hands true back
                // to the caller.
                this.DialogResult = true;
            }

            return true;
        }

        //「公式サイト」ボタン
        private void btnSiteJump_Click(object sender, RoutedEventArgs e)
        {
            // Each parameter string has the form category,site path,taxonomy; this handler uses
            // the site path and appends it to host_wp.
            string[] param_arr = { "" };
            switch (this.ModelType)
            {
                case ModelInfoType.SAMPLE_MODEL:
                    {
                        param_arr = SampleModelParam.Split(',');
                        if (param_arr == null || param_arr.Count() < 2)
                        {
                            return;
                        }
                    }
                    break;
                case ModelInfoType.USER_POST:
                    {
                        param_arr = UserPostParam.Split(',');
                        if (param_arr == null || param_arr.Count() < 2)
                        {
                            return;
                        }
                    }
                    break;

                case ModelInfoType.PARTS_MODEL:
                    {
                        param_arr = PartsModelParam.Split(',');
                        if (param_arr == null || param_arr.Count() < 2)
                        {
                            return;
                        }
                    }
                    break;
            }

            // The URL is handed to Process.Start, which opens it with the shell's default handler,
            // and the dialog then closes with false so that no file is treated as opened.
            string url = host_wp + param_arr[1];

            // 文字列をProcess.Startメソッドの引数に指定して実行
            System.Diagnostics.Process.Start(url);

            //DialogResultがtrueのときはファイルを開いている
            this.DialogResult = false;
        }

        //「閉じる」ボタンをクリック
        private void btnWindowClose_Click(object sender, RoutedEventArgs e)
        {
            // ダイアログボックスの結果を false で閉じる
            this.DialogResult = false;
        }

        /// <summary>
        /// ウィンドウを閉じた後の処理
        /// </summary>
        private void OpenListWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In parts mode only the parts entry of ModelInfo exists, and in the other mode only
            // the sample and user entries exist, which is why the two branches clear different
            // slots.
            int nModeClear = (int)this.ModelType;

            if (this.ModelType == ModelInfoType.PARTS_MODEL)
            {
                if (this.ModelInfo.Count() >= nModeClear)
                {
                    this.ModelInfo[nModeClear].ClearItem(true);
                }
                // Listeners learn that the parts window is going away after its items have been
                // cleared.
                OnOnlinePartsWindowClosed(new System.EventArgs());
            }
            else
            {
                nModeClear = (int)ModelInfoType.SAMPLE_MODEL;
                if (this.ModelInfo.Count() >= nModeClear)
                {
                    this.ModelInfo[nModeClear].ClearItem(true);
                }
                nModeClear = (int)ModelInfoType.USER_POST;
                if (this.ModelInfo.Count() >= nModeClear)
                {
                    this.ModelInfo[nModeClear].ClearItem(true);
                }
            }
        }



        /// <summary>
        /// 表示件数選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmPageNum_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            //コンボボックスから表示件数を設定
            int nPageNum = int.Parse((string)((ComboBoxItem)(sender as ComboBox).SelectedItem).Tag);
            // Each ComboBoxItem Tag must be an integer string, because int.Parse throws on
            // anything else. The new page size applies only to the current tab, and the list
            // restarts at page 1.
            this.ModelInfo[(int)this.ModelType].ViewNum = nPageNum;

            this.PageListVeiw(1);

            // Marks the routed event as handled so the combo's selection change stops travelling
            // up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// タブを切り替えた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabModelView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored until the first activation has loaded the initial tab, so selecting a tab in
            // the constructor does not start a load.
            if (!m_IsShownWindow)
                return;

            // SelectionChanged also bubbles up from combo boxes inside the tabs; only a change
            // raised by the TabControl itself starts the delayed load.
            if (e.OriginalSource is TabControl)
            {
                //指定した時間待たせて、情報が更新できなかったら、情報更新ボタン表示
                m_GetInfoTimer.Enabled = true;
            }
        }

        /// <summary>
        /// タブを変更した時にやる処理を一つにまとめたやつ。
        /// </summary>
        private void GetModelView()
        {
            // ネットワークが利用できるかを確認します。
            if (!_2xUtility.IsNetworkAvailable(this))
            {
                // Without a network, the tab goes straight into the error state with the refresh
                // button.
                this.setErrorInfo("");
                return;
            }

            //オンラインモデル範囲取得
            this.ItemSelect(null);

            // モデルが選択された場合の処理
            ModelInfoType selectModel = this.ModelType;

            //モデルタイプから：オンラインモデル...カテゴリー・オンラインパーツ...パーツ・のカテゴリー文字列の解析
            string[] param_arr = SampleModelParam.Split(',');
            // The sample parameters are the default; USER_POST and PARTS_MODEL replace them.
            switch (selectModel)
            {
                case ModelInfoType.USER_POST:
                    {
                        param_arr = UserPostParam.Split(',');
                    }
                    break;

                case ModelInfoType.PARTS_MODEL:
                    {
                        param_arr = PartsModelParam.Split(',');
                    }
                    break;
            }
            // Only two fields are checked here, but SetFilteringList receives the third, so each
            // parameter string must keep all three.
            if (param_arr == null || param_arr.Count() < 2)
            {
                return;
            }

            //範囲データが掴んできたらブレイク
            if (this.m_AllItemLists[(int)selectModel].Count == 0 && this.GetOpenList(param_arr[0]))
            {
                // A tab whose cached list is not empty is not fetched again, so switching back to
                // it leaves its current page and filter as they were. btnRefresh clears the cache
                // to force a new fetch.
                this.SetFilteringList(param_arr[2]);
            }
        }

        //オンラインモデルの一時保管フォルダーを取得
        public static String GetModelsDownloadFolder()
        {
            // Static, so the download folder can be found without a window; it is a fixed
            // OnlineModels subfolder of _2xUtility.TempPath.
            return Path.Combine(_2xUtility.TempPath, "OnlineModels");
        }

        /// <summary>
        /// Puts the current tab into an error state: its items and paging data are cleared, the
        /// list is hidden behind lblError, the tab control and the Open and site buttons are
        /// disabled, and the refresh button is shown.
        /// </summary>
        private void setErrorInfo(string strMsg = "")
        {
            OnlineModelView model_view;
            model_view = this.getModelView();

            model_view.FileListPanel.Children.Clear();
            this.ModelInfo[(int)this.ModelType].ClearItem(true);
            model_view.lblWindowInfo.Content = "";
            model_view.progressBar.Visibility = Visibility.Collapsed;
            model_view.lblViewPageNo.Content = "1 / 1";
            model_view.lblViewInfo.Content = "0" + Properties.Resources.OlstWndlblViewInfoPageListVeiw;
            model_view.lblError.Visibility = Visibility.Visible;
            model_view.FileListPanel.Visibility = Visibility.Collapsed;

            this.tabModelView.IsEnabled = false;
            this.btnFileOpen.IsEnabled = false;
            this.btnSiteJump.IsEnabled = false;

            this.btnRefresh.Visibility = Visibility.Visible;
        }

        //更新ボタンを押した時に
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Undoes the error state of setErrorInfo and clears this tab's cached list, so the
            // GetModelView call below always fetches again. Open stays disabled until an item is
            // selected.
            OnlineModelView oModelView = this.getModelView();

            int nTabIndex = (int)this.ModelType;

            oModelView.lblError.Visibility = Visibility.Collapsed;
            oModelView.FileListPanel.Visibility = Visibility.Visible;
            this.tabModelView.IsEnabled = true;
            this.btnWindowClose.IsEnabled = true;
            this.btnSiteJump.IsEnabled = true;
            this.btnRefresh.Visibility = Visibility.Collapsed;
            m_AllItemLists[nTabIndex].Clear();

            this.GetModelView();
        }

        /// <summary>
        ///  モデル設定代入関数
        /// </summary>
        /// <param name="modelinfotype"></param>
        private void InitialSetting(ModelInfoType modelinfotype)
        {
            // Creates the paging state and hooks the view events for the tab group this window
            // uses; the other group's entries are left unset.
            switch (modelinfotype)
            {
                case ModelInfoType.SAMPLE_MODEL:
                case ModelInfoType.USER_POST:
                    {
                        ModelInfo[(int)ModelInfoType.SAMPLE_MODEL] = new OnlineModelInfo();
                        ModelInfo[(int)ModelInfoType.USER_POST] = new OnlineModelInfo();

                        InitializeOnlineModelView(ModelInfoType.SAMPLE_MODEL);
                        InitializeOnlineModelView(ModelInfoType.USER_POST);
                    }
                    break;

                case ModelInfoType.PARTS_MODEL:
                    {
                        ModelInfo[(int)ModelInfoType.PARTS_MODEL] = new OnlineModelInfo();
                        InitializeOnlineModelView(ModelInfoType.PARTS_MODEL);
                    }
                    break;

            }
        }

        /// <summary>
        /// OnlineModelView Contorolへのイベント追加
        /// ・ビューのページ数変化時
        /// ・次ページへ
        /// ・前ページへ
        /// ・最初ページへ
        /// ・最後ページへ
        /// ・フィルタリング変化時
        /// </summary>
        /// <param name="modelinfotype"></param>
        private void InitializeOnlineModelView(ModelInfoType modelinfotype)
        {
            // Subscribes this window's handlers to a view's paging and filter events; it is called
            // once per view, because a second call would add every handler twice.
            OnlineModelView modelView = this.getModelView((int)modelinfotype);

            //ビューのページ数変化時
            modelView.ComboPageSelectionChanged += this.cmPageNum_SelectionChanged;

            //次ページへ
            modelView.ViewNextClick += new EventHandler<System.EventArgs>(this.btnViewNext_Click);

            //前ページへ
            modelView.ViewPreviousClick += new EventHandler<System.EventArgs>(this.btnViewPrevious_Click);

            //最初ページへ
            modelView.ViewFirstClick += new EventHandler<System.EventArgs>(this.btnViewFirst_Click);

            //最後ページへ
            modelView.ViewLastClick += new EventHandler<System.EventArgs>(this.btnViewLast_Click);

            //フィルタリング変化時
            modelView.ComboBoxFilteringSelectionChanged += this.comboBoxFiltering_SelectionChanged;
        }

        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that created it, here the UI thread, so
        /// Tick may touch the controls.
        /// </summary>
        System.Windows.Forms.Timer m_GetInfoTimer;

        private void SetTimer()
        {
            m_GetInfoTimer = new System.Windows.Forms.Timer();
            m_GetInfoTimer.Enabled = false;
            // One second passes between a tab change and the load for that tab.
            m_GetInfoTimer.Interval = 1000;
            m_GetInfoTimer.Tick += new EventHandler(GetInfoTimer_Tick);
        }
        
        /// <summary>
        /// Set on the first activation; until then, tab changes load nothing.
        /// </summary>
        bool m_IsShownWindow;

        /// <summary>
        /// モデライン画面が表示された時の初期処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the window regains focus; only the first call loads the
            // initially selected tab.
            if (m_IsShownWindow)
                return;

            m_IsShownWindow = true;
            this.GetModelView();
        }

        /// <summary>
        /// オンラインモデルのフィルタリング項目セット関数
        /// </summary>
        /// <param name="taxonomy"></param>
        private void SetFilteringList(string taxonomy)
        {
            OnlineModelView modelView = this.getModelView();
            //コンボボックスの初期化
            modelView.comboBoxFiltering.Items.Clear();
            // The first entry has an empty Tag, which the filter handler treats as showing every
            // item, and it is selected once the list is filled.
            modelView.comboBoxFiltering.Items.Add(new ComboBoxItem() { Content = Properties.Resources.OpenListWindow_FilterAllItes, Tag = "" });

            // Asks the second endpoint for the values of the given taxonomy, which is the third
            // field of the tab's parameter string.
            string strReturn = this.execute_php_mysql(phpPath2.Replace("{value}", taxonomy));

            if (strReturn != "" && strReturn.Length >= 10 && strReturn.Substring(0, 10) == "connect_ok")
            {
                //データ配列作成
                strReturn = strReturn.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("\\", "").Replace("\r", "").Replace("\n", "");
                string[] filter_lines = strReturn.Split(';');
                // The first entry of the split is the connect_ok marker. Each later entry must
                // hold at least two comma-separated fields: the label, and the value matched
                // against item tag segments. For example, Desks,desk adds an entry shown as Desks
                // that keeps items tagged desk.
                for (int i = 1; i < filter_lines.Count(); i++)
                {
                    string[] filter_items = filter_lines[i].Split(',');
                    modelView.comboBoxFiltering.Items.Add(new ComboBoxItem() { Content = filter_items[0], Tag = filter_items[1] });
                }
            }

            //「すべての項目」を選択状態にする
            modelView.comboBoxFiltering.SelectedIndex = 0;
        }

        /// <summary>
        /// オンラインモデルのフィルタリングが選択された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxFiltering_SelectionChanged(object sender, EventArgs e)
        {
            // The sender is the OnlineModelView that raised ComboBoxFilteringSelectionChanged.
            // Other senders are ignored, as is an empty selection, such as while SetFilteringList
            // clears the combo.
            OnlineModelView selectedView = sender as OnlineModelView;
            if (selectedView == null)
                return;

            if (selectedView.comboBoxFiltering.SelectedIndex < 0)
                return;

            //フィルタリング項目
            ModelInfoType selectmodel = this.ModelType;
            // A missing item or Tag leaves the filter empty, which adds every item.
            string filtering_word = "";

            ComboBoxItem select_item = selectedView.comboBoxFiltering.SelectedItem as ComboBoxItem;
            if (select_item != null && select_item.Tag != null)
            {
                filtering_word = select_item.Tag.ToString();
            }

            //フィルタリング
            this.ModelInfo[(int)selectmodel].ClearItem(false);
            // The tab's ModelInfo is refilled from the cached full list in its original order, so
            // the filter can change without another server request.
            foreach (OpenListItem item in this.m_AllItemLists[(int)selectmodel])
            {
                // With an empty filter value every item is added. Otherwise an item's Tag is a
                // '/'-separated list, and it is added for each segment that exactly equals the
                // selected filter value.
                if (filtering_word == "")
                {
                    this.ModelInfo[(int)selectmodel].AddItem(item);
                    _2xUtility.DoEvents();
                    continue;
                }
                string[] taxonomy = item.Tag.ToString().Split('/');

                foreach (string tag in taxonomy)
                {
                    if (tag == filtering_word)
                    {
                        this.ModelInfo[(int)selectmodel].AddItem(item);
                        _2xUtility.DoEvents();
                    }
                }
            }
            // Always returns to page 1 after filtering, which also refreshes the page and count
            // labels.
            this.PageListVeiw(1);
        }


    }
}
