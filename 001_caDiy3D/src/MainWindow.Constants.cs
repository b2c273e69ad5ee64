/*
 * Holds the main window's fixed values and mode enums, two tables of texture display names and
 * files, and a Grid subclass that edits a title in place. EditableTitleGrid stacks a TextBlock and
 * a TextBox in one cell and uses EditMode to choose which one shows. Pressing Enter or losing
 * focus while editing copies the typed text into EditTitle and raises EditClosing. Neither handler
 * changes Title or leaves edit mode. The subscriber must commit EditTitle into Title and set
 * EditMode to false, or the edit stays open.
 */
using MaterialDesignThemes.Wpf;
using OpenTK;
using System;
using System.IO.Compression;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        // 現バージョン
        public static readonly float CSV_FILE_VERSION = 1f;

        /// <summary>
        /// 出力シート用テクスチャファイル群
        /// </summary>
        private static readonly string[] m_ArrayPaintTextureFiles = new string[] {
        "Texture\\texRough.bmp"
        };

        /// <summary>
        /// 色コード付きで追加できるレイヤの色一覧
        /// </summary>
        private static readonly Brush[] LAYER_COLOR_LIST = new Brush[]
        {
            new SolidColorBrush(Color.FromRgb(79, 128, 255)),
            new SolidColorBrush(Color.FromRgb(255, 79, 79)),
            new SolidColorBrush(Color.FromRgb(79, 255, 79)),
            new SolidColorBrush(Color.FromRgb(79, 79, 255)),
            new SolidColorBrush(Color.FromRgb(255, 255, 79)),
            new SolidColorBrush(Color.FromRgb(255, 79, 255)),
            new SolidColorBrush(Color.FromRgb(79, 255, 255)),
            new SolidColorBrush(Color.FromRgb(128, 128, 128)),
            new SolidColorBrush(Color.FromRgb(000, 000, 000)),
            new SolidColorBrush(Color.FromRgb(255, 102, 000)),
            new SolidColorBrush(Color.FromRgb(000, 085, 000)),
            new SolidColorBrush(Color.FromRgb(000, 153, 153)),
            new SolidColorBrush(Color.FromRgb(204, 153, 102)),
            new SolidColorBrush(Color.FromRgb(153, 051, 000)),
            new SolidColorBrush(Color.FromRgb(153, 051, 255)),
            new SolidColorBrush(Color.FromRgb(255, 153, 000)),
            new SolidColorBrush(Color.FromRgb(000, 000, 136)),
            new SolidColorBrush(Color.FromRgb(255, 153, 204)),
            new SolidColorBrush(Color.FromRgb(153, 153, 255)),
            new SolidColorBrush(Color.FromRgb(153, 000, 000)),
            new SolidColorBrush(Color.FromRgb(102, 102, 000)),
            new SolidColorBrush(Color.FromRgb(255, 153, 153)),
            new SolidColorBrush(Color.FromRgb(153, 000, 051)),
            new SolidColorBrush(Color.FromRgb(153, 204, 000)),
            new SolidColorBrush(Color.FromRgb(153, 102, 000)),
            new SolidColorBrush(Color.FromRgb(102, 000, 102)),
            new SolidColorBrush(Color.FromRgb(187, 187, 187)) };

        /// <summary>
        /// Drawing operation modes, with underlying values 0, 1 and 2 in declaration order.
        /// </summary>
        private enum DrawingOperationMode
        {
            DrawMode,
            WalkthroughMode,
            RealPrintMode
        }
        /// <summary>
        /// メイングリッドの列定義
        /// </summary>
        private enum MainGridColumnIndex
        {
            /// <summary>
            /// サイドパネル（選択モード）
            /// </summary>
            SidePanelModeSelection,
            /// <summary>
            /// スプリッター（選択モード）
            /// </summary>
            SplitterModeSelection,
            /// <summary>
            /// サイドパネル（カットリスト）
            /// </summary>
            SidePanelCutList,
            /// <summary>
            /// スプリッター（カットリスト）
            /// </summary>
            SplitterCutList,
            /// <summary>
            /// サイドパネル（規格）
            /// </summary>
            SidePanelStandard,
            /// <summary>
            /// スプリッター（規格）
            /// </summary>
            SplitterStandard,
            /// <summary>
            /// サイドパネル（塗料）
            /// </summary>
            SidePanelPaints,
            /// <summary>
            /// スプリッター（塗料）
            /// </summary>
            SplitterPaints,
            /// <summary>
            /// ワークスペース
            /// </summary>
            WorkSpace,
            /// <summary>
            /// ドッキングパネルとの間のスプリッター
            /// </summary>
            SplitterDock,
            /// <summary>
            /// ドッキングパネル
            /// </summary>
            SidePanelDock
        }
        /// <summary>
        /// 選択モード
        /// </summary>
        private enum SP_ModeSelection
        {
            /// <summary>
            /// 選択
            /// </summary>
            e_Select,
            /// <summary>
            /// 複数選択
            /// </summary>
            e_MultiSelect,
            /// <summary>
            /// 拡大
            /// </summary>
            e_Zoom,
            /// <summary>
            /// パン
            /// </summary>
            e_Pan,
            /// <summary>
            /// カメラ回転
            /// </summary>
            e_CameraRotate,
            /// <summary>
            /// e_None takes the next value after e_CameraRotate, which is 5.
            /// </summary>
            e_None,
            /// <summary>
            /// e_Move is an alias with the same value (0) as e_Select, so the two compare equal and
            /// cannot both be case labels in one switch. ToString on value 0 may return either
            /// name.
            /// </summary>
            e_Move = e_Select
        };
        /// <summary>
        /// 描画モード
        /// </summary>
        private enum RenderMode
        {
            /// <summary>
            /// 画面向け
            /// </summary>
            RENDER_SCREEN,
            /// <summary>
            /// 画像を書き出す
            /// </summary>
            RENDER_IMAGE,
            /// <summary>
            /// 画面キャプチャ用
            /// </summary>
            RENDER_CAPTURE,
            /// <summary>
            /// SNS投稿用
            /// </summary>
            RENDER_SNS_POSTING
        };
        /// <summary>
        /// Paste時に扱うデータ形式
        /// </summary>
        private enum PasteDataFormat
        {
            /// <summary>
            /// テキストデータとして格納されている
            /// </summary>
            e_pdfText,
            /// <summary>
            /// Bitmapデータとして格納されている（JPEGなど）
            /// </summary>
            e_pdfBitmap,
            /// <summary>
            /// ファイルパス
            /// </summary>
            e_pdfFile,
            /// <summary>
            /// それ以外
            /// </summary>
            e_pdfOther,
            /// <summary>
            /// e_pdfModel comes after e_pdfOther, so it gets value 4 and e_pdfOther is not the last
            /// member.
            /// </summary>
            e_pdfModel
        };


        /// <summary>
        /// Message kinds with values 0 to 3 in declaration order. The names are used as they stand.
        /// </summary>
        private enum WebView2InstallMsg
        {
            e_NotifyBrogArticles,
            e_NotifyUpdate,
            e_Norvodex,
            e_Kicoribin,
        }

        /// <summary>
        /// 一時ファイルの名称
        /// </summary>
        private static readonly string SCENE_TMP_FILE_1 = "DBF945D6-2FDA-411C-AA25-897768BBEED0.tmp";
        /// <summary>
        /// Both temporary file names are fixed constants, so every running instance builds the same
        /// names. The two differ only in their last character before the extension.
        /// </summary>
        private static readonly string SCENE_TMP_FILE_2 = "DBF945D6-2FDA-411C-AA25-897768BBEED1.tmp";
        /// <summary>
        /// CADIYファイルバージョン
        /// </summary>
        private static readonly string CADIY_FILE_VERSION = "7.0";
        /// <summary>
        /// 自動保存用のサムネイル
        /// </summary>
        private static readonly string THUMBNAIL_TMP_FILE = "46F2D813-6B31-48E6-BB1C-D6B07D638FBB.bmp";
        /// <summary>
        /// 作品保存のダイアログ取消用
        /// </summary>
        private struct RECT
        {
            /// <summary>
            /// Fields are kept in left, top, right, bottom order. A C# struct is laid out
            /// sequentially by default, so this order matters if the struct is passed to native
            /// code.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// データ貼り付け（Paste）を許可するか
        /// タブレットの場合は、データ貼り付け不可。配置を行うようにする
        /// </summary>
        private static bool m_IsTabletMode = false;

    }

    /// <summary>
    /// The static arrays are built once, when the type is first used. The resource strings
    /// therefore reflect the UI culture in effect at that moment and do not follow later culture
    /// changes.
    /// </summary>
    internal static class texConst
    {
        public static readonly string[] texNames = new string[] {
            Properties.Resources.EditStdCboItemsNashi,
            Properties.Resources.EditStdcboItemKimoku,
            Properties.Resources.EditStdcboItemGLTmbr,
            Properties.Resources.EditStdcboItemVeneer,
            Properties.Resources.EditStdcboItemIronA,
            "OSB",

        };
        /// <summary>
        /// These are relative paths with backslash separators. They resolve against whatever base
        /// directory the code that opens them uses.
        /// </summary>
        public static readonly string[] texFiles = new string[]{
            @"Texture\texWoodG.bmp",
            @"Texture\texWoodS.bmp",
            @"Texture\texWoodR.bmp",
            @"Texture\texWoodB.bmp",
            @"Texture\texIronA.bmp"
        };
    }

    /// <summary>
    /// Unlike texConst, this holds its name table per instance, so the resource strings are read
    /// again each time an object is constructed.
    /// </summary>
    public class clsTexture
    {
        public clsTexture()
        {
        }

        /// <summary>
        /// The order differs from texConst.texNames: "OSB" comes before the iron entry here.
        /// Indexes into the two arrays match only up to the veneer entry.
        /// </summary>
        public readonly string[] texNames = new string[] {
            Properties.Resources.EditStdCboItemsNashi,
            Properties.Resources.EditStdcboItemKimoku,
            Properties.Resources.EditStdcboItemGLTmbr,
            Properties.Resources.EditStdcboItemVeneer,
            "OSB",
            Properties.Resources.EditStdcboItemIronA
            
        };
    }

    /// <summary>
    /// タイトルの文字をクリックすると、編集可能TextBoxに変更が可能となります.
    /// また別機能として、Grid.Children.Addメソッドなどを省略して、
    /// Gridで親Elementを登録することも出来ます.
    /// </summary>
    public class EditableTitleGrid : Grid
    {
        /// <summary>
        /// Raised on Enter and on focus loss while in edit mode. If a handler leaves EditMode true,
        /// a later focus loss raises it again. Setting EditMode to false hides the TextBox, and the
        /// LostFocus that follows returns early.
        /// </summary>
        public event EventHandler EditClosing;

        /// <summary>
        /// Raises EditClosing with this grid as the sender, and does nothing when no handler is
        /// attached. It is protected virtual, so a subclass can intercept it.
        /// </summary>
        protected virtual void OnEditClosing(EventArgs e)
        {
            if (EditClosing != null)
                EditClosing(this, e);
        }

        private TextBlock m_text_block;
        private TextBox m_text_box;
        private string m_title;
        /// <summary>
        /// Text captured from the TextBox when editing closes. It stays separate from m_title,
        /// which changes only through the Title setter.
        /// </summary>
        private string m_edit_title;
        /// <summary>
        /// Defaults to false, so a new grid shows the TextBlock and hides the TextBox.
        /// </summary>
        private bool m_edit_mode;

        /// <summary>
        /// ペインタイトルを取得
        /// </summary>
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
                // Both controls are updated, so switching modes later shows the same text.
                m_text_block.Text = m_title;
                m_text_box.Text = m_title;
            }
        }
        /// <summary>
        /// 編集タイトルを取得
        /// </summary>
        public string EditTitle
        {
            get { return m_edit_title; }
            set
            {
                // Only stores the value. Neither control is touched.
                m_edit_title = value;
            }
        }

        /// <summary>
        /// 編集可否フラグ
        /// </summary>
        public bool EditMode
        {
            get { return m_edit_mode; }
            set
            {
                // フラグの値を更新
                m_edit_mode = value;

                // フラグの値によって、TextBlock、TextBox、ContextMenuの表示非表示を切り替え
                if (EditMode)
                {
                    m_text_block.Visibility = Visibility.Hidden;
                    m_text_box.Visibility = Visibility.Visible;
                    // The setter runs even when the value is unchanged, so setting true again
                    // refocuses the box and reselects its text.
                    m_text_box.Focus();

                    // An empty box is skipped because there is nothing to select.
                    if (m_text_box.Text != "")
                        m_text_box.SelectAll();

                    // ContextMenu is the Grid's own property and may be null. The menu is hidden
                    // only while editing.
                    if (ContextMenu != null)
                        ContextMenu.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Leaving edit mode resets both controls to m_title. Any typed text not
                    // written to Title is discarded from the display, though EditTitle still holds
                    // what was captured.
                    m_text_block.Text = m_title;
                    m_text_box.Text = m_title;
                    m_text_block.Visibility = Visibility.Visible;
                    m_text_box.Visibility = Visibility.Hidden;

                    if (ContextMenu != null)
                        ContextMenu.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="title">ペインタイトル</param>
        public EditableTitleGrid(String title)
        {
            // Fixed height of 28 device-independent units.
            Height = 28;

            // ペインタイトルを初期設定
            m_title = title;

            // The TextBlock and TextBox get no row or column, so both sit in the same cell and
            // overlap. Visibility decides which one shows. Hidden still reserves layout space, so
            // the height does not jump when modes switch.
            m_text_block = new TextBlock();
            m_text_block.Text = m_title;
            m_text_block.FontSize = 16;
            m_text_block.FontWeight = FontWeights.Bold;
            m_text_block.Margin = new Thickness(5, 0, 0, 0);
            m_text_block.VerticalAlignment = VerticalAlignment.Center;
            this.Children.Add(m_text_block);

            m_text_box = new TextBox();
            m_text_box.Text = m_title;
            m_text_box.FontSize = 16;
            m_text_box.FontWeight = FontWeights.Bold;
            m_text_box.VerticalContentAlignment = VerticalAlignment.Center;
            // Focus loss and Enter are the two ways an edit ends. Escape and other keys do nothing
            // here.
            m_text_box.LostFocus += new RoutedEventHandler(TextBox_LostFocus);
            m_text_box.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            // 最初は非表示にしておく.
            m_text_box.Visibility = Visibility.Hidden;
            // The TextBox is added after the TextBlock, so it is above it in z-order.
            this.Children.Add(m_text_box);
        }

        /// <summary>
        /// TextBox用Enterイベントハンドラ
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enterキー以外は何もしない
            if (e.Key != Key.Enter)
                return;

            // 編集モードでない場合は何もしない
            if (!EditMode)
                return;

            // タイトルのテキストをTextBoxにバインド
            m_edit_title = m_text_box.Text;

            // Only EditTitle is updated. Title and EditMode stay as they were until a handler
            // acts, so Enter alone never commits the text.
            OnEditClosing(new EventArgs());
        }

        /// <summary>
        /// TextBox用LostFocusイベントハンドラ
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // 編集モードでない場合は何もしない
            if (!EditMode)
                return;

            // タイトルのテキストをTextBoxにバインド
            m_edit_title = m_text_box.Text;

            // Same as Enter: the text is captured and the event raised. This also runs when a
            // handler hides the box, but by then EditMode is false and the early return prevents a
            // second raise.
            OnEditClosing(new EventArgs());
        }
    }
}
