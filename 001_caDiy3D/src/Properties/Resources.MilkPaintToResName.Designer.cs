namespace caDiy3D.Properties {
    public partial class Resources {

        public static string milkPaint_snowwhite {
            get {
                return ResourceManager.GetString("milkPaint_snowwhite", resourceCulture);
            }
        }

        public static string milkPaint_sunflowerorange {
            get {
                return ResourceManager.GetString("milkPaint_sunflowerorange", resourceCulture);
            }
        }

        public static string milkPaint_Tritonblue {
            get {
                return ResourceManager.GetString("milkPaint_Tritonblue", resourceCulture);
            }
        }

        public static string milkPaint_vintagewine {
            get {
                return ResourceManager.GetString("milkPaint_vintagewine", resourceCulture);
            }
        }

        public static string ModelImportWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("ModelImportWindow_ButtonCancel", resourceCulture);
            }
        }

        public static string ModelImportWindow_labelPolygonPrice {
            get {
                return ResourceManager.GetString("ModelImportWindow_labelPolygonPrice", resourceCulture);
            }
        }

        public static string ModelImportWindow_labelPolygonWeight {
            get {
                return ResourceManager.GetString("ModelImportWindow_labelPolygonWeight", resourceCulture);
            }
        }

        public static string ModelImportWindow_New_Genre {
            get {
                return ResourceManager.GetString("ModelImportWindow_New_Genre", resourceCulture);
            }
        }

        public static string ModelImportWindow_textboxPolygonPrice {
            get {
                return ResourceManager.GetString("ModelImportWindow_textboxPolygonPrice", resourceCulture);
            }
        }

        public static string MrFileExportbtnFileExport {
            get {
                return ResourceManager.GetString("MrFileExportbtnFileExport", resourceCulture);
            }
        }

        public static string MrFileExportbtnWindowCancel {
            get {
                return ResourceManager.GetString("MrFileExportbtnWindowCancel", resourceCulture);
            }
        }

        public static string MrFileExportFileNameEmpty {
            get {
                return ResourceManager.GetString("MrFileExportFileNameEmpty", resourceCulture);
            }
        }

        public static string MrFileExportFileNameRestrictions {
            get {
                return ResourceManager.GetString("MrFileExportFileNameRestrictions", resourceCulture);
            }
        }

        public static string MrFileExportTitle {
            get {
                return ResourceManager.GetString("MrFileExportTitle", resourceCulture);
            }
        }

        public static string MrFileExportTxtBkFileName {
            get {
                return ResourceManager.GetString("MrFileExportTxtBkFileName", resourceCulture);
            }
        }

        public static string MrFileExportWindow_btnFileExportAppOpen {
            get {
                return ResourceManager.GetString("MrFileExportWindow_btnFileExportAppOpen", resourceCulture);
            }
        }

        public static string MrFileExportWindow_Error_Save_01 {
            get {
                return ResourceManager.GetString("MrFileExportWindow_Error_Save_01", resourceCulture);
            }
        }

        public static string MrFileExportWindow_OpenMRFailed {
            get {
                return ResourceManager.GetString("MrFileExportWindow_OpenMRFailed", resourceCulture);
            }
        }

        public static string msgBrandInfo {
            get {
                return ResourceManager.GetString("msgBrandInfo", resourceCulture);
            }
        }

        public static string MsgErrorTopSizeOutofRange {
            get {
                return ResourceManager.GetString("MsgErrorTopSizeOutofRange", resourceCulture);
            }
        }

        public static string msgFailedPartsDownloadAll {
            get {
                return ResourceManager.GetString("msgFailedPartsDownloadAll", resourceCulture);
            }
        }

        public static string MsgMainWindowNoPrecutModels {
            get {
                return ResourceManager.GetString("MsgMainWindowNoPrecutModels", resourceCulture);
            }
        }

        public static string MsgMainWindowSaveCnfPrecutDrawing {
            get {
                return ResourceManager.GetString("MsgMainWindowSaveCnfPrecutDrawing", resourceCulture);
            }
        }

        public static string MsgMainWindowSavePrecutDrawing {
            get {
                return ResourceManager.GetString("MsgMainWindowSavePrecutDrawing", resourceCulture);
            }
        }

        public static string MsgMainWireMatIncluded {
            get {
                return ResourceManager.GetString("MsgMainWireMatIncluded", resourceCulture);
            }
        }

        public static string msgMakerInfo {
            get {
                return ResourceManager.GetString("msgMakerInfo", resourceCulture);
            }
        }

        public static string msgMakerLinkDisplay {
            get {
                return ResourceManager.GetString("msgMakerLinkDisplay", resourceCulture);
            }
        }

        public static string msgRemarksInfo {
            get {
                return ResourceManager.GetString("msgRemarksInfo", resourceCulture);
            }
        }

        public static string NameEditViewModel_StdSetNameError {
            get {
                return ResourceManager.GetString("NameEditViewModel_StdSetNameError", resourceCulture);
            }
        }

        public static string NetworkConnectionErrorTryAfter {
            get {
                return ResourceManager.GetString("NetworkConnectionErrorTryAfter", resourceCulture);
            }
        }

        public static string NewBlogArticlesAnnounce {
            get {
                return ResourceManager.GetString("NewBlogArticlesAnnounce", resourceCulture);
            }
        }

        public static string NowTrialWindowbuttonQuickStart {
            get {
                return ResourceManager.GetString("NowTrialWindowbuttonQuickStart", resourceCulture);
            }
        }

        public static string objectFormatedTextThickness {
            get {
                return ResourceManager.GetString("objectFormatedTextThickness", resourceCulture);
            }
        }

        public static string OlstWndbtnFileOpen {
            get {
                return ResourceManager.GetString("OlstWndbtnFileOpen", resourceCulture);
            }
        }

        public static string OlstWndcmbCategorySmpl {
            get {
                return ResourceManager.GetString("OlstWndcmbCategorySmpl", resourceCulture);
            }
        }

        public static string OlstWndcmbCategoryUser {
            get {
                return ResourceManager.GetString("OlstWndcmbCategoryUser", resourceCulture);
            }
        }

        public static string OlstWndErrMsgItem_Open {
            get {
                return ResourceManager.GetString("OlstWndErrMsgItem_Open", resourceCulture);
            }
        }

        public static string OlstWndlblViewInfoPageListVeiw {
            get {
                return ResourceManager.GetString("OlstWndlblViewInfoPageListVeiw", resourceCulture);
            }
        }

        public static string OlstWndlblViewMax {
            get {
                return ResourceManager.GetString("OlstWndlblViewMax", resourceCulture);
            }
        }

        public static string OlstWndlblWindowInfo {
            get {
                return ResourceManager.GetString("OlstWndlblWindowInfo", resourceCulture);
            }
        }

        public static string OlstWndlblWindowInfoGetOpenList {
            get {
                return ResourceManager.GetString("OlstWndlblWindowInfoGetOpenList", resourceCulture);
            }
        }

        public static string OlstWndNewErrorImageDownload {
            get {
                return ResourceManager.GetString("OlstWndNewErrorImageDownload", resourceCulture);
            }
        }

        public static string OlstWndTtile {
            get {
                return ResourceManager.GetString("OlstWndTtile", resourceCulture);
            }
        }

        public static string OnlineModelView_0001 {
            get {
                return ResourceManager.GetString("OnlineModelView_0001", resourceCulture);
            }
        }

        public static string OnlineModelView_ErrorMsg {
            get {
                return ResourceManager.GetString("OnlineModelView_ErrorMsg", resourceCulture);
            }
        }

        public static string OnlineModelView_lblFiltering {
            get {
                return ResourceManager.GetString("OnlineModelView_lblFiltering", resourceCulture);
            }
        }

        public static string OnlineModelView_lblViewPageNo {
            get {
                return ResourceManager.GetString("OnlineModelView_lblViewPageNo", resourceCulture);
            }
        }

        public static string OpenLink {
            get {
                return ResourceManager.GetString("OpenLink", resourceCulture);
            }
        }

        public static string OpenLinkInBrowser {
            get {
                return ResourceManager.GetString("OpenLinkInBrowser", resourceCulture);
            }
        }

        public static string OpenListItem_lblFileTitle {
            get {
                return ResourceManager.GetString("OpenListItem_lblFileTitle", resourceCulture);
            }
        }

        public static string OpenListItemImagInfoError {
            get {
                return ResourceManager.GetString("OpenListItemImagInfoError", resourceCulture);
            }
        }

        public static string openlistlblWindowInfoInProcess {
            get {
                return ResourceManager.GetString("openlistlblWindowInfoInProcess", resourceCulture);
            }
        }

        public static string OpenListWindow_AddInformation {
            get {
                return ResourceManager.GetString("OpenListWindow_AddInformation", resourceCulture);
            }
        }

        public static string OpenListWindow_AddModel {
            get {
                return ResourceManager.GetString("OpenListWindow_AddModel", resourceCulture);
            }
        }

        public static string OpenListWindow_btnRefresh {
            get {
                return ResourceManager.GetString("OpenListWindow_btnRefresh", resourceCulture);
            }
        }

        public static string OpenListWindow_btnSiteJump {
            get {
                return ResourceManager.GetString("OpenListWindow_btnSiteJump", resourceCulture);
            }
        }

        public static string OpenListWindow_btnWindowClose {
            get {
                return ResourceManager.GetString("OpenListWindow_btnWindowClose", resourceCulture);
            }
        }

        public static string OpenListWindow_Cancel {
            get {
                return ResourceManager.GetString("OpenListWindow_Cancel", resourceCulture);
            }
        }

        public static string OpenListWindow_Close {
            get {
                return ResourceManager.GetString("OpenListWindow_Close", resourceCulture);
            }
        }

        public static string OpenListWindow_FilterAllItes {
            get {
                return ResourceManager.GetString("OpenListWindow_FilterAllItes", resourceCulture);
            }
        }

        public static string OpenListWindow_lblWindowInfo {
            get {
                return ResourceManager.GetString("OpenListWindow_lblWindowInfo", resourceCulture);
            }
        }

        public static string OpenListWindow_OnlineMode {
            get {
                return ResourceManager.GetString("OpenListWindow_OnlineMode", resourceCulture);
            }
        }

        public static string OpenListWindow_OnlineParts {
            get {
                return ResourceManager.GetString("OpenListWindow_OnlineParts", resourceCulture);
            }
        }

        public static string OpenListWindow_Open {
            get {
                return ResourceManager.GetString("OpenListWindow_Open", resourceCulture);
            }
        }

        public static string OpenListWindow_tabPartsMode_Header {
            get {
                return ResourceManager.GetString("OpenListWindow_tabPartsMode_Header", resourceCulture);
            }
        }

        public static string OtherGenreBrick {
            get {
                return ResourceManager.GetString("OtherGenreBrick", resourceCulture);
            }
        }

        public static string OtherGenreCarModel {
            get {
                return ResourceManager.GetString("OtherGenreCarModel", resourceCulture);
            }
        }

        public static string OtherGenreConcrete {
            get {
                return ResourceManager.GetString("OtherGenreConcrete", resourceCulture);
            }
        }

        public static string OtherGenreDollModel {
            get {
                return ResourceManager.GetString("OtherGenreDollModel", resourceCulture);
            }
        }

        public static string OtherGenreHinge {
            get {
                return ResourceManager.GetString("OtherGenreHinge", resourceCulture);
            }
        }

        public static string OtherGenreLABRICO {
            get {
                return ResourceManager.GetString("OtherGenreLABRICO", resourceCulture);
            }
        }

        public static string OtherGenreLABRICOIRON {
            get {
                return ResourceManager.GetString("OtherGenreLABRICOIRON", resourceCulture);
            }
        }

        public static string OtherGenreMetallicMaterial {
            get {
                return ResourceManager.GetString("OtherGenreMetallicMaterial", resourceCulture);
            }
        }

        public static string OtherGenreTile {
            get {
                return ResourceManager.GetString("OtherGenreTile", resourceCulture);
            }
        }

        public static string PaintAggregateList_grdHeader_Area {
            get {
                return ResourceManager.GetString("PaintAggregateList_grdHeader_Area", resourceCulture);
            }
        }

        public static string PaintAggregateList_grdHeader_Details {
            get {
                return ResourceManager.GetString("PaintAggregateList_grdHeader_Details", resourceCulture);
            }
        }

        public static string PaintAggregateList_grdHeader_Name {
            get {
                return ResourceManager.GetString("PaintAggregateList_grdHeader_Name", resourceCulture);
            }
        }

        public static string PaintAggregateList_labelHeadder {
            get {
                return ResourceManager.GetString("PaintAggregateList_labelHeadder", resourceCulture);
            }
        }

        public static string PaintAggregateListItem_labelCost {
            get {
                return ResourceManager.GetString("PaintAggregateListItem_labelCost", resourceCulture);
            }
        }

        public static string PaintAggregateListItem_labelInfo {
            get {
                return ResourceManager.GetString("PaintAggregateListItem_labelInfo", resourceCulture);
            }
        }

        public static string PaintAggregateListItem_labelName {
            get {
                return ResourceManager.GetString("PaintAggregateListItem_labelName", resourceCulture);
            }
        }

        public static string PaintAggregateListItem_labelNum {
            get {
                return ResourceManager.GetString("PaintAggregateListItem_labelNum", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ButtonCancel", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ButtonOk {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ButtonOk", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ButtonOkContinue {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ButtonOkContinue", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ErrorMsg {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ErrorMsg", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ErrorMsg_AreaLowerLimit {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ErrorMsg_AreaLowerLimit", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ErrorMsg_AreaUpperLimit {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ErrorMsg_AreaUpperLimit", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ErrorMsg_CapacityLowerLimit {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ErrorMsg_CapacityLowerLimit", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_ErrorMsg_PriceLowerLimit {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_ErrorMsg_PriceLowerLimit", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Lbl_Area {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Lbl_Area", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Lbl_Capacity {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Lbl_Capacity", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Lbl_PaintName {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Lbl_PaintName", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Lbl_Price {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Lbl_Price", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Lbl_Yen {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Lbl_Yen", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Regist {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Regist", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Title {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Title", resourceCulture);
            }
        }

        public static string PaintInfoEditWindow_Update {
            get {
                return ResourceManager.GetString("PaintInfoEditWindow_Update", resourceCulture);
            }
        }

        public static string PaintModeDeleteProductImageTtipTxt {
            get {
                return ResourceManager.GetString("PaintModeDeleteProductImageTtipTxt", resourceCulture);
            }
        }

        public static string PaintModeSelectProductImageTtipTxt {
            get {
                return ResourceManager.GetString("PaintModeSelectProductImageTtipTxt", resourceCulture);
            }
        }

        public static string PaintsEditWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("PaintsEditWindow_ButtonCancel", resourceCulture);
            }
        }

        public static string PaintsEditWindow_ButtonOk {
            get {
                return ResourceManager.GetString("PaintsEditWindow_ButtonOk", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_BrandName {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_BrandName", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_MakerName {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_MakerName", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_PaintEffect {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_PaintEffect", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_PaintName {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_PaintName", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_ProductImage {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_ProductImage", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_ProductURL {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_ProductURL", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Lbl_Remarks {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Lbl_Remarks", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Regist {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Regist", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TabHeaderColor {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TabHeaderColor", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TabHeaderProdInfo {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TabHeaderProdInfo", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TabHeaderTexture {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TabHeaderTexture", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxAlpha {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxAlpha", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxHSB_BValue {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxHSB_BValue", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxHSB_HValue {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxHSB_HValue", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxHSB_SValue {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxHSB_SValue", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxInfo_Hint {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxInfo_Hint", resourceCulture);
            }
        }

        public static string PaintsEditWindow_textBoxSpec {
            get {
                return ResourceManager.GetString("PaintsEditWindow_textBoxSpec", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TextureItemFill {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TextureItemFill", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TextureItemImg {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TextureItemImg", resourceCulture);
            }
        }

        public static string PaintsEditWindow_TextureItemNo {
            get {
                return ResourceManager.GetString("PaintsEditWindow_TextureItemNo", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Title {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Title", resourceCulture);
            }
        }

        public static string PaintsEditWindow_Update {
            get {
                return ResourceManager.GetString("PaintsEditWindow_Update", resourceCulture);
            }
        }

        public static string PaintSetCreatetextBoxPaintSetHint {
            get {
                return ResourceManager.GetString("PaintSetCreatetextBoxPaintSetHint", resourceCulture);
            }
        }

        public static string PaintSetCreateWindowTitleEdit {
            get {
                return ResourceManager.GetString("PaintSetCreateWindowTitleEdit", resourceCulture);
            }
        }

        public static string PaintSetCreateWindowTitleNew {
            get {
                return ResourceManager.GetString("PaintSetCreateWindowTitleNew", resourceCulture);
            }
        }

        public static string PartsName_DefaultString {
            get {
                return ResourceManager.GetString("PartsName_DefaultString", resourceCulture);
            }
        }

        public static string PrinterWindow_0001 {
            get {
                return ResourceManager.GetString("PrinterWindow_0001", resourceCulture);
            }
        }

        public static string PrinterWindow_Adjust_Drawing {
            get {
                return ResourceManager.GetString("PrinterWindow_Adjust_Drawing", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_001 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_001", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_002 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_002", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_003 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_003", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_004 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_004", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_005 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_005", resourceCulture);
            }
        }

        public static string PrinterWindow_AdjustHelp_006 {
            get {
                return ResourceManager.GetString("PrinterWindow_AdjustHelp_006", resourceCulture);
            }
        }

        public static string PrinterWindow_button3DPrintCameraLeft {
            get {
                return ResourceManager.GetString("PrinterWindow_button3DPrintCameraLeft", resourceCulture);
            }
        }

        public static string PrinterWindow_button3DPrintCameraNormal {
            get {
                return ResourceManager.GetString("PrinterWindow_button3DPrintCameraNormal", resourceCulture);
            }
        }

        public static string PrinterWindow_button3DPrintCameraRight {
            get {
                return ResourceManager.GetString("PrinterWindow_button3DPrintCameraRight", resourceCulture);
            }
        }

        public static string PrinterWindow_buttonClose {
            get {
                return ResourceManager.GetString("PrinterWindow_buttonClose", resourceCulture);
            }
        }

        public static string PrinterWindow_buttonModeSelect {
            get {
                return ResourceManager.GetString("PrinterWindow_buttonModeSelect", resourceCulture);
            }
        }

        public static string PrinterWindow_buttonModeTreeViews {
            get {
                return ResourceManager.GetString("PrinterWindow_buttonModeTreeViews", resourceCulture);
            }
        }

        public static string PrinterWindow_buttonReset3DView {
            get {
                return ResourceManager.GetString("PrinterWindow_buttonReset3DView", resourceCulture);
            }
        }

        public static string PrinterWindow_panel3dCameraSettingCondition {
            get {
                return ResourceManager.GetString("PrinterWindow_panel3dCameraSettingCondition", resourceCulture);
            }
        }

        public static string PrinterWindow_PrintModeTitle {
            get {
                return ResourceManager.GetString("PrinterWindow_PrintModeTitle", resourceCulture);
            }
        }

        public static string PrinterWindow_textBlockPrintPages {
            get {
                return ResourceManager.GetString("PrinterWindow_textBlockPrintPages", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_Camera {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_Camera", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_CameraLeft {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_CameraLeft", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_CameraRight {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_CameraRight", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_FrontView {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_FrontView", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_RightView {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_RightView", resourceCulture);
            }
        }

        public static string PrinterWindow_ThreeViewImage_TopView {
            get {
                return ResourceManager.GetString("PrinterWindow_ThreeViewImage_TopView", resourceCulture);
            }
        }

        public static string PrinterWindow_Title {
            get {
                return ResourceManager.GetString("PrinterWindow_Title", resourceCulture);
            }
        }

        public static string PrinterWindowFailedPrint {
            get {
                return ResourceManager.GetString("PrinterWindowFailedPrint", resourceCulture);
            }
        }

        public static string PrinterWindowSelectPrinter {
            get {
                return ResourceManager.GetString("PrinterWindowSelectPrinter", resourceCulture);
            }
        }

        public static string PrintWidowPrintSuccss {
            get {
                return ResourceManager.GetString("PrintWidowPrintSuccss", resourceCulture);
            }
        }

        public static string ProductInfoWindow_TabLicenseAgreement_Header {
            get {
                return ResourceManager.GetString("ProductInfoWindow_TabLicenseAgreement_Header", resourceCulture);
            }
        }

        public static string ProductInfoWindow_TabLicenseInfo_Header {
            get {
                return ResourceManager.GetString("ProductInfoWindow_TabLicenseInfo_Header", resourceCulture);
            }
        }

        public static string ProductInfoWindow_TabSystemInfo_Header {
            get {
                return ResourceManager.GetString("ProductInfoWindow_TabSystemInfo_Header", resourceCulture);
            }
        }

        public static string ProductInfoWindow_TabVersionInfo_Header {
            get {
                return ResourceManager.GetString("ProductInfoWindow_TabVersionInfo_Header", resourceCulture);
            }
        }

        public static string ProductInfoWindow_Title {
            get {
                return ResourceManager.GetString("ProductInfoWindow_Title", resourceCulture);
            }
        }

        public static string ProgressWindow_Title {
            get {
                return ResourceManager.GetString("ProgressWindow_Title", resourceCulture);
            }
        }

        public static string ProgressWindowbuttonCancel {
            get {
                return ResourceManager.GetString("ProgressWindowbuttonCancel", resourceCulture);
            }
        }

        public static string ProgressWindowtextBlock1 {
            get {
                return ResourceManager.GetString("ProgressWindowtextBlock1", resourceCulture);
            }
        }

        public static string RegistVer1WindowTxtblockRun2 {
            get {
                return ResourceManager.GetString("RegistVer1WindowTxtblockRun2", resourceCulture);
            }
        }

        public static string RegistVer1WindowTxtblockRun3 {
            get {
                return ResourceManager.GetString("RegistVer1WindowTxtblockRun3", resourceCulture);
            }
        }

        public static string RegistVer2WindowTxtblockRun2 {
            get {
                return ResourceManager.GetString("RegistVer2WindowTxtblockRun2", resourceCulture);
            }
        }

        public static string RegistVer2WindowTxtblockRun3 {
            get {
                return ResourceManager.GetString("RegistVer2WindowTxtblockRun3", resourceCulture);
            }
        }

        public static string RegistWindow_MsgInformation {
            get {
                return ResourceManager.GetString("RegistWindow_MsgInformation", resourceCulture);
            }
        }

        public static string RegistWindow_MsgLicensePeriod {
            get {
                return ResourceManager.GetString("RegistWindow_MsgLicensePeriod", resourceCulture);
            }
        }

        public static string RegistWindow_MsgUpgrade {
            get {
                return ResourceManager.GetString("RegistWindow_MsgUpgrade", resourceCulture);
            }
        }

        public static string RegistWindowmsgInputChkAuthentication {
            get {
                return ResourceManager.GetString("RegistWindowmsgInputChkAuthentication", resourceCulture);
            }
        }

        public static string RegistWindowmsgInputChkNameEmpty {
            get {
                return ResourceManager.GetString("RegistWindowmsgInputChkNameEmpty", resourceCulture);
            }
        }

        public static string RegistWindowmsgLicenseSuccess {
            get {
                return ResourceManager.GetString("RegistWindowmsgLicenseSuccess", resourceCulture);
            }
        }

        public static string RegistWindowNgMgs {
            get {
                return ResourceManager.GetString("RegistWindowNgMgs", resourceCulture);
            }
        }

        public static string RegistWindowVer3MsgIllegalDate {
            get {
                return ResourceManager.GetString("RegistWindowVer3MsgIllegalDate", resourceCulture);
            }
        }

        public static string RemarksSetLeftRightParts_Left {
            get {
                return ResourceManager.GetString("RemarksSetLeftRightParts_Left", resourceCulture);
            }
        }

        public static string RemarksSetLeftRightParts_Right {
            get {
                return ResourceManager.GetString("RemarksSetLeftRightParts_Right", resourceCulture);
            }
        }

        public static string RemarksSetSameTwoParts {
            get {
                return ResourceManager.GetString("RemarksSetSameTwoParts", resourceCulture);
            }
        }

        public static string RemarksSetTopBottomParts_Bottom {
            get {
                return ResourceManager.GetString("RemarksSetTopBottomParts_Bottom", resourceCulture);
            }
        }

        public static string RemarksSetTopBottomParts_Top {
            get {
                return ResourceManager.GetString("RemarksSetTopBottomParts_Top", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiAngle1 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiAngle1", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiAngle2 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiAngle2", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiAngle3 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiAngle3", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiAngle4 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiAngle4", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiChannel1 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiChannel1", resourceCulture);
            }
        }

        public static string ResName_diyMatAlumiChannel2 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiChannel2", resourceCulture);
            }
        }
    }
}
