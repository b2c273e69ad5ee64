namespace caDiy3D.Properties {
    /// <summary>
    ///   Provides access to resources within the assembly.
    ///   <para>strongly typed resource class</para>
    /// </summary>
    public partial class Resources {

        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindow_treeView_Paint_Item1 {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Paint_Item1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindow_Tweet_TooltipHeader {
            get {
                return ResourceManager.GetString("MainWindow_Tweet_TooltipHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindow_Tweet_TooltipMsg {
            get {
                return ResourceManager.GetString("MainWindow_Tweet_TooltipMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainwindowbkstgButtonPdf {
            get {
                return ResourceManager.GetString("mainwindowbkstgButtonPdf", resourceCulture);
            }
        }

        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonCsvStandardExport
        {
            get
            {
                return ResourceManager.GetString("MainWindowbuttonCsvStandardExport", resourceCulture);
            }
        }

        /// <summary>
        /// Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonCsvStandardImport
        {
            get
            {
                return ResourceManager.GetString("MainWindowbuttonCsvStandardImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonDatStandardExport {
            get {
                return ResourceManager.GetString("MainWindowbuttonDatStandardExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonDatStandardImport {
            get {
                return ResourceManager.GetString("MainWindowbuttonDatStandardImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonStandardExport {
            get {
                return ResourceManager.GetString("MainWindowbuttonStandardExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowbuttonStandardImport {
            get {
                return ResourceManager.GetString("MainWindowbuttonStandardImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCheckWebView2Blog {
            get {
                return ResourceManager.GetString("MainWindowCheckWebView2Blog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCheckWebView3Cmn {
            get {
                return ResourceManager.GetString("MainWindowCheckWebView3Cmn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCheckWebView3Kikori {
            get {
                return ResourceManager.GetString("MainWindowCheckWebView3Kikori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCheckWebView3Upd {
            get {
                return ResourceManager.GetString("MainWindowCheckWebView3Upd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowcontentbuttonNewGenre {
            get {
                return ResourceManager.GetString("MainWindowcontentbuttonNewGenre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowcontentCheckBoxDimTextVisibled {
            get {
                return ResourceManager.GetString("MainWindowcontentCheckBoxDimTextVisibled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowcontentckPictureBackColorMode {
            get {
                return ResourceManager.GetString("MainWindowcontentckPictureBackColorMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowcontentlabelPolygonGenre {
            get {
                return ResourceManager.GetString("MainWindowcontentlabelPolygonGenre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCutList_CutListPdfExecute_Ex001 {
            get {
                return ResourceManager.GetString("MainWindowCutList_CutListPdfExecute_Ex001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCutList_CutListPrintExecute_Ex001 {
            get {
                return ResourceManager.GetString("MainWindowCutList_CutListPrintExecute_Ex001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowCutListNewFileName {
            get {
                return ResourceManager.GetString("MainWindowCutListNewFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowFileHistoryTtipDescription {
            get {
                return ResourceManager.GetString("mainWindowFileHistoryTtipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowFileHistoryTtipHeader {
            get {
                return ResourceManager.GetString("mainWindowFileHistoryTtipHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowlabelScrewDiameter {
            get {
                return ResourceManager.GetString("MainWindowlabelScrewDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowListItemLayerClick_01 {
            get {
                return ResourceManager.GetString("mainWindowListItemLayerClick_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowManualOpenConfirmation {
            get {
                return ResourceManager.GetString("mainWindowManualOpenConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainwindowMsgProcessFolder {
            get {
                return ResourceManager.GetString("MainwindowMsgProcessFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0001 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0002 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0003 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0004 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0005 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0006 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0007 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0008 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0009 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0010 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0011 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0012 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0013 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0014 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0015 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0016 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0017 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0018 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0019 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowPainting_0020 {
            get {
                return ResourceManager.GetString("MainWindowPainting_0020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainwindowpdfDlgTitle {
            get {
                return ResourceManager.GetString("mainwindowpdfDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainwindowprogressWindowTitle {
            get {
                return ResourceManager.GetString("mainwindowprogressWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainwindowprogressWindowTxt {
            get {
                return ResourceManager.GetString("mainwindowprogressWindowTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowscreenMsgProc1 {
            get {
                return ResourceManager.GetString("MainWindowscreenMsgProc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowscreenMsgProc2 {
            get {
                return ResourceManager.GetString("MainWindowscreenMsgProc2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_CopySetCnf {
            get {
                return ResourceManager.GetString("MainWindowStandard_CopySetCnf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_ErrorStdSetDelete {
            get {
                return ResourceManager.GetString("MainWindowStandard_ErrorStdSetDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_ErrorStdSetMax {
            get {
                return ResourceManager.GetString("MainWindowStandard_ErrorStdSetMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_ErrorStdSetReset {
            get {
                return ResourceManager.GetString("MainWindowStandard_ErrorStdSetReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_MsgStdSetCopy {
            get {
                return ResourceManager.GetString("MainWindowStandard_MsgStdSetCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_MsgStdSetDelete {
            get {
                return ResourceManager.GetString("MainWindowStandard_MsgStdSetDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_MsgStdSetImport {
            get {
                return ResourceManager.GetString("MainWindowStandard_MsgStdSetImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_MsgStdSetImportAddition {
            get {
                return ResourceManager.GetString("MainWindowStandard_MsgStdSetImportAddition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_NameUsedSet {
            get {
                return ResourceManager.GetString("MainWindowStandard_NameUsedSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_NewSetName {
            get {
                return ResourceManager.GetString("MainWindowStandard_NewSetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_OnlineParts {
            get {
                return ResourceManager.GetString("MainWindowStandard_OnlineParts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_PresetCopySet {
            get {
                return ResourceManager.GetString("MainWindowStandard_PresetCopySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandard_SelectExportSet {
            get {
                return ResourceManager.GetString("MainWindowStandard_SelectExportSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardConstCopySuffix {
            get {
                return ResourceManager.GetString("MainWindowStandardConstCopySuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardcontextMenuItemCopy {
            get {
                return ResourceManager.GetString("MainWindowStandardcontextMenuItemCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardcontextMenuItemDelete {
            get {
                return ResourceManager.GetString("MainWindowStandardcontextMenuItemDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardcontextMenuItemedit {
            get {
                return ResourceManager.GetString("MainWindowStandardcontextMenuItemedit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardcontextMenuItemMoveDown {
            get {
                return ResourceManager.GetString("MainWindowStandardcontextMenuItemMoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardcsvFilenotExist {
            get {
                return ResourceManager.GetString("mainWindowStandardcsvFilenotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardcsvFilter {
            get {
                return ResourceManager.GetString("mainWindowStandardcsvFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardDatachangedNotify {
            get {
                return ResourceManager.GetString("MainWindowStandardDatachangedNotify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardDatFilter {
            get {
                return ResourceManager.GetString("mainWindowStandardDatFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandarddiamete {
            get {
                return ResourceManager.GetString("MainWindowStandarddiamete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandarddiyConstMatCustomSteel {
            get {
                return ResourceManager.GetString("MainWindowStandarddiyConstMatCustomSteel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandarddiyMatConstCustomAluminium {
            get {
                return ResourceManager.GetString("MainWindowStandarddiyMatConstCustomAluminium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandarddlgFilterImport3dModel {
            get {
                return ResourceManager.GetString("MainWindowStandarddlgFilterImport3dModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandarddlgTitleExport {
            get {
                return ResourceManager.GetString("mainWindowStandarddlgTitleExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandarddltTitleImport {
            get {
                return ResourceManager.GetString("mainWindowStandarddltTitleImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardError3dImport {
            get {
                return ResourceManager.GetString("MainWindowStandardError3dImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardExportCnt {
            get {
                return ResourceManager.GetString("mainWindowStandardExportCnt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardExportFail {
            get {
                return ResourceManager.GetString("mainWindowStandardExportFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardExportFinished {
            get {
                return ResourceManager.GetString("mainWindowStandardExportFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardImportFinished {
            get {
                return ResourceManager.GetString("mainWindowStandardImportFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardImportPartsModel {
            get {
                return ResourceManager.GetString("MainWindowStandardImportPartsModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmenuItemKind {
            get {
                return ResourceManager.GetString("MainWindowStandardmenuItemKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmenuItemMoveUp {
            get {
                return ResourceManager.GetString("MainWindowStandardmenuItemMoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmenuItemStd {
            get {
                return ResourceManager.GetString("MainWindowStandardmenuItemStd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgDeleteconf {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgDeleteconf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgEmptyInput {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgEmptyInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectInt {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectInt2 {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectInt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectTubeDia {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectTubeDia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectTubeThickness {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectTubeThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectWireInt2 {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectWireInt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectWireInt3 {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectWireInt3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgIncorectWireInt4 {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgIncorectWireInt4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgPresetOnly {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgPresetOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgRegistered {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardmsgRegistered2 {
            get {
                return ResourceManager.GetString("MainWindowStandardmsgRegistered2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStandardnoStdData {
            get {
                return ResourceManager.GetString("mainWindowStandardnoStdData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowStandardSaveConf {
            get {
                return ResourceManager.GetString("MainWindowStandardSaveConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStatusMsg_CommentAdd {
            get {
                return ResourceManager.GetString("mainWindowStatusMsg_CommentAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStatusMsg_PictureAdd {
            get {
                return ResourceManager.GetString("mainWindowStatusMsg_PictureAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWindowStatusMsg_ScrewAdd {
            get {
                return ResourceManager.GetString("mainWindowStatusMsg_ScrewAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowstsMsgEdit {
            get {
                return ResourceManager.GetString("MainWindowstsMsgEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowstsMsgWoodCheck {
            get {
                return ResourceManager.GetString("MainWindowstsMsgWoodCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowtitleActualPrint {
            get {
                return ResourceManager.GetString("MainWindowtitleActualPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTootTipComboBoxScrewDiameter {
            get {
                return ResourceManager.GetString("MainWindowTootTipComboBoxScrewDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTtlbtnStdExport {
            get {
                return ResourceManager.GetString("MainWindowTtipTtlbtnStdExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTtlbtnStdImport {
            get {
                return ResourceManager.GetString("MainWindowTtipTtlbtnStdImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbtnStdExport {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbtnStdExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbtnStdImport {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbtnStdImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonModelGroupDown {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonModelGroupDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonModelGroupUp {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonModelGroupUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonNewGenre {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonNewGenre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonStandardAdd {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonStandardAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonStandardExportDatFile {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonStandardExportDatFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtbuttonStandardImportDatFile {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtbuttonStandardImportDatFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtCheckBoxDimTextVisibled {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtCheckBoxDimTextVisibled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtckPictureBackColorMode {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtckPictureBackColorMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtStatusBarToggleFloor {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtStatusBarToggleFloor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtStatusBarToggleOutline {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtStatusBarToggleOutline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtStatusBarToggleShadow {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtStatusBarToggleShadow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MainWindowTtipTxtStatusBarToggleStumpMenu {
            get {
                return ResourceManager.GetString("MainWindowTtipTxtStatusBarToggleStumpMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSEyeView {
            get {
                return ResourceManager.GetString("mainWSEyeView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSHomePos {
            get {
                return ResourceManager.GetString("mainWSHomePos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgEndDimLine {
            get {
                return ResourceManager.GetString("mainWSmsgEndDimLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgEndDistanceCommand {
            get {
                return ResourceManager.GetString("mainWSmsgEndDistanceCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgLock {
            get {
                return ResourceManager.GetString("mainWSmsgLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgProtratSel {
            get {
                return ResourceManager.GetString("mainWSmsgProtratSel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgPutScrw {
            get {
                return ResourceManager.GetString("mainWSmsgPutScrw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgSnap {
            get {
                return ResourceManager.GetString("mainWSmsgSnap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgSnapJikko {
            get {
                return ResourceManager.GetString("mainWSmsgSnapJikko", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgStDimLine {
            get {
                return ResourceManager.GetString("mainWSmsgStDimLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSmsgSTDistanceCommand {
            get {
                return ResourceManager.GetString("mainWSmsgSTDistanceCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSPan {
            get {
                return ResourceManager.GetString("mainWSPan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSZoomNormal {
            get {
                return ResourceManager.GetString("mainWSZoomNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string mainWSzoomWalkThrough {
            get {
                return ResourceManager.GetString("mainWSzoomWalkThrough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MakerName_HEIANSHINDO {
            get {
                return ResourceManager.GetString("MakerName_HEIANSHINDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MakerName_HOXAN {
            get {
                return ResourceManager.GetString("MakerName_HOXAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MakerName_TURNER {
            get {
                return ResourceManager.GetString("MakerName_TURNER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MakerName_YOSHIDA_TAKA {
            get {
                return ResourceManager.GetString("MakerName_YOSHIDA_TAKA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manimenuComboTtipTxtGridSepa {
            get {
                return ResourceManager.GetString("manimenuComboTtipTxtGridSepa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorChangeLocatehint {
            get {
                return ResourceManager.GetString("manipulatorChangeLocatehint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorCornerRoundhint {
            get {
                return ResourceManager.GetString("manipulatorCornerRoundhint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorCuthint {
            get {
                return ResourceManager.GetString("manipulatorCuthint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorDroptoFloorhint {
            get {
                return ResourceManager.GetString("manipulatorDroptoFloorhint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorItemRotation {
            get {
                return ResourceManager.GetString("manipulatorItemRotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorMovehint {
            get {
                return ResourceManager.GetString("manipulatorMovehint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorPuttoFloorhint {
            get {
                return ResourceManager.GetString("manipulatorPuttoFloorhint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRotationResethint {
            get {
                return ResourceManager.GetString("manipulatorRotationResethint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRothint1 {
            get {
                return ResourceManager.GetString("manipulatorRothint1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRothint2 {
            get {
                return ResourceManager.GetString("manipulatorRothint2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRothint3 {
            get {
                return ResourceManager.GetString("manipulatorRothint3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRothint4 {
            get {
                return ResourceManager.GetString("manipulatorRothint4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorRoundhint {
            get {
                return ResourceManager.GetString("manipulatorRoundhint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string manipulatorSizehint {
            get {
                return ResourceManager.GetString("manipulatorSizehint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string ManualDownloadErrorTryAfter {
            get {
                return ResourceManager.GetString("ManualDownloadErrorTryAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string ManualDownloadingNow {
            get {
                return ResourceManager.GetString("ManualDownloadingNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MarkAllAsRead {
            get {
                return ResourceManager.GetString("MarkAllAsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string matHisotrymenuItemDelete {
            get {
                return ResourceManager.GetString("matHisotrymenuItemDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string matHisotrymenuItemUnpinned {
            get {
                return ResourceManager.GetString("matHisotrymenuItemUnpinned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string matHistorymenuItemPinned {
            get {
                return ResourceManager.GetString("matHistorymenuItemPinned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string menuSet_rbnCheckBoxTextBillboard {
            get {
                return ResourceManager.GetString("menuSet_rbnCheckBoxTextBillboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string menuSet_rbnCheckBoxTextBillboardToolTipTtl {
            get {
                return ResourceManager.GetString("menuSet_rbnCheckBoxTextBillboardToolTipTtl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string menuSet_rbnCheckBoxTextBillboardToolTipTxt {
            get {
                return ResourceManager.GetString("menuSet_rbnCheckBoxTextBillboardToolTipTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string menuSet_rbnGroupTextSize {
            get {
                return ResourceManager.GetString("menuSet_rbnGroupTextSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageDemoPeriodExpired {
            get {
                return ResourceManager.GetString("MessageDemoPeriodExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageInfomsgArea_F1 {
            get {
                return ResourceManager.GetString("MessageInfomsgArea_F1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageInfomsgArea_F2 {
            get {
                return ResourceManager.GetString("MessageInfomsgArea_F2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageInfomsgDepth {
            get {
                return ResourceManager.GetString("MessageInfomsgDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageInfomsgHeight {
            get {
                return ResourceManager.GetString("MessageInfomsgHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MessageInfomsgWidth {
            get {
                return ResourceManager.GetString("MessageInfomsgWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicCastor305kg {
            get {
                return ResourceManager.GetString("MetallicCastor305kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicCastor4010kg {
            get {
                return ResourceManager.GetString("MetallicCastor4010kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicCastor5015kg {
            get {
                return ResourceManager.GetString("MetallicCastor5015kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicCeramicsKonb {
            get {
                return ResourceManager.GetString("MetallicCeramicsKonb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicHandleLarge {
            get {
                return ResourceManager.GetString("MetallicHandleLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string MetallicHandleSmall {
            get {
                return ResourceManager.GetString("MetallicHandleSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_antiquecoral {
            get {
                return ResourceManager.GetString("milkPaint_antiquecoral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_creamvanilla {
            get {
                return ResourceManager.GetString("milkPaint_creamvanilla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_crocodilegreen {
            get {
                return ResourceManager.GetString("milkPaint_crocodilegreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_Dixieblue {
            get {
                return ResourceManager.GetString("milkPaint_Dixieblue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_Floridapink {
            get {
                return ResourceManager.GetString("milkPaint_Floridapink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_goldenred {
            get {
                return ResourceManager.GetString("milkPaint_goldenred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_greenarmy {
            get {
                return ResourceManager.GetString("milkPaint_greenarmy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_hempbeige {
            get {
                return ResourceManager.GetString("milkPaint_hempbeige", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_honeymustard {
            get {
                return ResourceManager.GetString("milkPaint_honeymustard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_Indianturquoise {
            get {
                return ResourceManager.GetString("milkPaint_Indianturquoise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_inkblack {
            get {
                return ResourceManager.GetString("milkPaint_inkblack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Find the resources that match the culture.
        /// </summary>
        public static string milkPaint_pistachiogreen {
            get {
                return ResourceManager.GetString("milkPaint_pistachiogreen", resourceCulture);
            }
        }
    }
}
