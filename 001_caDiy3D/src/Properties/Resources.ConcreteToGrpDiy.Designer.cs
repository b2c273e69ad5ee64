namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string ConcreteBaseStone90 {
            get {
                return ResourceManager.GetString("ConcreteBaseStone90", resourceCulture);
            }
        }
        
        public static string ConcreteBaseStonePaddle150 {
            get {
                return ResourceManager.GetString("ConcreteBaseStonePaddle150", resourceCulture);
            }
        }
        
        public static string ConcreteBaseStonePaddle240 {
            get {
                return ResourceManager.GetString("ConcreteBaseStonePaddle240", resourceCulture);
            }
        }
        
        public static string ConcreteFenceBlock250 {
            get {
                return ResourceManager.GetString("ConcreteFenceBlock250", resourceCulture);
            }
        }
        
        public static string ConcreteFenceBlock450 {
            get {
                return ResourceManager.GetString("ConcreteFenceBlock450", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight10Common {
            get {
                return ResourceManager.GetString("ConcreteLightweight10Common", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight10Half {
            get {
                return ResourceManager.GetString("ConcreteLightweight10Half", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight10Other {
            get {
                return ResourceManager.GetString("ConcreteLightweight10Other", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight10Thin {
            get {
                return ResourceManager.GetString("ConcreteLightweight10Thin", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight12Common {
            get {
                return ResourceManager.GetString("ConcreteLightweight12Common", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight12Half {
            get {
                return ResourceManager.GetString("ConcreteLightweight12Half", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight12Thin {
            get {
                return ResourceManager.GetString("ConcreteLightweight12Thin", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight15Common {
            get {
                return ResourceManager.GetString("ConcreteLightweight15Common", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight15Half {
            get {
                return ResourceManager.GetString("ConcreteLightweight15Half", resourceCulture);
            }
        }
        
        public static string ConcreteLightweight15Thin {
            get {
                return ResourceManager.GetString("ConcreteLightweight15Thin", resourceCulture);
            }
        }
        
        public static string CustomMessageBox_0001 {
            get {
                return ResourceManager.GetString("CustomMessageBox_0001", resourceCulture);
            }
        }
        
        public static string CustomMessageBox_0002 {
            get {
                return ResourceManager.GetString("CustomMessageBox_0002", resourceCulture);
            }
        }
        
        public static string CustomMessageBox_MsgConfirmContent {
            get {
                return ResourceManager.GetString("CustomMessageBox_MsgConfirmContent", resourceCulture);
            }
        }
        
        public static string CustomMessageBox_TextMessage {
            get {
                return ResourceManager.GetString("CustomMessageBox_TextMessage", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_App_Description0 {
            get {
                return ResourceManager.GetString("CustomTweetDialog_App_Description0", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_App_Description1 {
            get {
                return ResourceManager.GetString("CustomTweetDialog_App_Description1", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_App_Description2 {
            get {
                return ResourceManager.GetString("CustomTweetDialog_App_Description2", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_AuthenticationApp {
            get {
                return ResourceManager.GetString("CustomTweetDialog_AuthenticationApp", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_AuthenticationPin {
            get {
                return ResourceManager.GetString("CustomTweetDialog_AuthenticationPin", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ButtonCancel {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ButtonCancel", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ButtonLogOut {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ButtonLogOut", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ButtonOK {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ButtonOK", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_HashTag {
            get {
                return ResourceManager.GetString("CustomTweetDialog_HashTag", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Hint_PINcode {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Hint_PINcode", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Hint_TweetText {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Hint_TweetText", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_LabelPINcodeAuthNG {
            get {
                return ResourceManager.GetString("CustomTweetDialog_LabelPINcodeAuthNG", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_LabelPINCodeAuthOK {
            get {
                return ResourceManager.GetString("CustomTweetDialog_LabelPINCodeAuthOK", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Msg_DisplayPosition {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Msg_DisplayPosition", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Msg_Failed {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Msg_Failed", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Msg_TooLong {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Msg_TooLong", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_Title {
            get {
                return ResourceManager.GetString("CustomTweetDialog_Title", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ToolTip_Account {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ToolTip_Account", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ToolTip_LogOut {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ToolTip_LogOut", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_ToolTip_Settings {
            get {
                return ResourceManager.GetString("CustomTweetDialog_ToolTip_Settings", resourceCulture);
            }
        }
        
        public static string CustomTweetDialog_URL_Description {
            get {
                return ResourceManager.GetString("CustomTweetDialog_URL_Description", resourceCulture);
            }
        }
        
        public static string CutAggregateListcolHeadKind {
            get {
                return ResourceManager.GetString("CutAggregateListcolHeadKind", resourceCulture);
            }
        }
        
        public static string CutAggregateListcolHeadQty {
            get {
                return ResourceManager.GetString("CutAggregateListcolHeadQty", resourceCulture);
            }
        }
        
        public static string CutAggregateListcolHeadSubtotal {
            get {
                return ResourceManager.GetString("CutAggregateListcolHeadSubtotal", resourceCulture);
            }
        }
        
        public static string CutAggregateListcolHeadUnitPrice {
            get {
                return ResourceManager.GetString("CutAggregateListcolHeadUnitPrice", resourceCulture);
            }
        }
        
        public static string CutAggregateListColhHeadSize {
            get {
                return ResourceManager.GetString("CutAggregateListColhHeadSize", resourceCulture);
            }
        }
        
        public static string CutAggregateListGrandTotal {
            get {
                return ResourceManager.GetString("CutAggregateListGrandTotal", resourceCulture);
            }
        }
        
        public static string CutAggregateListItem_labelCost {
            get {
                return ResourceManager.GetString("CutAggregateListItem_labelCost", resourceCulture);
            }
        }
        
        public static string CutAggregateListItem_labelNum {
            get {
                return ResourceManager.GetString("CutAggregateListItem_labelNum", resourceCulture);
            }
        }
        
        public static string CutAggregateListItem_labelType {
            get {
                return ResourceManager.GetString("CutAggregateListItem_labelType", resourceCulture);
            }
        }
        
        public static string CutAggregateListItem_textBoxUnitPrice {
            get {
                return ResourceManager.GetString("CutAggregateListItem_textBoxUnitPrice", resourceCulture);
            }
        }
        
        public static string CutAggregateListlabelHeadder {
            get {
                return ResourceManager.GetString("CutAggregateListlabelHeadder", resourceCulture);
            }
        }
        
        public static string CutAggregateListtextBlockTotalCost {
            get {
                return ResourceManager.GetString("CutAggregateListtextBlockTotalCost", resourceCulture);
            }
        }
        
        public static string CutBaseCommentAddComment {
            get {
                return ResourceManager.GetString("CutBaseCommentAddComment", resourceCulture);
            }
        }
        
        public static string CutBaseCommenttextBlockComment {
            get {
                return ResourceManager.GetString("CutBaseCommenttextBlockComment", resourceCulture);
            }
        }
        
        public static string CutBaseNewPagetxtBlockPageBreak {
            get {
                return ResourceManager.GetString("CutBaseNewPagetxtBlockPageBreak", resourceCulture);
            }
        }
        
        public static string CutBasePrintPageError {
            get {
                return ResourceManager.GetString("CutBasePrintPageError", resourceCulture);
            }
        }
        
        public static string CutListManager_UnpaintedMat {
            get {
                return ResourceManager.GetString("CutListManager_UnpaintedMat", resourceCulture);
            }
        }
        
        public static string CutListManagerMoveMsg {
            get {
                return ResourceManager.GetString("CutListManagerMoveMsg", resourceCulture);
            }
        }
        
        public static string CutListManagerMoveMsgTtl {
            get {
                return ResourceManager.GetString("CutListManagerMoveMsgTtl", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindow_buttonClose {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindow_buttonClose", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDesign {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDesign", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDesign_Large {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDesign_Large", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDesign_Medium {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDesign_Medium", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDesign_NotPrint {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDesign_NotPrint", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDesign_Small {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDesign_Small", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDisp {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDisp", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowDispItemALL {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowDispItemALL", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowNextPage {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowNextPage", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowPrevPage {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowPrevPage", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowPrint {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowPrint", resourceCulture);
            }
        }
        
        public static string CutListPrintPreviewWindowTitle {
            get {
                return ResourceManager.GetString("CutListPrintPreviewWindowTitle", resourceCulture);
            }
        }
        
        public static string CutPartsCommentEditDialog_Title {
            get {
                return ResourceManager.GetString("CutPartsCommentEditDialog_Title", resourceCulture);
            }
        }
        
        public static string DisplayedNewsScreen {
            get {
                return ResourceManager.GetString("DisplayedNewsScreen", resourceCulture);
            }
        }
        
        public static string DiyMaterialThickness {
            get {
                return ResourceManager.GetString("DiyMaterialThickness", resourceCulture);
            }
        }
        
        public static string DiyMeshName {
            get {
                return ResourceManager.GetString("DiyMeshName", resourceCulture);
            }
        }
        
        public static string DiyMeshPitchName {
            get {
                return ResourceManager.GetString("DiyMeshPitchName", resourceCulture);
            }
        }
        
        public static string DollAdult170 {
            get {
                return ResourceManager.GetString("DollAdult170", resourceCulture);
            }
        }
        
        public static string DollBaby100 {
            get {
                return ResourceManager.GetString("DollBaby100", resourceCulture);
            }
        }
        
        public static string DollChild130 {
            get {
                return ResourceManager.GetString("DollChild130", resourceCulture);
            }
        }
        
        public static string DollSittingAdult170 {
            get {
                return ResourceManager.GetString("DollSittingAdult170", resourceCulture);
            }
        }
        
        public static string DollSittingBaby100 {
            get {
                return ResourceManager.GetString("DollSittingBaby100", resourceCulture);
            }
        }
        
        public static string DollSittingChild130 {
            get {
                return ResourceManager.GetString("DollSittingChild130", resourceCulture);
            }
        }
        
        public static string DrawingPartsAddWindow_ButtonAddPartsToFloor {
            get {
                return ResourceManager.GetString("DrawingPartsAddWindow_ButtonAddPartsToFloor", resourceCulture);
            }
        }
        
        public static string DrawingPartsAddWindow_ButtonClose {
            get {
                return ResourceManager.GetString("DrawingPartsAddWindow_ButtonClose", resourceCulture);
            }
        }
        
        public static string DrawingPartsWindow_Title {
            get {
                return ResourceManager.GetString("DrawingPartsWindow_Title", resourceCulture);
            }
        }
        
        public static string EditDiyMatWindowHeight {
            get {
                return ResourceManager.GetString("EditDiyMatWindowHeight", resourceCulture);
            }
        }
        
        public static string EditDiyMatWindowThickness {
            get {
                return ResourceManager.GetString("EditDiyMatWindowThickness", resourceCulture);
            }
        }
        
        public static string EditDiyMatWindowWidth {
            get {
                return ResourceManager.GetString("EditDiyMatWindowWidth", resourceCulture);
            }
        }
        
        public static string EditStdcboItemGLTmbr {
            get {
                return ResourceManager.GetString("EditStdcboItemGLTmbr", resourceCulture);
            }
        }
        
        public static string EditStdcboItemIronA {
            get {
                return ResourceManager.GetString("EditStdcboItemIronA", resourceCulture);
            }
        }
        
        public static string EditStdcboItemKimoku {
            get {
                return ResourceManager.GetString("EditStdcboItemKimoku", resourceCulture);
            }
        }
        
        public static string EditStdCboItemsNashi {
            get {
                return ResourceManager.GetString("EditStdCboItemsNashi", resourceCulture);
            }
        }
        
        public static string EditStdcboItemVeneer {
            get {
                return ResourceManager.GetString("EditStdcboItemVeneer", resourceCulture);
            }
        }
        
        public static string ePreCut {
            get {
                return ResourceManager.GetString("ePreCut", resourceCulture);
            }
        }
        
        public static string EPreCutServicebuttonClose {
            get {
                return ResourceManager.GetString("EPreCutServicebuttonClose", resourceCulture);
            }
        }
        
        public static string EPreCutServiceCuttingCharge {
            get {
                return ResourceManager.GetString("EPreCutServiceCuttingCharge", resourceCulture);
            }
        }
        
        public static string EPreCutServiceLblRefInfo {
            get {
                return ResourceManager.GetString("EPreCutServiceLblRefInfo", resourceCulture);
            }
        }
        
        public static string EPreCutServiceLblRefPrice {
            get {
                return ResourceManager.GetString("EPreCutServiceLblRefPrice", resourceCulture);
            }
        }
        
        public static string EPreCutServiceTitle {
            get {
                return ResourceManager.GetString("EPreCutServiceTitle", resourceCulture);
            }
        }
        
        public static string ErrorDatImportFailed {
            get {
                return ResourceManager.GetString("ErrorDatImportFailed", resourceCulture);
            }
        }
        
        public static string EstimateList_DataDesign {
            get {
                return ResourceManager.GetString("EstimateList_DataDesign", resourceCulture);
            }
        }
        
        public static string EstimateList_textBlockTotalCost {
            get {
                return ResourceManager.GetString("EstimateList_textBlockTotalCost", resourceCulture);
            }
        }
        
        public static string EstimateList_Time {
            get {
                return ResourceManager.GetString("EstimateList_Time", resourceCulture);
            }
        }
        
        public static string EstimateListHeaderItem {
            get {
                return ResourceManager.GetString("EstimateListHeaderItem", resourceCulture);
            }
        }
        
        public static string EstimateListHeaderPrice {
            get {
                return ResourceManager.GetString("EstimateListHeaderPrice", resourceCulture);
            }
        }
        
        public static string EstimateListHeaderQty {
            get {
                return ResourceManager.GetString("EstimateListHeaderQty", resourceCulture);
            }
        }
        
        public static string EstimateListHeaderSubTotal {
            get {
                return ResourceManager.GetString("EstimateListHeaderSubTotal", resourceCulture);
            }
        }
        
        public static string EstimateListItemlabelUnitPrice {
            get {
                return ResourceManager.GetString("EstimateListItemlabelUnitPrice", resourceCulture);
            }
        }
        
        public static string EstimateListShippingCost {
            get {
                return ResourceManager.GetString("EstimateListShippingCost", resourceCulture);
            }
        }
        
        public static string EstimateListTotalCost {
            get {
                return ResourceManager.GetString("EstimateListTotalCost", resourceCulture);
            }
        }
        
        public static string ExportFileNotExist {
            get {
                return ResourceManager.GetString("ExportFileNotExist", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonCancelAR {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonCancelAR", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonCancelImage {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonCancelImage", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonCancelSTL {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonCancelSTL", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonPrintARMarker {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonPrintARMarker", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonSave {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonSave", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonSaveAR {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonSaveAR", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonSaveImage {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonSaveImage", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonSaveMR {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonSaveMR", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonSaveSTL {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonSaveSTL", resourceCulture);
            }
        }
        
        public static string ExportWindow_ButtonTrancSaveAR {
            get {
                return ResourceManager.GetString("ExportWindow_ButtonTrancSaveAR", resourceCulture);
            }
        }
        
        public static string ExportWindow_Code_dlgTitle {
            get {
                return ResourceManager.GetString("ExportWindow_Code_dlgTitle", resourceCulture);
            }
        }
        
        public static string ExportWindow_Code_FileFilter {
            get {
                return ResourceManager.GetString("ExportWindow_Code_FileFilter", resourceCulture);
            }
        }
        
        public static string ExportWindow_Code_FileName {
            get {
                return ResourceManager.GetString("ExportWindow_Code_FileName", resourceCulture);
            }
        }
        
        public static string ExportWindow_Combo_SizeInfo {
            get {
                return ResourceManager.GetString("ExportWindow_Combo_SizeInfo", resourceCulture);
            }
        }
        
        public static string ExportWindow_combo_SpeedInfo {
            get {
                return ResourceManager.GetString("ExportWindow_combo_SpeedInfo", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSizeL {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSizeL", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSizeM {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSizeM", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSizeS {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSizeS", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSpeedH {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSpeedH", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSpeedL {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSpeedL", resourceCulture);
            }
        }
        
        public static string ExportWindow_comboGifSpeedM {
            get {
                return ResourceManager.GetString("ExportWindow_comboGifSpeedM", resourceCulture);
            }
        }
        
        public static string ExportWindow_LabelGIFTweet {
            get {
                return ResourceManager.GetString("ExportWindow_LabelGIFTweet", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp001 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp001", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp002 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp002", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp003 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp003", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp004 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp004", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp005_1 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp005_1", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp005_2 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp005_2", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp006 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp006", resourceCulture);
            }
        }
        
        public static string ExportWindow_MR_Exp007 {
            get {
                return ResourceManager.GetString("ExportWindow_MR_Exp007", resourceCulture);
            }
        }
        
        public static string ExportWindow_MRFileIcon {
            get {
                return ResourceManager.GetString("ExportWindow_MRFileIcon", resourceCulture);
            }
        }
        
        public static string ExportWindow_MRImageIconExp001 {
            get {
                return ResourceManager.GetString("ExportWindow_MRImageIconExp001", resourceCulture);
            }
        }
        
        public static string ExportWindow_MRImageIconExp002 {
            get {
                return ResourceManager.GetString("ExportWindow_MRImageIconExp002", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Export {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Export", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Export_Exp1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Export_Exp1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_FileSave {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_FileSave", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_FileSave_Exp1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_FileSave_Exp1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_FileSave_Exp2 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_FileSave_Exp2", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_FileSave_Exp3 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_FileSave_Exp3", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_FileSave_Exp4 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_FileSave_Exp4", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_ImgIcon_Exp1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_ImgIcon_Exp1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_ImgIcon_Exp2 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_ImgIcon_Exp2", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Info1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Info1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Info2 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Info2", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Info3 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Info3", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Info4 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Info4", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Info5 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Info5", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Marker {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Marker", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Marker_Exp1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Marker_Exp1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabAR_Marker_Exp2 {
            get {
                return ResourceManager.GetString("ExportWindow_TabAR_Marker_Exp2", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabDXF_Info1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabDXF_Info1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabGIFImage_Header {
            get {
                return ResourceManager.GetString("ExportWindow_TabGIFImage_Header", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabGIFImage_Info1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabGIFImage_Info1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabImage_Header {
            get {
                return ResourceManager.GetString("ExportWindow_TabImage_Header", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabImage_Info1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabImage_Info1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabSTL_Info1 {
            get {
                return ResourceManager.GetString("ExportWindow_TabSTL_Info1", resourceCulture);
            }
        }
        
        public static string ExportWindow_TabSTL_Info2 {
            get {
                return ResourceManager.GetString("ExportWindow_TabSTL_Info2", resourceCulture);
            }
        }
        
        public static string ExportWindow_Title {
            get {
                return ResourceManager.GetString("ExportWindow_Title", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_2xLumberFixings {
            get {
                return ResourceManager.GetString("FilterPartsModel_2xLumberFixings", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_ConcreteBlocks {
            get {
                return ResourceManager.GetString("FilterPartsModel_ConcreteBlocks", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_Hardwarelock {
            get {
                return ResourceManager.GetString("FilterPartsModel_Hardwarelock", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_Hinges {
            get {
                return ResourceManager.GetString("FilterPartsModel_Hinges", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_Lattice {
            get {
                return ResourceManager.GetString("FilterPartsModel_Lattice", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_Pinchers {
            get {
                return ResourceManager.GetString("FilterPartsModel_Pinchers", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_PipeConnectors {
            get {
                return ResourceManager.GetString("FilterPartsModel_PipeConnectors", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_SeasonalParts {
            get {
                return ResourceManager.GetString("FilterPartsModel_SeasonalParts", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_SFittings {
            get {
                return ResourceManager.GetString("FilterPartsModel_SFittings", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_SingleTubePipeFittings {
            get {
                return ResourceManager.GetString("FilterPartsModel_SingleTubePipeFittings", resourceCulture);
            }
        }
        
        public static string FilterPartsModel_Tools {
            get {
                return ResourceManager.GetString("FilterPartsModel_Tools", resourceCulture);
            }
        }
        
        public static string GenreInputWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("GenreInputWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string GenreInputWindow_textBoxGenre_hint {
            get {
                return ResourceManager.GetString("GenreInputWindow_textBoxGenre_hint", resourceCulture);
            }
        }
        
        public static string GenreInputWindow_Title {
            get {
                return ResourceManager.GetString("GenreInputWindow_Title", resourceCulture);
            }
        }
        
        public static string GetDeviceCapsWrapperExceptionInputMiss {
            get {
                return ResourceManager.GetString("GetDeviceCapsWrapperExceptionInputMiss", resourceCulture);
            }
        }
        
        public static string glCtrlMouseMoveCapture {
            get {
                return ResourceManager.GetString("glCtrlMouseMoveCapture", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlum_c {
            get {
                return ResourceManager.GetString("grpdiyMatAlum_c", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlum_h {
            get {
                return ResourceManager.GetString("grpdiyMatAlum_h", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlumiAngle {
            get {
                return ResourceManager.GetString("grpdiyMatAlumiAngle", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlumiChannel {
            get {
                return ResourceManager.GetString("grpdiyMatAlumiChannel", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlumiFlatbar {
            get {
                return ResourceManager.GetString("grpdiyMatAlumiFlatbar", resourceCulture);
            }
        }
        
        public static string grpdiyMatAluminiumTube {
            get {
                return ResourceManager.GetString("grpdiyMatAluminiumTube", resourceCulture);
            }
        }
        
        public static string grpdiyMatAlumiPipe {
            get {
                return ResourceManager.GetString("grpdiyMatAlumiPipe", resourceCulture);
            }
        }
    }
}
