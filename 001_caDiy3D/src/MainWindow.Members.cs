/*
 * Constants, nested enums and the instance fields of the partial MainWindow, shared by its other
 * partial files, which read and write them directly. For example, RenderScene reads m_AddPreModel,
 * m_CaptureWindowVisibled and the print fields to decide what a frame shows, and restarts
 * m_StopWatch at the start of each frame. GetCollisionDist and RenderScene filter parts by visible
 * layer, and InitialCutList creates m_CutListManager. Several fields start with explicit values,
 * so they already hold a usable default before any handler runs.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using OpenTK;
using OpenTK.Graphics;
using Forms = System.Windows.Forms;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region Constants ----------
        // 移動・回転の入力値が未設定であることを示す値
        private const float const_DISABLE_VALUE = 999999.0f;
        // パネルの最小幅。カットリスト側はビス位置スクロール(mm)の倍率も兼ねる
        private const double const_CUT_SIDE_PANEL_MIN_W = 1000;
        /// <summary>
        /// The right and standard side panels have a 300 minimum width. The mode selection strip
        /// has a 48 minimum, which m_ModeSelectionPanelWidth also uses as its starting width.
        /// </summary>
        private const double const_RIGHT_SIDE_PANEL_MIN_W = 300;
        private const double const_STD_SIDE_PANEL_MIN_W = 300;
        private const double const_MODESELECTION_PANEL_MIN_W = 48;
        // オブジェクト選択(GL選択モード)のバッファサイズ
        private const int SelectionBuffSize = 4096;
        // PrtScホットキーの組み合わせ数(16通り)
        private const int PRTSC_HOTKEY_COUNT = 16;
        // マニュアルのファイル名
        private const string PDF_JAPANESE = "Product_Ver3_ReferenceManual.pdf";
        /// <summary>
        /// The English file names are the Japanese ones with a _US suffix, for both the reference
        /// manual and the users manual.
        /// </summary>
        private const string PDF_ENGLISH = "Product_Ver3_ReferenceManual_US.pdf";
        private const string PDF_JAPANESE_USER = "Product_Ver3_UsersManual.pdf";
        private const string PDF_ENGLISH_USER = "Product_Ver3_UsersManual_US.pdf";
        #endregion

        #region Manipulator value boxes ----------
        // マニピュレータの数値入力(コンストラクタで作成)
        private TextBox textBoxMoveX, textBoxMoveY, textBoxMoveZ;
        private TextBox textBoxRotX, textBoxRotY, textBoxRotZ;
        private TextBox textBoxSizeX1, textBoxSizeX2, textBoxSizeZ1, textBoxSizeZ2;
        private TextBox textBoxCut1, textBoxCut2, textBoxCut3, textBoxCut4;
        private TextBox textBoxRound1, textBoxRound2, textBoxRound3, textBoxRound4;
        #endregion

        #region Manipulator handle numbers ----------
        // マニピュレータのハンドル番号（GL選択の名前。_2xManipulator.Operation の値）
        private enum HotOperation
        {
            // 移動：矢印
            hot_Move_Z = 1, hot_Move_Y = 2, hot_Move_X = 3,
            // 回転：リング、回転矢印、90°回転ボタン
            hot_Rot_Z = 1, hot_Rot_Y = 2, hot_Rot_X = 3,
            /// <summary>
            /// The numbers overlap between groups: hot_Move_Z, hot_Rot_Z, hot_Cut_X1 and
            /// hot_Round_X1 are all 1. A handle number therefore only means something together with
            /// the current manipulator mode, and comparing two of these members compares only their
            /// numbers.
            /// </summary>
            hot_Rot_CWZ = 4, hot_Rot_CWY = 5, hot_Rot_CWX = 6,
            /// <summary>
            /// No member has the value 8; the counter-clockwise and clockwise buttons are 7 and 9.
            /// </summary>
            hot_Rot_CCW = 7, hot_Rot_CW = 9,
            // カット・角丸
            hot_Cut_X1 = 1, hot_Cut_X2 = 2, hot_Cut_Y1 = 3, hot_Cut_Y2 = 4,
            hot_Round_X1 = 1, hot_Round_X2 = 2, hot_Round_Y1 = 3, hot_Round_Y2 = 4
        }

        // サイズ変更のハンドル（+X, -X, +Z, -Z, Y, 分度器の角度）
        private enum ControlSizeParameter
        {
            /// <summary>
            /// Only the first member is numbered, so the values run X1=1, X2=2, Z1=3, Z2=4, Y1=5,
            /// Y2=6, Angle=7, and 0 matches no handle.
            /// </summary>
            ctrl_Size_X1 = 1, ctrl_Size_X2, ctrl_Size_Z1, ctrl_Size_Z2, ctrl_Size_Y1, ctrl_Size_Y2, ctrl_Size_Angle
        }

        /// <summary>
        /// A static holder for two enums only. It is separate from the m_Manipulator object whose
        /// Mode ManipulatorMode_Return sets.
        /// </summary>
        private static class Manipulator
        {
            // 移動：軸の矢印と、視点方向から見た面のドラッグ（正面・上・左、その反対側）
            public enum eState
            {
                /// <summary>
                /// NONE=0, then Z=1, Y=2, X=3, matching hot_Move_Z/Y/X. The surface drags continue
                /// from 4 to 9.
                /// </summary>
                NONE = 0, Z, Y, X,
                YZ_surface, XZ_surface, XY_surface,
                YZ_surface_opp, XZ_surface_opp, XY_surface_opp
            }

            // コメントの操作位置（本体・文字・矢印の先）
            public enum eManiLocate
            {
                /// <summary>
                /// Numbered from 0: body 0, text 1, arrow 2.
                /// </summary>
                ML_BODY = 0, ML_TEXT, ML_ARROW
            }
        }
        #endregion

        #region Scene and models ----------
        /// <summary>
        /// RenderScene draws these only when the add toolbar is visible, the replace panel is
        /// hidden and the list is not null. Its first element also supplies the maker link shown on
        /// screen.
        /// </summary>
        private List<_2xObject> m_AddPreModel;              // ドラッグ＆ドロップで追加中のモデル
        private _2xObject m_AddPreModelReplaced;            // 置換対象のモデル
        private List<_2xObject> m_CopySceneModels;
        private _2xObject m_HotModel;
        private int m_nHotModelGroupMember;
        private _2xObject m_DummyModel;
        private _2xCamera m_CameraBackup;
        private _2xMeshModel m_MeshModelMng;
        private _2xText m_TextMng;
        private _2xHyperLink m_HyperLink;
        private _2xMakerLink m_MakerLink;
        private float m_FileVersion;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string m_ThumbnailBase64 = "";
        private bool m_Executed;
        /// <summary>
        /// Until this is true, RenderScene draws nothing and CameraAnimation jumps straight to the
        /// target camera.
        /// </summary>
        private bool m_Loaded;
        private bool m_FileDropMode;
        private int m_OperationCount;
        private int m_LayerColorIndex;
        private Color4 m_ObjectColor;
        private int m_Texture2 = -1;
        private uint[] m_SelectionBuff;
        /// <summary>
        /// Starts at 1.0 on both axes, meaning no scaling.
        /// </summary>
        private System.Windows.Point m_DpiScale = new System.Windows.Point(1.0, 1.0);
        #endregion

        #region Modeling, manipulator and snaps ----------
        private _2xBalloon m_Balloon;
        private _2xNavigation m_Navigation;
        private _2xStumpMenu_Object m_StumpMenuObject;
        private _2xMeasureDistance m_MeasureDistance;
        private _2xSnap m_SnapObject;
        private _2xPictureSnap m_SnapPicture;
        private _2xScrewSanp m_SnapScrew;
        private _2xCommentSnap m_SnapComment;
        private _2xMessageManager m_MessageManager;
        /// <summary>
        /// Starts at front cutting.
        /// </summary>
        private CuttingMode m_CuttingMode = CuttingMode.eCutFront;
        private int m_ManipulatorOperation;
        private float m_ManipulatorMoved;
        private float m_TotalAngle;
        private double m_RotationStartAngle;
        private double m_CutStartAngle;
        private bool m_IsRotated;
        private bool m_ShiftKey_Down;
        private Vector3 m_OldLocation;
        private eFaceSelectedPattern m_FaceSelectedPattern;
        private eDimensionPointSelectedPattern m_DimDirPtrnPointSelected;
        /// <summary>
        /// The side panel starts in selection mode.
        /// </summary>
        private SP_ModeSelection m_SidePanel_ModeSelection = SP_ModeSelection.e_Select;
        private bool m_IsMultipleSelectionMode;
        private System.Drawing.Point m_MousePoint;
        private System.Drawing.Point m_MouseControlPoint;
        private System.Drawing.Point m_AreaPoint;
        private System.Drawing.Rectangle m_AreaRect;
        private float m_WalkthroughMoveGoBack;
        private float m_WalkthroughMoveHead;
        private float m_LastLevelDiv;
        private int m_RotAngle;
        private int m_RotDivAngle;
        private double m_RotOrgTheta;
        private int m_AutoPlayTimerCounter;
        #endregion

        #region Colours ----------
        private System.Windows.Media.Color m_PictureForeColor;
        private System.Windows.Media.Color m_ScrewColor;
        private System.Windows.Media.Color m_ScrewPropertyColor;
        private System.Windows.Media.Color m_StandardColor;
        private System.Windows.Media.Color m_StandardPolygonColor;
        #endregion

        #region Timers ----------
        private Forms.Timer m_AddPreModelTimer;
        private Forms.Timer m_ZoomScrollTimer;
        private Forms.Timer m_SplashCloseTimer;
        private Forms.Timer m_AutoPlayTimer;
        private Forms.Timer m_RotPlayTimer;
        private Forms.Timer m_StumpMenuObjectTimer;
        private Forms.Timer m_ManipulatorButtonAnimationTimer;
        private Forms.Timer m_RotationAnimationTimer;
        private Forms.Timer m_IpcRemoteTimer;
        private Forms.Timer m_StandardSearchTimer;
        /// <summary>
        /// RenderScene restarts m_StopWatch at the start of every frame, so its elapsed time always
        /// counts from the most recent frame start.
        /// </summary>
        private System.Diagnostics.Stopwatch m_StopWatch;
        private System.Diagnostics.Stopwatch DebugStopWatch;
        #endregion

        #region Windows and services ----------
        private _2xUpdates m_Updates;
        private TutorialWindow m_TutorialWindow;
        private CommentInputWindow m_CmtInputWindow;
        private DrawingPartsAddWindow m_DrawingPartsDialog;
        private ImportCsvWindow m_ImportCsvDialog;
        private CadiyStdExportWindow m_CadiyStdExportWindow;
        private NotifyUpdateWindow m_NotifyUpdateWindow;
        private NotifyNewBlogArticlesWindow m_NotifyNewBlogArticlesWindow;
        private GetNewArticleList m_GetNewArticleList;
        private IpcServer m_IpcServer;
        private ClipboardWatcher m_ClipboardWatcher;
        private HotKeyMonitoring[] m_PrtScHotKey;
        private System.Drawing.FontFamily[] m_FontFamilies;
        private System.Drawing.Font m_MainMessageFont;
        private bool m_IsTrial;
        private bool m_AllLimitMode;
        /// <summary>
        /// While this is true, RenderScene forces a white background and adds no scene model to the
        /// frame, only the models being placed. It also skips the floor, shadows, the real-size
        /// print frame and all screen overlays.
        /// </summary>
        private bool m_CaptureWindowVisibled;
        private bool m_CreatingKicoribinWindow;
        private bool m_InstallerDownloading;
        private bool m_InstallingWebView2Flg;
        #endregion

        #region Printing ----------
        private System.Drawing.Printing.PrintDocument m_PrintDocument;
        /// <summary>
        /// These three values, with m_PrintArea, are passed to m_RealPrintFrame.Draw whenever the
        /// camera is in real print frame mode.
        /// </summary>
        private PrintDirection m_PrintDirection;
        private PrintLayout m_PrintLayout;
        private CameraPosition m_CameraPosition;
        private System.Drawing.RectangleF m_PrintArea;
        private System.Drawing.Rectangle m_PrintPaperSize;
        private object m_PrintSize;
        private List<PrintListItem> m_PrintTarget;
        private _2xRealPrintFrame m_RealPrintFrame;
        #endregion

        #region Panels ----------
        private double m_SidePanelWidth;
        private double m_CutListPanelWidth;
        private double m_StandardPanelWidth;
        /// <summary>
        /// Starts at the minimum width of 48.
        /// </summary>
        private double m_ModeSelectionPanelWidth = const_MODESELECTION_PANEL_MIN_W;
        private int m_PaintSetIdx;
        #endregion

        #region Standards ----------
        /// <summary>
        /// May be null; HasAddableMaterial then reports that nothing can be added.
        /// </summary>
        private _2xStandardManager m_StandardManager;
        private _2xStandardManager m_PresetDataManager;
        private _2xStandardSetManager m_StandardSetInfo;
        private bool m_StandardSetEditedFlag;
        private _2xStandard m_Standard;
        /// <summary>
        /// The lumber tab is selected first.
        /// </summary>
        private ModelType m_SelectedTabStandardType = ModelType.eModelTypeLumber;
        /// <summary>
        /// Created with the window, so code can add to it without a null check.
        /// </summary>
        private List<DiyMaterialInfo> m_DiyMaterialList = new List<DiyMaterialInfo>();
        #endregion

        #region Cut list ----------
        /// <summary>
        /// Created and bound to the cut list panel controls by InitialCutList.
        /// </summary>
        private CutListManager m_CutListManager;
        private CutPartsControl m_CutPartsControl;
        private System.Windows.UIElement m_elementCutList;
        private System.Windows.UIElement m_elementCutPartsControl;
        private System.Windows.UIElement m_dragsourceUIElement;
        private AdornerCutParts m_overlayElement;
        private System.Windows.Point m_dragStartMousePoint;
        private System.Windows.Point m_MouseRightDownPoint;
        private System.Windows.Point m_startDragElementPoint;
        private bool m_isDragging;
        private bool m_isMouseDown;
        /// <summary>
        /// Created empty with the window.
        /// </summary>
        private List<Canvas> m_CutListPrintData = new List<Canvas>();
        /// <summary>
        /// This is the WPF PrintDialog from System.Windows.Controls, not the Windows Forms one,
        /// which is only reachable through the Forms alias. It is created once with the window.
        /// </summary>
        private PrintDialog m_dialogPrt = new PrintDialog();
        #endregion

        #region Drag and drop ----------
        /// <summary>
        /// Dragging a folder in the layer list uses the dragged item, a ghost adorner, the start
        /// position, the current position and a rectangle marking the drop point.
        /// </summary>
        private ListBoxItem m_dragFolderItem;
        private DragAdorner m_dragFolderItemGhost;
        private System.Windows.Point m_dragFolderStartPos;
        private double m_dragFolderNowPos;
        private System.Windows.Shapes.Rectangle m_rectDropPosition;
        /// <summary>
        /// Dragging in the model list uses the same scheme, but the drop position is tracked as a
        /// list item instead of a rectangle.
        /// </summary>
        private ModelListItem m_dragModelListItem;
        private DragAdorner m_dragModelListItemGhost;
        private System.Windows.Point m_dragModelListStartPos;
        private ModelListItem m_rectModelListDropPosition;
        #endregion
    }
}
