/*
 * Builds the main CAD window: the field initializers set defaults, and the constructor turns this
 * object into the application's main window and wires up every helper it uses. The constructor
 * first reads the run mode from App, sets provisional panel widths and calls InitializeComponent.
 * It then creates the camera, snap, undo, print, message and input helpers, hosts an OpenTK
 * GLControl with its event handlers, creates the UI timers, loads the persisted settings and
 * pushes them into the window geometry, toggles, grid columns and draw-mode controls. In limit
 * mode it disables a set of commands and registers Print Screen hot keys, and at the end it starts
 * the IPC server and its polling timer. Order matters: every XAML control is touched only after
 * InitializeComponent, and settings-driven UI comes after LoadFromXmlFile. Any exception is logged
 * and rethrown, so a failed construction never yields a half-built window silently.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing.Printing;
using System.Threading;
using Microsoft.Win32;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.ServiceModel;

using System.Xml.Linq;
using System.Windows.Media.Animation;


using System.Windows.Resources;
using System.Runtime.InteropServices;
using System.Management;


using System.Drawing;




namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    /// 
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {

        //My設計図ディレクトリパス
        private string m_MyPaintSetFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\WeldaRen co., Ltd\caDIY3D-X\Paint\";

        #region "moveable buttons list"

        /// <summary>
        /// Created empty along with the instance, so the list exists before any constructor code
        /// runs.
        /// </summary>
        private List<HistoryMatListItems> M_lstHistoryButton = new List<HistoryMatListItems>();

        /// <summary>
        /// Starts at 1; this file reads it nowhere else.
        /// </summary>
        int intModelToReplaced = 1;
        #endregion


        // ユーザー定義のDIYマテリアルを管理するリストデータ
        private List<DiyMaterialInfo> m_DiyCustomData = new List<DiyMaterialInfo>();


        // 現在選択セット
        private int m_CurrentSelectedSet = -1;

        // ペイント用テクスチャID
        private int[] m_ArrayPaintTextureID = new int[] { };

        // 移動回転値
        private float m_ModelingRotValue = const_DISABLE_VALUE;
        /// <summary>
        /// The rotation and move values both begin at const_DISABLE_VALUE instead of 0.
        /// </summary>
        private float m_ModelingMoveValue = const_DISABLE_VALUE;

        // 画面上の要素などの一意ID
        private int m_ObjectUniqueID = 1;
        /// <summary>
        /// Starts at 1, the same as m_ObjectUniqueID above.
        /// </summary>
        private int m_ObjectSameSetID = 1;

        /// <summary>
        /// A single Storyboard per window, created by the field initializer before the constructor
        /// body runs.
        /// </summary>
        Storyboard m_animation = new Storyboard();

        /// <summary>
        /// In this OpenTK constructor the arguments are color format, depth, stencil, samples,
        /// accumulator format, buffers and stereo, so the second 8 is the multisample count and the
        /// accumulator format comes from GraphicsMode.Default; the field must already be built when
        /// the constructor passes it to the GLControl, and field initializers guarantee that.
        /// </summary>
        private GraphicsMode graphics_mode = new GraphicsMode(GraphicsMode.Default.ColorFormat,
                                                              GraphicsMode.Default.Depth,
                                                              8,// ステンシルは8bitで 
                                                              8,// アキュムレートは8bitで 
                                                              GraphicsMode.Default.AccumulatorFormat,
                                                              GraphicsMode.Default.Buffers,
                                                              GraphicsMode.Default.Stereo);

        /// <summary>
        /// Empty until the constructor copies WorkingFolder from the settings and, if that folder
        /// is missing, replaces it with the default working folder.
        /// </summary>
        private string m_DrawingFolder = "";
        /// <summary>
        /// Drawing-parts mode starts in the dimension mode.
        /// </summary>
        private ModelingMode m_drawingPartsMode = ModelingMode.eModelingDimension;

        /// <summary>
        /// Cameras for normal printing, looked up by string key; empty at start.
        /// </summary>
        private Dictionary<string, _2xCamera> m_DicCameraInfoNormalPrinting = new Dictionary<string, _2xCamera>();

        /// <summary>
        /// Defaults to (0, 0).
        /// </summary>
        private System.Drawing.Point m_gl_Position = new System.Drawing.Point();

        /// <summary>
        /// All four display patterns (protractor, comment, screw, picture) start at dispPattern1.
        /// </summary>
        private eProtractorDispPattern m_ProtractorDispPattern = eProtractorDispPattern.dispPattern1;
        private eCommentDispPattern m_CommentDispPattern = eCommentDispPattern.dispPattern1;
        private eScrewDispPattern m_ScrewDispPattern = eScrewDispPattern.dispPattern1;
        private ePictureDispPattern m_PictureDispPattern = ePictureDispPattern.dispPattern1;

        /// <summary>
        /// Empty string until set by other members of the class.
        /// </summary>
        string m_PDFProcessName = "";

        /// <summary>
        /// Tablet press and release positions both start at the origin.
        /// </summary>
        private System.Drawing.Point m_Tablet_MouseDown_Position = new System.Drawing.Point(0, 0);
        private System.Drawing.Point m_Tablet_MouseUp_Position = new System.Drawing.Point(0, 0);
        #region "MainWindow"

        /// <summary>
        /// Creates and wires the whole window in one pass; the steps run top to bottom and later
        /// steps depend on earlier ones (controls after InitializeComponent, settings-driven UI
        /// after LoadFromXmlFile, the undo baseline before models are added).
        /// </summary>
        public MainWindow()
        {

            // Any failure anywhere in construction falls through to the single catch at the end,
            // which logs and rethrows.
            try
            {
                // The window stays disabled while it is being built; nothing in this constructor
                // sets IsEnabled back to true.
                this.IsEnabled = false;
                // MainWindowの作成の前にApplication.Current指定を行っておかないと、
                // 色々なエラー(遅延、画面黒や画面サイズ指定が有効でないなど)が発生する。
                // スプラッシュスクリーンの終了と最初の画面が重なったタイミングのようだ
                System.Windows.Application.Current.MainWindow = this;

                // Because this window was just made MainWindow, closing it ends the application.
                System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

                // 試用制限モードの確認
                App _app = System.Windows.Application.Current as App;
                // Trial is true for every ExeMode other than the three registered ones (regular,
                // CP and demo), so a demo-registered run is not treated as trial here.
                m_IsTrial = (_app.ExeMode != App.ExecuteMode.eModeRegisted && _app.ExeMode != App.ExecuteMode.eMode_CP_Registed && _app.ExeMode != App.ExecuteMode.eModeDemoRegisted);
                
                //Debug出力用リスナ追加
                System.Diagnostics.Debug.Listeners.Add(new TextWriterTraceListener(System.Console.Out));

                //一度広くして、それから真っ黒画面を隠すため閉じる
                m_SidePanelWidth = 330;
                // Provisional widths used only until InitializeComponent and the settings load;
                // the settings values replace all three further down.
                m_CutListPanelWidth = const_CUT_SIDE_PANEL_MIN_W;
                m_StandardPanelWidth = 360; // 2017.02.14 added 
                // Creates the XAML-declared controls; every named control used below exists only
                // after this call.
                InitializeComponent();

                if (_app != null)
                {
                    // Copies both limit flags from App; m_LimitMode later drives the disabling
                    // block and the Print Screen hot keys, and m_AllLimitMode drives the user
                    // label.
                    m_LimitMode = _app.LimitMode;
                    this.m_AllLimitMode = _app.AllLimitMode;
                }

                // Splashをここでとじないと背面に見えてしまう
                if (_app.DebugMode)
                {
                    // The splash is closed here only when App runs in DebugMode; otherwise it is
                    // left open at this point.
                    if (_app != null)
                    {
                        if (_app.Splash != null)
                        {
                            _app.Splash.Close();
                        }
                    }
                }

                // コントロールのToolTipを設定
                setRestrictedControlsScreenTip();

                // The camera must exist before the draw-mode switch below reads its SceneDrawMode.
                m_Camera = new _2xCamera();

                // 図面保存ひとつ前バックアップ用のキャメラ
                m_CameraBackup = new _2xCamera();

                // One snap helper per kind of element: objects, dimensions, protractors, screws,
                // comments and pictures.
                m_SnapObject = new _2xSnap();

                m_SnapDimension = new _2xDimensionSnap();

                m_SnapProtractor = new _2xProtractorSnap();

                m_SnapScrew = new _2xScrewSanp();

                m_SnapComment = new _2xCommentSnap();

                m_SnapPicture = new _2xPictureSnap();

                // 2016.11.15
                m_MeasureDistance = new _2xMeasureDistance();

                //ステータスの作成
                m_Navigation = new _2xNavigation();

                // 2022.10.13
                // MakerLink
                // メーカー様リンクの情報を管理します。
                m_MakerLink = new caDiy3D._2xMakerLink();

                // ハイパーリンク
                m_HyperLink = new caDiy3D._2xHyperLink();

                // 設定の作成
                m_Settings = _2xSettings.Instance;

                // 規格図面管理クラス
                m_StandardManager = new _2xStandardManager();

                // シーンモデルリスト
                m_SceneModels = new List<_2xObject>();

                // シーンモデルリストコピー
                m_CopySceneModels = new List<_2xObject>();

                // 選択中モデルリスト
                m_SelectedModels = new List<_2xObject>();

                // オブジェクト選択時に使用
                m_SelectionBuff = new uint[SelectionBuffSize];

                // 図形・モデルへの注釈を表示するUIを作成
                m_TextMng = new _2xText();

                // モデルカット用モデル
                m_MeshModelMng = new _2xMeshModel();

                // 編集上書き機能
                m_UndoManag = new _2xUndoManager();

                // The balloon reports Enter, Escape and focus loss through these three handlers;
                // its IsHide flag is set later from the Balloon setting.
                m_Balloon = new _2xBalloon();
                m_Balloon.EnterKeyDown += new EventHandler<EventArgs>(Balloon_EnterKeyDown);
                m_Balloon.EscapeKeyDown += new EventHandler<EventArgs>(Balloon_EscapeKeyDown);
                m_Balloon.LostFocus += new EventHandler<EventArgs>(Balloon_LostFocus);

                // Print frame helper, created before any print settings are read.
                m_RealPrintFrame = new _2xRealPrintFrame();

                // ペイント情報を取得します。
                initPaintsInformation();

                // トレース配置用の座標テキストボックスを初期化
                textBoxMoveX = new System.Windows.Controls.TextBox();
                // These move, rotate, size, cut and round text boxes are created in code with Name
                // values equal to their field names; this constructor does not place them in any
                // panel.
                textBoxMoveX.Name = "textBoxMoveX";

                textBoxMoveY = new System.Windows.Controls.TextBox();
                textBoxMoveY.Name = "textBoxMoveY";

                textBoxMoveZ = new System.Windows.Controls.TextBox();
                textBoxMoveZ.Name = "textBoxMoveZ";

                textBoxRotX = new System.Windows.Controls.TextBox();
                textBoxRotX.Name = "textBoxRotX";

                textBoxRotY = new System.Windows.Controls.TextBox();
                textBoxRotY.Name = "textBoxRotY";

                textBoxRotZ = new System.Windows.Controls.TextBox();
                textBoxRotZ.Name = "textBoxRotZ";
                textBoxSizeX1 = new System.Windows.Controls.TextBox();
                textBoxSizeX1.Name = "textBoxSizeX1";
                textBoxSizeX2 = new System.Windows.Controls.TextBox();
                textBoxSizeX2.Name = "textBoxSizeX2";

                textBoxSizeZ1 = new System.Windows.Controls.TextBox();
                textBoxSizeZ1.Name = "textBoxSizeZ1";

                textBoxSizeZ2 = new System.Windows.Controls.TextBox();
                textBoxSizeZ2.Name = "textBoxSizeZ2";

                textBoxCut1 = new System.Windows.Controls.TextBox();
                textBoxCut1.Name = "textBoxCut1";
                textBoxCut2 = new System.Windows.Controls.TextBox();
                textBoxCut2.Name = "textBoxCut2";
                textBoxCut3 = new System.Windows.Controls.TextBox();
                textBoxCut3.Name = "textBoxCut3";
                textBoxCut4 = new System.Windows.Controls.TextBox();
                textBoxCut4.Name = "textBoxCut4";

                textBoxRound1 = new System.Windows.Controls.TextBox();
                textBoxRound1.Name = "textBoxRound1";
                textBoxRound2 = new System.Windows.Controls.TextBox();
                textBoxRound2.Name = "textBoxRound2";
                textBoxRound3 = new System.Windows.Controls.TextBox();
                textBoxRound3.Name = "textBoxRound3";
                textBoxRound4 = new System.Windows.Controls.TextBox();
                textBoxRound4.Name = "textBoxRound4";

                // Runs after all the text boxes above exist.
                InitialCutList();

                // Landscape, single page and the normal camera position are the print defaults
                // until changed elsewhere.
                m_PrintDocument = new PrintDocument();
                m_PrintDirection = PrintDirection.pdLandscape;
                m_PrintLayout = PrintLayout.plSinglePage;
                m_CameraPosition = CameraPosition.Normal;

                // Fallback sizes in the hundredths-of-an-inch units that System.Drawing.Printing
                // uses: the area starts 15 in from each edge, 15 + 800 = 815 leaving 15 on the
                // right of the 830 paper width, and 15 + 1140 = 1155 leaving 15 at the bottom of
                // 1170.
                m_PrintArea = new System.Drawing.RectangleF(15, 15, 800, 1140);
                m_PrintPaperSize = new Rectangle(0, 0, 830, 1170);

                // The same warning text serves both the empty-printer-name case and any exception.
                string PrinterError = caDiy3D.Properties.Resources.mainPrinterSettingError;
                try
                {

                    // With no printers installed the fallbacks stay in place and no message is
                    // shown.
                    if (PrinterSettings.InstalledPrinters.Count > 0)
                    {
                        // An empty printer name keeps the fallbacks and shows a warning.
                        if (m_PrintDocument.PrinterSettings.PrinterName != "")
                        {

                            // The area is assigned before the paper size, so if reading the paper
                            // size throws, the printable area has already been replaced while the
                            // paper size keeps its fallback.
                            m_PrintArea = m_PrintDocument.DefaultPageSettings.PrintableArea;
                            m_PrintPaperSize = new Rectangle(0, 0, m_PrintDocument.DefaultPageSettings.PaperSize.Width, m_PrintDocument.DefaultPageSettings.PaperSize.Height);
                        }
                        else
                        {
                            CustomMessageBox.Show(PrinterError, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }
                catch
                {
                    // Any exception while querying printers is swallowed here after the warning,
                    // so construction continues.
                    CustomMessageBox.Show(PrinterError, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // メインウィンドウのイベントを登録
                m_Manipulator = new _2xManipulator();
                // The manipulator's hot-state change and pointer enter/leave are forwarded to
                // window handlers.
                m_Manipulator.HotChanged += new EventHandler<EventArgs>(Manipulator_HotChanged);
                m_Manipulator.HotMouseEnter += new EventHandler<EventArgs>(Manipulator_HotMouseEnter);
                m_Manipulator.HotMouseLeave += new EventHandler<EventArgs>(Manipulator_HotMouseLeave);

                // テクスチャオブジェクト初期化
                m_Texture = new int[] { -1, -1, -1, -1, -1 };
                // Every slot of m_Texture and m_Texture2 starts at -1, the same value the paint
                // texture IDs below get.
                m_Texture2 = -1;

                // 画面表示テキストを空白
                m_ScreenText = "";

                // Sizes the ID array to one entry per paint texture file; Array.Resize fills new
                // int slots with 0, which is why the loop then sets each one to -1.
                System.Array.Resize<int>(ref m_ArrayPaintTextureID, m_ArrayPaintTextureFiles.Length);

                for (int num = 0; num < m_ArrayPaintTextureFiles.Length; num++)
                {
                    // Example: three texture files give an ID array of {-1, -1, -1}.
                    m_ArrayPaintTextureID[num] = -1;
                }

                // 印刷設定初期化
                m_PrintTarget = new List<PrintListItem>();

                // 一度も実行されたことない
                m_Executed = false;

                // 編集装置の編集中フラグをリセット
                m_DrawingEdited = false;

                // 装置設計図名は起動と同時に空にする
                m_SceneName = "";

                // One comment input window is created up front, kept hidden, and raises
                // CommentChanged back to this window.
                m_CmtInputWindow = new CommentInputWindow();
                m_CmtInputWindow.Visibility = Visibility.Hidden;
                m_CmtInputWindow.CommentChanged += new EventHandler<System.EventArgs>(CmtInputWindow_CommentChanged);

                // Tutorial window closing is routed to TutorialWindow_WindowClosing.
                m_TutorialWindow = new TutorialWindow();
                m_TutorialWindow.WindowClosing += new EventHandler<EventArgs>(TutorialWindow_WindowClosing);

                // The position goes through a local because a property cannot be passed by ref;
                // the checked value is written back to the settings.
                System.Drawing.Point pos = m_Settings.QuickStartWndPos;
                CheckUtilityWindowsPosition(ref pos);
                m_Settings.QuickStartWndPos = pos;

                // クイックスタートの位置とサイズを設定に反映します。
                caDiy3D.Properties.Settings.Default.QuickStartPos = m_Settings.QuickStartWndPos;
                // The quick-start position and size are copied into the application settings, and
                // the tutorial window's bounds are then read from those copies.
                caDiy3D.Properties.Settings.Default.QuickStartSize = m_Settings.QuickStartWndSize;

                m_TutorialWindow.Left = caDiy3D.Properties.Settings.Default.QuickStartPos.X;
                m_TutorialWindow.Top = caDiy3D.Properties.Settings.Default.QuickStartPos.Y;
                m_TutorialWindow.Width = caDiy3D.Properties.Settings.Default.QuickStartSize.Width;
                m_TutorialWindow.Height = caDiy3D.Properties.Settings.Default.QuickStartSize.Height;

                // メッセージマネージャー初期化
                m_MessageManager = new _2xMessageManager();
                // Message rendering updates are forwarded to this window.
                m_MessageManager.MessageRenderingInfoUpdated += new EventHandler<EventArgs>(MessageManager_MessageRenderingInfoUpdated);

                // Getメソッドでモデル情報追加する前に、初期値を履歴に打ち込む
                this.UndoPushExecute(true);

                // ミリ秒ストップウオッチ
                m_StopWatch = new Stopwatch();
                // A new Stopwatch is already stopped at zero, so Reset leaves it unchanged.
                m_StopWatch.Reset();

                // ミリ秒ストップウオッチ(WndProcデバックタイマー)
                DebugStopWatch = new Stopwatch();
                // Same for the WndProc debug stopwatch.
                DebugStopWatch.Reset();

                // マウス座標初期化
                m_MousePoint = new System.Drawing.Point(0, 0);

                // Empty rectangle and default point until set elsewhere.
                m_AreaRect = new System.Drawing.Rectangle();

                m_AreaPoint = new System.Drawing.Point();

                // コントロール座標初期化
                m_MouseControlPoint = new System.Drawing.Point(0, 0);

                // 編集メニュー系も一通りボタンon/off処理をしてから
                // payste以外はデータ有無に関わらずONにしているので、それ用の精査指定をしている。
                // pasteとscreenShotも精査対象。
                PasteDataFormat PDF = GetPasteDataFormat();
                // Paste is enabled whenever the paste data format is anything other than
                // e_pdfOther.
                bool bframe = false;
                if (PDF != PasteDataFormat.e_pdfOther)
                    bframe = true;



                // 貼り付けボタン
                // 2020.06.18 メニュー対応
                tbButtonEditPaste.IsEnabled = bframe;
                // The toolbar button and the menu item are kept in step.
                MenuEditContentPaste.IsEnabled = bframe;





                // 非表示化ボタン
                // 2020.06.18 メニュー対応
                toolBarHome_ListViewItem_SelectedHide.IsEnabled = false;
                // The selected-models list was just created empty, so hide, show and show-all
                // start disabled.
                MenuEditHide.IsEnabled = false;

                // 表示
                MenuEditShow.IsEnabled = false;

                // 全て表示ボタン
                // 2020.06.18 メニュー対応
                toolBarHome_ListViewItem_ShowAll.IsEnabled = false;

                // 単一オブジェクトの場合、ダイアログ入力結果を2D平面に表示されるサイズ入力
                MenuEditAlignLength.IsEnabled = false;

                // カットモードオン
                m_CuttingMode = CuttingMode.eCutFront;


                // 文字サイズコンボボックス初期化
                tbComboBoxTextSize.SelectedIndex = 1;
                // Index 1 is a starting value; the text-size switch after the settings load
                // overwrites it.
                tbComboBoxTextSize.IsEnabled = true;

                // 左、右回転ボタンを最初は無効化しておく
                MenuViewRotCCW.IsEnabled = false;
                // Both rotation menu items start disabled.
                MenuViewRotCW.IsEnabled = false;

                // The control is built with the custom graphics mode from the field above.
                glControl1 = new OpenTK.GLControl(graphics_mode);

                // All mouse, key, paint, load, focus and resize events of the GL control go to the
                // glControl1_ handlers.
                glControl1.Load += new EventHandler(glControl1_Load);
                glControl1.Paint += new System.Windows.Forms.PaintEventHandler(glControl1_Paint);
                glControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(glControl1_MouseDown);
                glControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(glControl1_MouseMove);
                glControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(glControl1_MouseUp);
                glControl1.MouseWheel += new System.Windows.Forms.MouseEventHandler(glControl1_MouseWheelEvent);
                glControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(glControl1_KeyDown);
                glControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(glControl1_KeyUp);
                glControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(glControl1_MouseDoubleClick);
                glControl1.LostFocus += new EventHandler(glControl1_LostFocus);
                glControl1.SizeChanged += new EventHandler(glControl1_SizeChanged);

                // The WinForms GL control is shown inside WPF through the WindowsFormsHost.
                WinFormsHost.Child = glControl1;

                // Figure-mode changes are forwarded, and the navigation gets the same limit flag
                // as the window.
                m_Navigation.FigureModeChanged += new EventHandler<EventArgs>(Navigation_FigureModeChanged);

                m_Navigation.IsLimitMode = m_LimitMode;

                //OpenGL初期化完了したのでタイマーを動かす。
                m_AddPreModelTimer = new System.Windows.Forms.Timer();
                // This is the only timer here enabled right away; a WinForms timer ticks on the UI
                // message loop, so it cannot tick until the constructor has returned.
                m_AddPreModelTimer.Enabled = true;
                m_AddPreModelTimer.Interval = 30;
                m_AddPreModelTimer.Tick += new EventHandler(m_AddPreModelTimer_Tick);

                // ズームスクロールタイマー
                m_ZoomScrollTimer = new System.Windows.Forms.Timer();
                // The zoom scroll timer is created disabled with the same 30 ms interval.
                m_ZoomScrollTimer.Enabled = false;
                m_ZoomScrollTimer.Interval = 30;
                m_ZoomScrollTimer.Tick += new EventHandler(m_ZoomScrollTimer_Tick);

                // スプラッシュクローズタイマー
                m_SplashCloseTimer = new System.Windows.Forms.Timer();
                // Disabled here; when started it fires once after 3000 ms.
                m_SplashCloseTimer.Enabled = false;
                m_SplashCloseTimer.Interval = 3000;
                m_SplashCloseTimer.Tick += new EventHandler(m_SplashCloseTimer_Tick);

                //自動アニメ再生タイマー
                m_AutoPlayTimer = new System.Windows.Forms.Timer();
                // Ticks once per second when started; its counter starts at 0.
                m_AutoPlayTimer.Enabled = false;
                m_AutoPlayTimer.Interval = 1000;
                m_AutoPlayTimer.Tick += new EventHandler(AutoPlayTimer_Tick);
                // Reset alongside its timer.
                m_AutoPlayTimerCounter = 0;

                //自動回転再生タイマー
                m_RotPlayTimer = new System.Windows.Forms.Timer();
                // The auto-rotation timer uses a 10 ms interval, the shortest of these timers,
                // shared with the stump menu timer.
                m_RotPlayTimer.Enabled = false;
                m_RotPlayTimer.Interval = 10;
                m_RotPlayTimer.Tick += new EventHandler(m_RotPlayTimer_Tick);

                // Stump menu object timer, 10 ms, disabled.
                m_StumpMenuObjectTimer = new System.Windows.Forms.Timer();
                m_StumpMenuObjectTimer.Enabled = false;
                m_StumpMenuObjectTimer.Interval = 10;
                m_StumpMenuObjectTimer.Tick += new EventHandler(m_StumpMenuObjectTimer_Tick);

                //マニピュレータ移動ボタンポインタイン、ポインタアウトアニメーションタイマー
                m_ManipulatorButtonAnimationTimer = new System.Windows.Forms.Timer();
                // Manipulator button animation timer, 50 ms, disabled.
                m_ManipulatorButtonAnimationTimer.Enabled = false;
                m_ManipulatorButtonAnimationTimer.Interval = 50;
                m_ManipulatorButtonAnimationTimer.Tick += new EventHandler(m_ManipulatorButtonAnimationTimer_Tick);

                // 回転アニメ用のタイマー
                m_RotationAnimationTimer = new System.Windows.Forms.Timer();
                // Rotation animation timer, 100 ms, disabled.
                m_RotationAnimationTimer.Enabled = false;
                m_RotationAnimationTimer.Interval = 100;
                m_RotationAnimationTimer.Tick += new EventHandler(RotationAnimationTimer_Tick);

                // First toolbar tab selected.
                ToolBarSelection.SelectedIndex = 0;

                // Line, screw property, picture foreground and standard colors start black; screw
                // color starts silver.
                m_LineColor = System.Windows.Media.Brushes.Black.Color;
                m_ScrewPropertyColor = System.Windows.Media.Brushes.Black.Color;
                m_ScrewColor = System.Windows.Media.Brushes.Silver.Color;
                m_PictureForeColor = System.Windows.Media.Brushes.Black.Color;
                m_StandardPolygonColor = System.Windows.Media.Brushes.Black.Color;
                m_StandardColor = System.Windows.Media.Brushes.Black.Color;

                // Both managers must exist before the settings below configure them.
                m_SoundManager = new _2xSoundManager();
                m_StumpMenuObject = new _2xStumpMenu_Object();

                // The settings are loaded from XML here, after some earlier steps have already
                // read the quick-start position from the same instance.
                m_Settings.LoadFromXmlFile();
                // m_Settings is fetched again after the load so it points at whatever object
                // Instance returns at this point.
                m_Settings = _2xSettings.Instance;

                // メインウィンドウ位置を良い位置に修正
                CheckAndResetWindowPosition();

                // ウィンドウ読み込む
                this.Left = m_Settings.FormLeft;
                // Window bounds come from the settings after CheckAndResetWindowPosition has run.
                this.Top = m_Settings.FormTop;
                this.Width = m_Settings.FormWidth;
                this.Height = m_Settings.FormHeight;

                // The settings store enabled flags, while the sound and balloon managers store
                // mute and hide flags, hence the negations.
                m_SoundManager.IsMute = !m_Settings.EffectSound;
                m_Balloon.IsHide = !m_Settings.Balloon;

                // Enabled flag first, then Load with the full settings object.
                m_StumpMenuObject.IsEnabled = m_Settings.StumpMenu;
                m_StumpMenuObject.Load(m_Settings);

                // ステータスバーの初期化
                cmbStatusBarPers.SelectedIndex = 1;
                // Each status-bar toggle and its matching menu item are set from the same setting
                // so they agree at start.
                StatusBarToggleShadow.IsChecked = m_Settings.SceneShadowEnabled;
                MenuShadowEnable.IsChecked = m_Settings.SceneShadowEnabled;
                StatusBarToggleFloor.IsChecked = m_Settings.SceneFloorEnabled;
                MenuFloor.IsChecked = m_Settings.SceneFloorEnabled;
                StatusBarToggleOutline.IsChecked = m_Settings.SceneOutlineEnabled;
                MenuOutlineStrong.IsChecked = m_Settings.SceneOutlineEnabled;
                StatusBarToggleSoundEffect.IsChecked = m_Settings.EffectSound;
                StatusBarToggleAutoSnap.IsChecked = m_Settings.AutoSnap;
                StatusBarToggleLightFollow.IsChecked = m_Settings.LightFollow;
                StatusBarToggleBalloon.IsChecked = m_Settings.Balloon;
                StatusBarToggleStumpMenu.IsChecked = m_Settings.StumpMenu;
                StatusBarToggleAnimationOnOff.IsChecked = m_Settings.Animation;
                // Axis display is applied through its change handler instead of a checkbox.
                Axis_ValueChange(m_Settings.AxisChecked);

                // Normal state so the bounds set above apply.
                this.WindowState = WindowState.Normal;

                // カットリストパネルの初期化
                m_SidePanelWidth = m_Settings.SidePanelWidth;
                // 2017.02.14 add:startエリア横幅を変更
                m_CutListPanelWidth = m_Settings.LayoutPanelWidth;
                // The persisted widths replace the provisional ones set before
                // InitializeComponent.
                m_StandardPanelWidth = m_Settings.StandardPanelWidth;
                // Grid columns are addressed by index (10, 2, 4 and 6 below), so reordering
                // columns in the XAML changes which panel gets which width.
                MainGrid.ColumnDefinitions[10].Width = new GridLength(m_SidePanelWidth, GridUnitType.Pixel);

                // 2017.02.14 add:startエリア横幅を変更
                MainGrid.ColumnDefinitions[2].Width = new GridLength(m_CutListPanelWidth, GridUnitType.Pixel);
                // Column 4 gets the standard-drawing panel width.
                MainGrid.ColumnDefinitions[4].Width = new GridLength(m_StandardPanelWidth, GridUnitType.Pixel);

                // ペイントパネルの初期化
                m_PaintPanelWidth = m_Settings.PaintsPanelWidth;
                // 2022.09.09 startエリア横幅を変更
                MainGrid.ColumnDefinitions[6].Width = new GridLength(m_PaintPanelWidth, GridUnitType.Pixel);


                // サイド、ペイントモード指定
                this.ModeSelection_VisibleChanged(false);

                // 図形描画モードの初期化
                switch (m_Camera.SceneDrawMode)
                {
                    // Each recognized mode checks its toolbar radio button and menu item and
                    // unchecks the other three menu items.
                    case ModelDrawMode.eDrawEdgeOnly:
                        tbRadioViewEdgeOnly.IsChecked = true;
                        MenuViewEdgeOnly.IsChecked = true;
                        MenuViewFaceOnly.IsChecked = MenuViewFaceEdge.IsChecked = MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceOnly:
                        tbRadioViewFaceOnly.IsChecked = true;
                        MenuViewFaceOnly.IsChecked = true;
                        MenuViewEdgeOnly.IsChecked = MenuViewFaceEdge.IsChecked = MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceAndEdge:
                        tbRadioViewFaceEdge.IsChecked = true;
                        MenuViewFaceEdge.IsChecked = true;
                        MenuViewEdgeOnly.IsChecked = MenuViewFaceOnly.IsChecked = MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceAndEdgeAll:
                        tbRadioViewFaceEdgeAll.IsChecked = true;
                        MenuViewFaceEdgeAll.IsChecked = true;
                        MenuViewEdgeOnly.IsChecked = MenuViewFaceOnly.IsChecked = MenuViewFaceEdge.IsChecked = false;
                        break;
                    default:
                        m_Camera.SceneDrawMode = ModelDrawMode.eDrawFaceAndEdge;
                        tbRadioViewEdgeOnly.IsChecked = true;
                        MenuViewEdgeOnly.IsChecked = true;
                        MenuViewFaceOnly.IsChecked = MenuViewFaceEdge.IsChecked = MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                }

                // さらに「遠近：弱」を選択
                MenuViewPersWeak.IsChecked = true;

                // 文字サイズの表示
                switch (m_Settings.ObjectTextSize)
                {
                    // Large, Medium and Small map to combo indexes 0, 1 and 2; any other value
                    // keeps index 1.
                    case TextSize.e_TextSizeLarge:
                        tbComboBoxTextSize.SelectedIndex = 0;
                        break;
                    case TextSize.e_TextSizeMedium:
                        tbComboBoxTextSize.SelectedIndex = 1;
                        break;
                    case TextSize.e_TextSizeSmall:
                        tbComboBoxTextSize.SelectedIndex = 2;
                        break;
                }
                tbCheckBoxTextBillboard.IsChecked = m_Settings.ObjectTextBillboard;
                // The layout tool and drawing-parts window positions are copied into the
                // application settings.
                caDiy3D.Properties.Settings.Default.LayoutToolPos = m_Settings.LayoutToolWndPos;

                // 追加ウィンドウ化に対応するために調整
                caDiy3D.Properties.Settings.Default.DrawingPartsPos = m_Settings.DrawingPartsWndPos;

                // マニピュレータ設定
                m_Manipulator.ManipulatorMove.DirectionalMove = m_Settings.DirectionalMove;
                // Move-manipulator and free-rotation behavior flags are copied from the settings
                // one for one.
                m_Manipulator.ManipulatorMove.ChangeMovePosition = m_Settings.ChangeMovePosition;
                m_Manipulator.ManipulatorMove.PutDropToFloor = m_Settings.PutDropToFloor;
                m_Manipulator.ManipulatorRotFree.RotationHandle = m_Settings.RotationHandle;
                m_Manipulator.ManipulatorRotFree.ChangeRotationPosition = m_Settings.ChangeRotationPosition;
                m_Manipulator.ManipulatorRotFree.ResetRotation = m_Settings.ResetRotation;

                // If the stored working folder no longer exists, both the field and the setting
                // switch to the default working folder.
                m_DrawingFolder = m_Settings.WorkingFolder;

                if (!Directory.Exists(m_DrawingFolder))
                {
                    m_DrawingFolder = m_Settings.WorkingFolder = _2xUtility.GetSoftWorkingFolder();
                }

                // 2016.12.20
                m_Camera.ScenePartsNameMode = PartsNameDisplayType.NotDisplay;


                // 写真フォントファミリーコンボボックス初期化
                comboPictureFontFamily.Items.Clear();

                // Every installed font family becomes one combo item showing its name.
                InstalledFontCollection fonts = new InstalledFontCollection();

                m_FontFamilies = fonts.Families;
                foreach (System.Drawing.FontFamily ff in m_FontFamilies)
                {
                    ComboBoxItem itm = new ComboBoxItem();
                    itm.Content = ff.Name;
                    comboPictureFontFamily.Items.Add(itm);
                }

                if (comboPictureFontFamily.Items.Count > 0)
                {
                    // Index -1 leaves nothing selected even when the list is filled.
                    comboPictureFontFamily.SelectedIndex = -1;
                }



                // 一時ファイル作成
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // The base name is chosen by the executable's major file version: 2 uses
                // SCENE_TMP_FILE_2, and 1 or any other value uses SCENE_TMP_FILE_1.
                string tmptempname = System.IO.Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_1);
                int n = info.FileMajorPart;
                switch (n)
                {
                    case 1:
                        tmptempname = System.IO.Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_1);
                        break;

                    case 2:
                        tmptempname = System.IO.Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_2);
                        break;

                    default:
                        tmptempname = System.IO.Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_1);
                        break;
                }

                // テンポラリパスを取得
                string tmpSceneTemp = _2xUtility.TempPath;
                // The extension is dropped and the process ID appended, so a base name X in
                // process 4321 gives X_4321.tmp; separate running instances therefore use separate
                // temp files.
                m_SceneTemp = System.IO.Path.Combine(tmpSceneTemp, tmptempname + "_" + Process.GetCurrentProcess().Id.ToString() + ".tmp");

                // ファイル履歴の初期化
                if (MenuFileHistory.Items.Count == 0)
                {
                    // The file-history menu is disabled when it has no items.
                    MenuFileHistory.IsEnabled = false;
                }
                else
                {
                    MenuFileHistory.IsEnabled = true;
                }





                // ドラッグ＆ドロップ用の追加モデルリスト
                this.m_AddPreModel = new List<_2xObject>();

                // ホットモデル
                this.m_HotModel = null;

                // ダミーモデル
                this.m_DummyModel = new _2xObject();

                // オブジェクトの色
                this.m_ObjectColor = new OpenTK.Graphics.Color4(1.0f, 1.0f, 0.8f, 1.0f);

                // メインメッセージフォント
                m_MainMessageFont = new System.Drawing.Font("Meiryo UI", 20);

                // レイヤーリストを初期化
                InitializeLayerList();

                // 規格図面ファイルが正規かどうかを確認し、正規であればコンボボックスにそのフォルダ名を追加する
                this.CheckStandardFileAndSetToCombobox();

                // ペイントダイアログ初期化
                this.InitPaintSet();

                // カットリスト表示状態を初期化
                ToolBarCutList_VisibleChange();

                // 制限モード時の無効系列設定

                if (m_LimitMode == true)
                {
                    // In limit mode, saving, export, capture and print are disabled in both the
                    // toolbar and the menus.
                    this.tbButtonSave.IsEnabled = false;
                    MenuSave.IsEnabled = false;
                    MenuSaveAs.IsEnabled = false;
                    MenuExport.IsEnabled = false;
                    MenuEditCapture.IsEnabled = false;
                    ButtonCapture.IsEnabled = false;
                    MenuPrint.IsEnabled = false;
                    ButtonPrint.IsEnabled = false;

                    // Drawing parts are disabled through a helper instead of control by control.
                    this.DrawingPartsEnabled(false);
                    // 2020.06.18 メニュー対応
                    HomeGroupProcess_PopupBox.IsEnabled = false;




                    // Union, difference and intersection are disabled along with the boolean menu.
                    toolBarHome_ListViewItem_ProcessUnion.IsEnabled = false;
                    toolBarHome_ListViewItem_ProcessDifference.IsEnabled = false;
                    toolBarHome_ListViewItem_ProcessIntersection.IsEnabled = false;
                    MenuEditBoolean.IsEnabled = false;

                    // Standard shapes, cut list and polygon import are also unavailable in limit
                    // mode.
                    buttonStandardShape.IsEnabled = false;
                    tbMenuCutList.IsEnabled = false;
                    ButtonCutList.IsEnabled = false;
                    buttonPolygonInport.IsEnabled = false;
                    //2022/09/26 プレゼンテーション機能制限
                    tbMenuWalkthrough.IsEnabled = false;







                    // 2016.11.24
                    this.MenuDrawingPartsAdd.IsEnabled = false;
                    // The drawing-parts add menu and its toolbar button are disabled together.
                    this.tbButtonEditDrawingParts.IsEnabled = false;

                    // 2017.5.24 
                    this.ToggoleButtonDistanceCommand.IsEnabled = false;

                    // 2022.9.17
                    // 設計図画像のTwitter投稿
                    ButtonPostingCaptureToTwitter.IsEnabled = false;

                    // PrtScキー入力を管理します 2016.06.10
                    m_PrtScHotKey = new HotKeyMonitoring[PRTSC_HOTKEY_COUNT];
                    // Sixteen hot keys cover every combination of Ctrl, Alt, Shift and Win with
                    // the Snapshot key (1 with none, 4 single, 6 pairs, 4 triples, 1 with all
                    // four), with IDs 0 to 15, so PRTSC_HOTKEY_COUNT must be at least 16.
                    m_PrtScHotKey[0] = new HotKeyMonitoring(MOD_KEY.NON, System.Windows.Forms.Keys.Snapshot, 0);
                    m_PrtScHotKey[1] = new HotKeyMonitoring(MOD_KEY.ALT, System.Windows.Forms.Keys.Snapshot, 1);
                    m_PrtScHotKey[2] = new HotKeyMonitoring(MOD_KEY.CONTROL, System.Windows.Forms.Keys.Snapshot, 2);
                    m_PrtScHotKey[3] = new HotKeyMonitoring(MOD_KEY.SHIFT, System.Windows.Forms.Keys.Snapshot, 3);
                    m_PrtScHotKey[4] = new HotKeyMonitoring(MOD_KEY.WIN, System.Windows.Forms.Keys.Snapshot, 4);
                    m_PrtScHotKey[5] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 5);
                    m_PrtScHotKey[6] = new HotKeyMonitoring((MOD_KEY.SHIFT | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 6);
                    m_PrtScHotKey[7] = new HotKeyMonitoring((MOD_KEY.WIN | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 7);
                    m_PrtScHotKey[8] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.SHIFT), System.Windows.Forms.Keys.Snapshot, 8);
                    m_PrtScHotKey[9] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.WIN), System.Windows.Forms.Keys.Snapshot, 9);
                    m_PrtScHotKey[10] = new HotKeyMonitoring((MOD_KEY.SHIFT | MOD_KEY.WIN), System.Windows.Forms.Keys.Snapshot, 10);
                    m_PrtScHotKey[11] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.SHIFT | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 11);
                    m_PrtScHotKey[12] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.WIN | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 12);
                    m_PrtScHotKey[13] = new HotKeyMonitoring((MOD_KEY.WIN | MOD_KEY.SHIFT | MOD_KEY.ALT), System.Windows.Forms.Keys.Snapshot, 13);
                    m_PrtScHotKey[14] = new HotKeyMonitoring((MOD_KEY.WIN | MOD_KEY.SHIFT | MOD_KEY.CONTROL), System.Windows.Forms.Keys.Snapshot, 14);
                    m_PrtScHotKey[15] = new HotKeyMonitoring((MOD_KEY.CONTROL | MOD_KEY.SHIFT | MOD_KEY.ALT | MOD_KEY.WIN), System.Windows.Forms.Keys.Snapshot, 15);
                    foreach (HotKeyMonitoring item in m_PrtScHotKey)
                    {
                        // Every combination triggers the same PrintScreenKey_Push handler; these
                        // hot keys exist only in limit mode.
                        item.HotKeyPush += new EventHandler(PrintScreenKey_Push);
                    }
                }

                if ((_app.ExeMode == App.ExecuteMode.eModeDemoRegisted)||(_app.EducationMode == true))
                {
                    // Demo-registered or education runs hide the articles and kicoribin panels.
                    stackPanelArticlesAndTwitter.Visibility = System.Windows.Visibility.Collapsed;
                    stackPanelKicoribin.Visibility = System.Windows.Visibility.Collapsed;
                }

                // すべての制限対象見送り
                if (m_AllLimitMode == true)
                {
                    // When all limits apply, the label shows a fixed text instead of the user
                    // name.
                    labelUserAccount.Content = "Trial User";
                }
                else
                {
                    // アンダースコアをアクセスキーとして扱わないようにエスケープする
                    string strUserName = _2xIceLens.Instance.UserName.Replace("_", "__");
                    // Example: the name a_b becomes a__b and is displayed as a_b.
                    labelUserAccount.Content = strUserName;
                }
                // Tag starts as false.
                labelUserAccount.Tag = false;

                if (m_IsTrial)
                {
                    // Trial runs force the what's-new notification flag on.
                    m_Settings.IsWhatisNewNotification = true;
                }

                Controls_Initialized(true);
                // File drop mode starts off, and both start angles start at 0.
                m_FileDropMode = false;

                m_RotationStartAngle = 0;
                m_CutStartAngle = 0;

                // パイプリモコンアプリと通信する
                m_IpcServer = new IpcServer();

                m_IpcRemoteTimer = new System.Windows.Forms.Timer();

                m_IpcRemoteTimer.Enabled = true;
                m_IpcRemoteTimer.Interval = USINGPAINT;
                // Created enabled, so polling starts with the message loop at the USINGPAINT
                // interval.
                m_IpcRemoteTimer.Tick += new EventHandler(m_IpcRemoteTimer_Tick);

                // EPreCut実行画面をnullにする
                m_EPreCutServiceWindow = null;

                // こりびんがよばれてないこと
                m_CreatingKicoribinWindow = false;

                // 記事Window
                m_NotifyNewBlogArticlesWindow = null;
                // Both notification windows are null until opened elsewhere.
                m_NotifyUpdateWindow = null;


                // 新着記事リストを初期化
                m_GetNewArticleList = null;
            }
            catch (System.Exception ex)
            {
                // The new Exception carries ex.ToString(), so the log gets the full text with the
                // stack trace; the bare throw then rethrows the original exception with its stack
                // unchanged.
                Log.GetInstance().WriteException(new Exception(ex.ToString()));

                throw;
            }
        }
        #endregion
    }

}
