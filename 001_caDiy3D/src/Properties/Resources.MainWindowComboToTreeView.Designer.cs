namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string MainWindow_ComboItem_DimPositionBottomMid {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_DimPositionBottomMid", resourceCulture);
            }
        }
        
        public static string MainWindow_ComboItem_DimPositionTop {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_DimPositionTop", resourceCulture);
            }
        }
        
        public static string MainWindow_ComboItem_DimPositionTopMid {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_DimPositionTopMid", resourceCulture);
            }
        }
        
        public static string MainWindow_ComboItem_Nail {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_Nail", resourceCulture);
            }
        }
        
        public static string MainWindow_ComboItem_Screw {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_Screw", resourceCulture);
            }
        }
        
        public static string MainWindow_comboPlay_StopTime {
            get {
                return ResourceManager.GetString("MainWindow_comboPlay_StopTime", resourceCulture);
            }
        }
        
        public static string MainWindow_comboPlay_WalkthroughStopTime {
            get {
                return ResourceManager.GetString("MainWindow_comboPlay_WalkthroughStopTime", resourceCulture);
            }
        }
        
        public static string MainWindow_comboScrewType {
            get {
                return ResourceManager.GetString("MainWindow_comboScrewType", resourceCulture);
            }
        }
        
        public static string MainWindow_comboScrewType_Ttxt {
            get {
                return ResourceManager.GetString("MainWindow_comboScrewType_Ttxt", resourceCulture);
            }
        }
        
        public static string MainWindow_comboWalkthroughLevel {
            get {
                return ResourceManager.GetString("MainWindow_comboWalkthroughLevel", resourceCulture);
            }
        }
        
        public static string MainWindow_ErrorDL_ST {
            get {
                return ResourceManager.GetString("MainWindow_ErrorDL_ST", resourceCulture);
            }
        }
        
        public static string MainWindow_labelOperationMode {
            get {
                return ResourceManager.GetString("MainWindow_labelOperationMode", resourceCulture);
            }
        }
        
        public static string MainWindow_labelUserAccount {
            get {
                return ResourceManager.GetString("MainWindow_labelUserAccount", resourceCulture);
            }
        }
        
        public static string MainWindow_lblDimensionSymbol {
            get {
                return ResourceManager.GetString("MainWindow_lblDimensionSymbol", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditAlignLength {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditAlignLength", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditBooleanDifference {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditBooleanDifference", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditBooleanIntersection {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditBooleanIntersection", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditBooleanUnit {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditBooleanUnit", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditCapture {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditCapture", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditContentCut {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditContentCut", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditContentPaste {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditContentPaste", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditCopy {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditCopy", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditCut {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditCut", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditDelete {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditDelete", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditFreeRot {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditFreeRot", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditGrouping {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditGrouping", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditHide {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditHide", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutFB {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutFB", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutFB_Back {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutFB_Back", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutFB_Center {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutFB_Center", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutFB_Front {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutFB_Front", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutLR {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutLR", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutLR_Centere {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutLR_Centere", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutLR_Left {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutLR_Left", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutLR_Right {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutLR_Right", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutTB {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutTB", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutTB_Bottom {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutTB_Bottom", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutTB_Center {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutTB_Center", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditLayoutTB_Top {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditLayoutTB_Top", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditMove {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditMove", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditPutDrop {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditPutDrop", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditPutFloor {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditPutFloor", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditPutFloorAll {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditPutFloorAll", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditRedo {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditRedo", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditRound {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditRound", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditSelectAll {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditSelectAll", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditShow {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditShow", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditSize {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditSize", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditUndo {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditUndo", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEditUnGrouping {
            get {
                return ResourceManager.GetString("MainWindow_MenuEditUnGrouping", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuEdtiCheckOverlap {
            get {
                return ResourceManager.GetString("MainWindow_MenuEdtiCheckOverlap", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuExit {
            get {
                return ResourceManager.GetString("MainWindow_MenuExit", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuExport {
            get {
                return ResourceManager.GetString("MainWindow_MenuExport", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuFileHistory {
            get {
                return ResourceManager.GetString("MainWindow_MenuFileHistory", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuFloor {
            get {
                return ResourceManager.GetString("MainWindow_MenuFloor", resourceCulture);
            }
        }
        
        public static string MainWindow_menuItemHistory {
            get {
                return ResourceManager.GetString("MainWindow_menuItemHistory", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuLayoutFBPitch {
            get {
                return ResourceManager.GetString("MainWindow_MenuLayoutFBPitch", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuLayoutLRPitch {
            get {
                return ResourceManager.GetString("MainWindow_MenuLayoutLRPitch", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuLayoutTBPitch {
            get {
                return ResourceManager.GetString("MainWindow_MenuLayoutTBPitch", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuModeActualsize {
            get {
                return ResourceManager.GetString("MainWindow_MenuModeActualsize", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuNewDrawing {
            get {
                return ResourceManager.GetString("MainWindow_MenuNewDrawing", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjcetScrew {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjcetScrew", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectAdd {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectAdd", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectComment {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectComment", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectDimension {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectDimension", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectPicture {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectPicture", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectProtractor {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectProtractor", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectPutFigCopy {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectPutFigCopy", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuObjectReplace {
            get {
                return ResourceManager.GetString("MainWindow_MenuObjectReplace", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuOnlineModel {
            get {
                return ResourceManager.GetString("MainWindow_MenuOnlineModel", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuOpenFile {
            get {
                return ResourceManager.GetString("MainWindow_MenuOpenFile", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuOpenModel {
            get {
                return ResourceManager.GetString("MainWindow_MenuOpenModel", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuOutlineStrong {
            get {
                return ResourceManager.GetString("MainWindow_MenuOutlineStrong", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPartsName {
            get {
                return ResourceManager.GetString("MainWindow_MenuPartsName", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPartsNameAndID {
            get {
                return ResourceManager.GetString("MainWindow_MenuPartsNameAndID", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPartsNameIDOnly {
            get {
                return ResourceManager.GetString("MainWindow_MenuPartsNameIDOnly", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPartsNameNotDisplay {
            get {
                return ResourceManager.GetString("MainWindow_MenuPartsNameNotDisplay", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPartsNameOnly {
            get {
                return ResourceManager.GetString("MainWindow_MenuPartsNameOnly", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPerspective {
            get {
                return ResourceManager.GetString("MainWindow_MenuPerspective", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuPrint {
            get {
                return ResourceManager.GetString("MainWindow_MenuPrint", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuSave {
            get {
                return ResourceManager.GetString("MainWindow_MenuSave", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuSaveAs {
            get {
                return ResourceManager.GetString("MainWindow_MenuSaveAs", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuShadowEnable {
            get {
                return ResourceManager.GetString("MainWindow_MenuShadowEnable", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuShapingProcess {
            get {
                return ResourceManager.GetString("MainWindow_MenuShapingProcess", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuSpecialMove {
            get {
                return ResourceManager.GetString("MainWindow_MenuSpecialMove", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolCalculater {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolCalculater", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolHelp {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolHelp", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolManual {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolManual", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolOfficialSite {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolOfficialSite", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolProductInfo {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolProductInfo", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolSettings {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolSettings", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolSimpleDeflection {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolSimpleDeflection", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuToolTutorial {
            get {
                return ResourceManager.GetString("MainWindow_MenuToolTutorial", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuView {
            get {
                return ResourceManager.GetString("MainWindow_MenuView", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuView_Orthographic {
            get {
                return ResourceManager.GetString("MainWindow_MenuView_Orthographic", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuView_View {
            get {
                return ResourceManager.GetString("MainWindow_MenuView_View", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewBack {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewBack", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewBottom {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewBottom", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewEdgeOnly {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewEdgeOnly", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewEye {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewEye", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewFaceEdge {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewFaceEdge", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewFaceEdgeAll {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewFaceEdgeAll", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewFaceOnly {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewFaceOnly", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewFront {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewFront", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewLeft {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewLeft", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewPersMedium {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewPersMedium", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewPersStrong {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewPersStrong", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewPersWeak {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewPersWeak", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewRight {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewRight", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewRotCCW {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewRotCCW", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewRotCCW_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewRotCCW_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewRotCW {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewRotCW", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewRotCW_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewRotCW_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_MenuViewTop {
            get {
                return ResourceManager.GetString("MainWindow_MenuViewTop", resourceCulture);
            }
        }
        
        public static string MainWindow_ObjectStyle_Header {
            get {
                return ResourceManager.GetString("MainWindow_ObjectStyle_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_PartsStyle_Header {
            get {
                return ResourceManager.GetString("MainWindow_PartsStyle_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_PasteRestritionMsg {
            get {
                return ResourceManager.GetString("MainWindow_PasteRestritionMsg", resourceCulture);
            }
        }
        
        public static string MainWindow_spanelViewText {
            get {
                return ResourceManager.GetString("MainWindow_spanelViewText", resourceCulture);
            }
        }
        
        public static string MainWindow_spinnerCutOffset {
            get {
                return ResourceManager.GetString("MainWindow_spinnerCutOffset", resourceCulture);
            }
        }
        
        public static string MainWindow_StdResetMsg {
            get {
                return ResourceManager.GetString("MainWindow_StdResetMsg", resourceCulture);
            }
        }
        
        public static string MainWindow_StdSet {
            get {
                return ResourceManager.GetString("MainWindow_StdSet", resourceCulture);
            }
        }
        
        public static string MainWindow_tabItemLineStyle {
            get {
                return ResourceManager.GetString("MainWindow_tabItemLineStyle", resourceCulture);
            }
        }
        
        public static string MainWindow_tabItemPictureStyle {
            get {
                return ResourceManager.GetString("MainWindow_tabItemPictureStyle", resourceCulture);
            }
        }
        
        public static string MainWindow_tabItemScrewStyle {
            get {
                return ResourceManager.GetString("MainWindow_tabItemScrewStyle", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonCutListReturnHome {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonCutListReturnHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonCutListReturnHome_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonCutListReturnHome_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonCutListReturnHome_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonCutListReturnHome_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditContentCut {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditContentCut", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditContentCut_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditContentCut_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditContentCut_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditContentCut_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditPaste {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditPaste", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditPaste_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditPaste_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonEditPaste_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonEditPaste_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonObjectReturnHome {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonObjectReturnHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonObjectReturnHome_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonObjectReturnHome_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonObjectReturnHome_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonObjectReturnHome_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintAllNonPaint {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintAllNonPaint", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListExport {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListExport", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListExport_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListExport_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListExport_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListExport_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListImport {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListImport", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListImport_Header {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListImport_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListImport_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListImport_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintListImport_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintListImport_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintReturnHome {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintReturnHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintReturnHome_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintReturnHome_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintReturnHome_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintReturnHome_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonPaintSelectObj {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonPaintSelectObj", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonViewReturnHome {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonViewReturnHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonViewReturnHome_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonViewReturnHome_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonViewReturnHome_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonViewReturnHome_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonWalkthroughReturnHome {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonWalkthroughReturnHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonWalkthroughReturnHome_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonWalkthroughReturnHome_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbButtonWalkthroughReturnHome_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbButtonWalkthroughReturnHome_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbCheckBoxTextBillboard {
            get {
                return ResourceManager.GetString("MainWindow_tbCheckBoxTextBillboard", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuCutList {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuCutList", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuDrawingParts {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuDrawingParts", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuHome {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuHome", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuMaterial {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuMaterial", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuObjectAdd {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuObjectAdd", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuObjectReplace {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuObjectReplace", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuView {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuView", resourceCulture);
            }
        }
        
        public static string MainWindow_tbMenuWalkthrough {
            get {
                return ResourceManager.GetString("MainWindow_tbMenuWalkthrough", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioEraceMode {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioEraceMode", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioEraceMode_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioEraceMode_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioEraceMode_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioEraceMode_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioPaintMode {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioPaintMode", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioPaintMode_TH {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioPaintMode_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_tbRadioPaintMode_TT {
            get {
                return ResourceManager.GetString("MainWindow_tbRadioPaintMode_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_textBoxPaintdSearch_Hint {
            get {
                return ResourceManager.GetString("MainWindow_textBoxPaintdSearch_Hint", resourceCulture);
            }
        }
        
        public static string MainWindow_textBoxStandardSearch_Hint {
            get {
                return ResourceManager.GetString("MainWindow_textBoxStandardSearch_Hint", resourceCulture);
            }
        }
        
        public static string MainWindow_Texture_Header {
            get {
                return ResourceManager.GetString("MainWindow_Texture_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_ToggleButtonLayout {
            get {
                return ResourceManager.GetString("MainWindow_ToggleButtonLayout", resourceCulture);
            }
        }
        
        public static string MainWindow_ToggleButtonLayout_TH {
            get {
                return ResourceManager.GetString("MainWindow_ToggleButtonLayout_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_ToggleButtonLayout_TT {
            get {
                return ResourceManager.GetString("MainWindow_ToggleButtonLayout_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_ToolTip_SetCopy {
            get {
                return ResourceManager.GetString("MainWindow_ToolTip_SetCopy", resourceCulture);
            }
        }
        
        public static string MainWindow_ToolTip_SetDelete {
            get {
                return ResourceManager.GetString("MainWindow_ToolTip_SetDelete", resourceCulture);
            }
        }
        
        public static string MainWindow_ToolTip_SetEdit {
            get {
                return ResourceManager.GetString("MainWindow_ToolTip_SetEdit", resourceCulture);
            }
        }
        
        public static string MainWindow_ToolTip_StdSet {
            get {
                return ResourceManager.GetString("MainWindow_ToolTip_StdSet", resourceCulture);
            }
        }
        
        public static string MainWindow_treeView_Lumber_Header {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Lumber_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_treeView_Lumber_ItemHeader {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Lumber_ItemHeader", resourceCulture);
            }
        }
        
        public static string MainWindow_treeView_Paint_Details1 {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Paint_Details1", resourceCulture);
            }
        }
        
        public static string MainWindow_treeView_Paint_Details2 {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Paint_Details2", resourceCulture);
            }
        }
        
        public static string MainWindow_treeView_Paint_Header {
            get {
                return ResourceManager.GetString("MainWindow_treeView_Paint_Header", resourceCulture);
            }
        }
    }
}
