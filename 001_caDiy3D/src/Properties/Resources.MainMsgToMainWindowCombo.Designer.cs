namespace caDiy3D.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string mainMsgCopyFailure {
            get {
                return ResourceManager.GetString("mainMsgCopyFailure", resourceCulture);
            }
        }
        
        public static string mainMsgCutFailure {
            get {
                return ResourceManager.GetString("mainMsgCutFailure", resourceCulture);
            }
        }
        
        public static string mainmsgDeflactionHeightEmpty {
            get {
                return ResourceManager.GetString("mainmsgDeflactionHeightEmpty", resourceCulture);
            }
        }
        
        public static string mainmsgDeflactionLengthEmpty {
            get {
                return ResourceManager.GetString("mainmsgDeflactionLengthEmpty", resourceCulture);
            }
        }
        
        public static string mainmsgDeflactionWeightEmpty {
            get {
                return ResourceManager.GetString("mainmsgDeflactionWeightEmpty", resourceCulture);
            }
        }
        
        public static string mainmsgDeflactionWidthEmpty {
            get {
                return ResourceManager.GetString("mainmsgDeflactionWidthEmpty", resourceCulture);
            }
        }
        
        public static string mainmsgdeletePolygon {
            get {
                return ResourceManager.GetString("mainmsgdeletePolygon", resourceCulture);
            }
        }
        
        public static string mainmsgdialogPrt {
            get {
                return ResourceManager.GetString("mainmsgdialogPrt", resourceCulture);
            }
        }
        
        public static string mainmsgDropAdd {
            get {
                return ResourceManager.GetString("mainmsgDropAdd", resourceCulture);
            }
        }
        
        public static string mainmsgduplicateIntegrate {
            get {
                return ResourceManager.GetString("mainmsgduplicateIntegrate", resourceCulture);
            }
        }
        
        public static string mainmsgEditAllSelectObjectEmpty {
            get {
                return ResourceManager.GetString("mainmsgEditAllSelectObjectEmpty", resourceCulture);
            }
        }
        
        public static string mainmsgFileBackup {
            get {
                return ResourceManager.GetString("mainmsgFileBackup", resourceCulture);
            }
        }
        
        public static string mainmsgFileBackupRecoverFailed {
            get {
                return ResourceManager.GetString("mainmsgFileBackupRecoverFailed", resourceCulture);
            }
        }
        
        public static string mainmsgFileHistoryfileNotFound {
            get {
                return ResourceManager.GetString("mainmsgFileHistoryfileNotFound", resourceCulture);
            }
        }
        
        public static string mainmsgFileLockError {
            get {
                return ResourceManager.GetString("mainmsgFileLockError", resourceCulture);
            }
        }
        
        public static string mainmsgFileOverwrite {
            get {
                return ResourceManager.GetString("mainmsgFileOverwrite", resourceCulture);
            }
        }
        
        public static string mainmsgFileReadonly {
            get {
                return ResourceManager.GetString("mainmsgFileReadonly", resourceCulture);
            }
        }
        
        public static string mainmsgFileSaveLocationError {
            get {
                return ResourceManager.GetString("mainmsgFileSaveLocationError", resourceCulture);
            }
        }
        
        public static string mainmsgFileSaveMyDocument {
            get {
                return ResourceManager.GetString("mainmsgFileSaveMyDocument", resourceCulture);
            }
        }
        
        public static string mainmsgFileSaveRestriction {
            get {
                return ResourceManager.GetString("mainmsgFileSaveRestriction", resourceCulture);
            }
        }
        
        public static string mainmsgFileSTLSave {
            get {
                return ResourceManager.GetString("mainmsgFileSTLSave", resourceCulture);
            }
        }
        
        public static string mainmsgFldrDelete {
            get {
                return ResourceManager.GetString("mainmsgFldrDelete", resourceCulture);
            }
        }
        
        public static string mainmsgFldrDeleteSngObj {
            get {
                return ResourceManager.GetString("mainmsgFldrDeleteSngObj", resourceCulture);
            }
        }
        
        public static string mainmsgFldrEmptyState {
            get {
                return ResourceManager.GetString("mainmsgFldrEmptyState", resourceCulture);
            }
        }
        
        public static string mainmsgFldrGrouping {
            get {
                return ResourceManager.GetString("mainmsgFldrGrouping", resourceCulture);
            }
        }
        
        public static string mainmsgFldrLockState {
            get {
                return ResourceManager.GetString("mainmsgFldrLockState", resourceCulture);
            }
        }
        
        public static string mainmsgFldrNameDuplicate {
            get {
                return ResourceManager.GetString("mainmsgFldrNameDuplicate", resourceCulture);
            }
        }
        
        public static string mainmsgFldrNameEmpty {
            get {
                return ResourceManager.GetString("mainmsgFldrNameEmpty", resourceCulture);
            }
        }
        
        public static string mainmsggallerybadmodel {
            get {
                return ResourceManager.GetString("mainmsggallerybadmodel", resourceCulture);
            }
        }
        
        public static string mainMsgHelpReplacement {
            get {
                return ResourceManager.GetString("mainMsgHelpReplacement", resourceCulture);
            }
        }
        
        public static string mainmsgLanguageChange {
            get {
                return ResourceManager.GetString("mainmsgLanguageChange", resourceCulture);
            }
        }
        
        public static string mainmsgmnuNotOverlaped {
            get {
                return ResourceManager.GetString("mainmsgmnuNotOverlaped", resourceCulture);
            }
        }
        
        public static string mainmsgmnuOverLaped {
            get {
                return ResourceManager.GetString("mainmsgmnuOverLaped", resourceCulture);
            }
        }
        
        public static string mainmsgOpenGlVersionMismatch {
            get {
                return ResourceManager.GetString("mainmsgOpenGlVersionMismatch", resourceCulture);
            }
        }
        
        public static string mainMsgPasteFailure {
            get {
                return ResourceManager.GetString("mainMsgPasteFailure", resourceCulture);
            }
        }
        
        public static string mainmsgPrintRestriction {
            get {
                return ResourceManager.GetString("mainmsgPrintRestriction", resourceCulture);
            }
        }
        
        public static string mainMsgPrintScreenKey_Push {
            get {
                return ResourceManager.GetString("mainMsgPrintScreenKey_Push", resourceCulture);
            }
        }
        
        public static string mainmsgPrintselObject {
            get {
                return ResourceManager.GetString("mainmsgPrintselObject", resourceCulture);
            }
        }
        
        public static string mainmsgPutFigCopyNoObject {
            get {
                return ResourceManager.GetString("mainmsgPutFigCopyNoObject", resourceCulture);
            }
        }
        
        public static string mainmsgrbnButtonEditDelete {
            get {
                return ResourceManager.GetString("mainmsgrbnButtonEditDelete", resourceCulture);
            }
        }
        
        public static string mainmsgTtlConf {
            get {
                return ResourceManager.GetString("mainmsgTtlConf", resourceCulture);
            }
        }
        
        public static string mainmsgTtlDeflaction {
            get {
                return ResourceManager.GetString("mainmsgTtlDeflaction", resourceCulture);
            }
        }
        
        public static string mainmsgTtlFldrCheck {
            get {
                return ResourceManager.GetString("mainmsgTtlFldrCheck", resourceCulture);
            }
        }
        
        public static string mainmsgTtlfldrDelete {
            get {
                return ResourceManager.GetString("mainmsgTtlfldrDelete", resourceCulture);
            }
        }
        
        public static string mainObjectAddStdDiyToolTip {
            get {
                return ResourceManager.GetString("mainObjectAddStdDiyToolTip", resourceCulture);
            }
        }
        
        public static string mainPainbuttonPaintSetEditTtl {
            get {
                return ResourceManager.GetString("mainPainbuttonPaintSetEditTtl", resourceCulture);
            }
        }
        
        public static string mainPaintbuttonPaintSetDeleteCnfMsg {
            get {
                return ResourceManager.GetString("mainPaintbuttonPaintSetDeleteCnfMsg", resourceCulture);
            }
        }
        
        public static string mainPaintbuttonPaintSetDeleteTtl {
            get {
                return ResourceManager.GetString("mainPaintbuttonPaintSetDeleteTtl", resourceCulture);
            }
        }
        
        public static string mainPaintcomboBoxPaintSetTtl {
            get {
                return ResourceManager.GetString("mainPaintcomboBoxPaintSetTtl", resourceCulture);
            }
        }
        
        public static string mainPaintComboItemID {
            get {
                return ResourceManager.GetString("mainPaintComboItemID", resourceCulture);
            }
        }
        
        public static string mainPaintInitPaintName {
            get {
                return ResourceManager.GetString("mainPaintInitPaintName", resourceCulture);
            }
        }
        
        public static string mainPaintInitPaintSetName {
            get {
                return ResourceManager.GetString("mainPaintInitPaintSetName", resourceCulture);
            }
        }
        
        public static string mainPaintLblPaintSet {
            get {
                return ResourceManager.GetString("mainPaintLblPaintSet", resourceCulture);
            }
        }
        
        public static string mainPaintMaxPaintSet {
            get {
                return ResourceManager.GetString("mainPaintMaxPaintSet", resourceCulture);
            }
        }
        
        public static string mainPaintMaxPaintSetExceed {
            get {
                return ResourceManager.GetString("mainPaintMaxPaintSetExceed", resourceCulture);
            }
        }
        
        public static string mainPaintSetSaveCnfMsg {
            get {
                return ResourceManager.GetString("mainPaintSetSaveCnfMsg", resourceCulture);
            }
        }
        
        public static string mainPaintSetSaveMsg {
            get {
                return ResourceManager.GetString("mainPaintSetSaveMsg", resourceCulture);
            }
        }
        
        public static string mainPainttbButtonPaintSetSave {
            get {
                return ResourceManager.GetString("mainPainttbButtonPaintSetSave", resourceCulture);
            }
        }
        
        public static string mainPainttbButtonPaintSetSaveTtl {
            get {
                return ResourceManager.GetString("mainPainttbButtonPaintSetSaveTtl", resourceCulture);
            }
        }
        
        public static string mainPainttbButtonPaintSetSaveTtlTitle {
            get {
                return ResourceManager.GetString("mainPainttbButtonPaintSetSaveTtlTitle", resourceCulture);
            }
        }
        
        public static string mainPartsAddComboItemnewgenre {
            get {
                return ResourceManager.GetString("mainPartsAddComboItemnewgenre", resourceCulture);
            }
        }
        
        public static string mainPlanFigAddFolderDummyFldr {
            get {
                return ResourceManager.GetString("mainPlanFigAddFolderDummyFldr", resourceCulture);
            }
        }
        
        public static string mainPrinterSettingError {
            get {
                return ResourceManager.GetString("mainPrinterSettingError", resourceCulture);
            }
        }
        
        public static string mainrbnButtonHelpPDFOpenFailedMsg {
            get {
                return ResourceManager.GetString("mainrbnButtonHelpPDFOpenFailedMsg", resourceCulture);
            }
        }
        
        public static string mainRbtPlayAutoClick {
            get {
                return ResourceManager.GetString("mainRbtPlayAutoClick", resourceCulture);
            }
        }
        
        public static string mainSaveCnfBtnCancel {
            get {
                return ResourceManager.GetString("mainSaveCnfBtnCancel", resourceCulture);
            }
        }
        
        public static string mainSaveCnfBtnNo {
            get {
                return ResourceManager.GetString("mainSaveCnfBtnNo", resourceCulture);
            }
        }
        
        public static string mainSaveCnfBtnYes {
            get {
                return ResourceManager.GetString("mainSaveCnfBtnYes", resourceCulture);
            }
        }
        
        public static string mainSaveCnfSaveCnf {
            get {
                return ResourceManager.GetString("mainSaveCnfSaveCnf", resourceCulture);
            }
        }
        
        public static string mainSaveCnfUpdCnf {
            get {
                return ResourceManager.GetString("mainSaveCnfUpdCnf", resourceCulture);
            }
        }
        
        public static string mainSceneFileVersionCheckMsg {
            get {
                return ResourceManager.GetString("mainSceneFileVersionCheckMsg", resourceCulture);
            }
        }
        
        public static string mainSetPrnTgtlstdefDisp {
            get {
                return ResourceManager.GetString("mainSetPrnTgtlstdefDisp", resourceCulture);
            }
        }
        
        public static string mainSetPtymCom {
            get {
                return ResourceManager.GetString("mainSetPtymCom", resourceCulture);
            }
        }
        
        public static string mainSetPtymDim {
            get {
                return ResourceManager.GetString("mainSetPtymDim", resourceCulture);
            }
        }
        
        public static string mainSetPtymPicture {
            get {
                return ResourceManager.GetString("mainSetPtymPicture", resourceCulture);
            }
        }
        
        public static string mainSetPtymPro {
            get {
                return ResourceManager.GetString("mainSetPtymPro", resourceCulture);
            }
        }
        
        public static string mainSetPtymScrw {
            get {
                return ResourceManager.GetString("mainSetPtymScrw", resourceCulture);
            }
        }
        
        public static string mainSetSelectedItemRotationInfo {
            get {
                return ResourceManager.GetString("mainSetSelectedItemRotationInfo", resourceCulture);
            }
        }
        
        public static string mainSetSysInfoRenderer {
            get {
                return ResourceManager.GetString("mainSetSysInfoRenderer", resourceCulture);
            }
        }
        
        public static string mainSetSysInfoShdLngVer {
            get {
                return ResourceManager.GetString("mainSetSysInfoShdLngVer", resourceCulture);
            }
        }
        
        public static string mainSetSysInfoVendor {
            get {
                return ResourceManager.GetString("mainSetSysInfoVendor", resourceCulture);
            }
        }
        
        public static string mainSetSysInfoVersion {
            get {
                return ResourceManager.GetString("mainSetSysInfoVersion", resourceCulture);
            }
        }
        
        public static string mainSettingFloorGridExplanation {
            get {
                return ResourceManager.GetString("mainSettingFloorGridExplanation", resourceCulture);
            }
        }
        
        public static string mainSettingFloorGridPitchComboItemCustom {
            get {
                return ResourceManager.GetString("mainSettingFloorGridPitchComboItemCustom", resourceCulture);
            }
        }
        
        public static string mainSettingFloorGridPreset {
            get {
                return ResourceManager.GetString("mainSettingFloorGridPreset", resourceCulture);
            }
        }
        
        public static string mainSetUserInfolicenseKey {
            get {
                return ResourceManager.GetString("mainSetUserInfolicenseKey", resourceCulture);
            }
        }
        
        public static string mainSetUserInfomailAdd {
            get {
                return ResourceManager.GetString("mainSetUserInfomailAdd", resourceCulture);
            }
        }
        
        public static string mainSetUserInfoMsgRegistered {
            get {
                return ResourceManager.GetString("mainSetUserInfoMsgRegistered", resourceCulture);
            }
        }
        
        public static string mainSetUserInfoUsrName {
            get {
                return ResourceManager.GetString("mainSetUserInfoUsrName", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnchkCriteria {
            get {
                return ResourceManager.GetString("mainsPnlcmnchkCriteria", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnchkDummy {
            get {
                return ResourceManager.GetString("mainsPnlcmnchkDummy", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnchkNotAgg {
            get {
                return ResourceManager.GetString("mainsPnlcmnchkNotAgg", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnlblcontent {
            get {
                return ResourceManager.GetString("mainsPnlcmnlblcontent", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnlblFldr {
            get {
                return ResourceManager.GetString("mainsPnlcmnlblFldr", resourceCulture);
            }
        }
        
        public static string mainsPnlcmnlblPartsNameID {
            get {
                return ResourceManager.GetString("mainsPnlcmnlblPartsNameID", resourceCulture);
            }
        }
        
        public static string mainsPnlDimcboItemArrowIN {
            get {
                return ResourceManager.GetString("mainsPnlDimcboItemArrowIN", resourceCulture);
            }
        }
        
        public static string mainsPnlDimcboItemArrowOut {
            get {
                return ResourceManager.GetString("mainsPnlDimcboItemArrowOut", resourceCulture);
            }
        }
        
        public static string mainsPnlDimcboItemNashi {
            get {
                return ResourceManager.GetString("mainsPnlDimcboItemNashi", resourceCulture);
            }
        }
        
        public static string mainsPnlDimcboItemRect {
            get {
                return ResourceManager.GetString("mainsPnlDimcboItemRect", resourceCulture);
            }
        }
        
        public static string mainsPnlDimlblClr {
            get {
                return ResourceManager.GetString("mainsPnlDimlblClr", resourceCulture);
            }
        }
        
        public static string mainsPnlDimlblHLineType {
            get {
                return ResourceManager.GetString("mainsPnlDimlblHLineType", resourceCulture);
            }
        }
        
        public static string mainsPnlDimlblLEndType {
            get {
                return ResourceManager.GetString("mainsPnlDimlblLEndType", resourceCulture);
            }
        }
        
        public static string mainsPnlDimlblLineWidth {
            get {
                return ResourceManager.GetString("mainsPnlDimlblLineWidth", resourceCulture);
            }
        }
        
        public static string mainsPnlDimlblMLineType {
            get {
                return ResourceManager.GetString("mainsPnlDimlblMLineType", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrHdr {
            get {
                return ResourceManager.GetString("mainsPnlFldrHdr", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTtlColorOffObject {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTtlColorOffObject", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTtlColorOnObject {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTtlColorOnObject", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtCameraAdd {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtCameraAdd", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtCameraDel {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtCameraDel", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtColorOffObject {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtColorOffObject", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtColorOnObject {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtColorOnObject", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtColorSet {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtColorSet", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtFldrAdd {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtFldrAdd", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtFldrDel {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtFldrDel", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtFldrMoveDn {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtFldrMoveDn", resourceCulture);
            }
        }
        
        public static string mainsPnlFldrTtipTxtFldrMoveUp {
            get {
                return ResourceManager.GetString("mainsPnlFldrTtipTxtFldrMoveUp", resourceCulture);
            }
        }
        
        public static string mainsPnlPictureChkAspectRatio {
            get {
                return ResourceManager.GetString("mainsPnlPictureChkAspectRatio", resourceCulture);
            }
        }
        
        public static string mainsPnlPictureLblDispImage {
            get {
                return ResourceManager.GetString("mainsPnlPictureLblDispImage", resourceCulture);
            }
        }
        
        public static string mainsPnlPictureLblDispText {
            get {
                return ResourceManager.GetString("mainsPnlPictureLblDispText", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemFive {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemFive", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemFour {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemFour", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemOne {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemOne", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemThree1 {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemThree1", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemThree2 {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemThree2", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemTwo {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemTwo", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwcboItemTwoB {
            get {
                return ResourceManager.GetString("mainsPnlScrwcboItemTwoB", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblHLineType {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblHLineType", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblLayout {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblLayout", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblLength {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblLength", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblLineClr {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblLineClr", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblLineWidth {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblLineWidth", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblMLineType {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblMLineType", resourceCulture);
            }
        }
        
        public static string mainsPnlScrwlblPos {
            get {
                return ResourceManager.GetString("mainsPnlScrwlblPos", resourceCulture);
            }
        }
        
        public static string mainsPnlStikercboxCharItalic {
            get {
                return ResourceManager.GetString("mainsPnlStikercboxCharItalic", resourceCulture);
            }
        }
        
        public static string mainsPnlStikercboxCharWeight {
            get {
                return ResourceManager.GetString("mainsPnlStikercboxCharWeight", resourceCulture);
            }
        }
        
        public static string mainsPnlStikerlblCharColor {
            get {
                return ResourceManager.GetString("mainsPnlStikerlblCharColor", resourceCulture);
            }
        }
        
        public static string mainsPnlStikerlblcharFont {
            get {
                return ResourceManager.GetString("mainsPnlStikerlblcharFont", resourceCulture);
            }
        }
        
        public static string mainsPnlStikerlblCharSize {
            get {
                return ResourceManager.GetString("mainsPnlStikerlblCharSize", resourceCulture);
            }
        }
        
        public static string mainsPnlStikerlblCharStyle {
            get {
                return ResourceManager.GetString("mainsPnlStikerlblCharStyle", resourceCulture);
            }
        }
        
        public static string mainsPnlStikerlblImageFile {
            get {
                return ResourceManager.GetString("mainsPnlStikerlblImageFile", resourceCulture);
            }
        }
        
        public static string mainstdAddContinuous {
            get {
                return ResourceManager.GetString("mainstdAddContinuous", resourceCulture);
            }
        }
        
        public static string mainstdbuttonStandardAdd {
            get {
                return ResourceManager.GetString("mainstdbuttonStandardAdd", resourceCulture);
            }
        }
        
        public static string mainStdEditCheckLargerThickness {
            get {
                return ResourceManager.GetString("mainStdEditCheckLargerThickness", resourceCulture);
            }
        }
        
        public static string mainstdExchanged {
            get {
                return ResourceManager.GetString("mainstdExchanged", resourceCulture);
            }
        }
        
        public static string mainstdExchanged_Option {
            get {
                return ResourceManager.GetString("mainstdExchanged_Option", resourceCulture);
            }
        }
        
        public static string mainstdExchanged_PreserveLength {
            get {
                return ResourceManager.GetString("mainstdExchanged_PreserveLength", resourceCulture);
            }
        }
        
        public static string mainstdExchanged_PreserveLength_tooltip {
            get {
                return ResourceManager.GetString("mainstdExchanged_PreserveLength_tooltip", resourceCulture);
            }
        }
        
        public static string mainstdExchanged_PreserveWidth {
            get {
                return ResourceManager.GetString("mainstdExchanged_PreserveWidth", resourceCulture);
            }
        }
        
        public static string mainstdExchanged_PreserveWidth_tooltip {
            get {
                return ResourceManager.GetString("mainstdExchanged_PreserveWidth_tooltip", resourceCulture);
            }
        }
        
        public static string mainSTDImportDlgBtnAdd {
            get {
                return ResourceManager.GetString("mainSTDImportDlgBtnAdd", resourceCulture);
            }
        }
        
        public static string mainSTDImportDlgBtnCancel {
            get {
                return ResourceManager.GetString("mainSTDImportDlgBtnCancel", resourceCulture);
            }
        }
        
        public static string mainSTDImportDlgBtnReplace {
            get {
                return ResourceManager.GetString("mainSTDImportDlgBtnReplace", resourceCulture);
            }
        }
        
        public static string mainSTDImportDlgMsg {
            get {
                return ResourceManager.GetString("mainSTDImportDlgMsg", resourceCulture);
            }
        }
        
        public static string mainSTDImportDlgTtl {
            get {
                return ResourceManager.GetString("mainSTDImportDlgTtl", resourceCulture);
            }
        }
        
        public static string MaintbButtonEPreCutService {
            get {
                return ResourceManager.GetString("MaintbButtonEPreCutService", resourceCulture);
            }
        }
        
        public static string MainTtipTtltbButtonEPreCutService {
            get {
                return ResourceManager.GetString("MainTtipTtltbButtonEPreCutService", resourceCulture);
            }
        }
        
        public static string MainTtipTxtbuttonStandardAddContinuous {
            get {
                return ResourceManager.GetString("MainTtipTxtbuttonStandardAddContinuous", resourceCulture);
            }
        }
        
        public static string MainTtipTxtbuttonStndardPanelClose {
            get {
                return ResourceManager.GetString("MainTtipTxtbuttonStndardPanelClose", resourceCulture);
            }
        }
        
        public static string MainTtipTxtExchange {
            get {
                return ResourceManager.GetString("MainTtipTxtExchange", resourceCulture);
            }
        }
        
        public static string MainTtipTxttbButtonEPreCutService {
            get {
                return ResourceManager.GetString("MainTtipTxttbButtonEPreCutService", resourceCulture);
            }
        }
        
        public static string MainTtlButtonStandardShape {
            get {
                return ResourceManager.GetString("MainTtlButtonStandardShape", resourceCulture);
            }
        }
        
        public static string MainTtlHeadButtonStandardShape {
            get {
                return ResourceManager.GetString("MainTtlHeadButtonStandardShape", resourceCulture);
            }
        }
        
        public static string mainValueLarger10mMsg {
            get {
                return ResourceManager.GetString("mainValueLarger10mMsg", resourceCulture);
            }
        }
        
        public static string mainvaluenewgenre {
            get {
                return ResourceManager.GetString("mainvaluenewgenre", resourceCulture);
            }
        }
        
        public static string MainWindow_0001 {
            get {
                return ResourceManager.GetString("MainWindow_0001", resourceCulture);
            }
        }
        
        public static string MainWindow_0002 {
            get {
                return ResourceManager.GetString("MainWindow_0002", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonCameraRec_Header {
            get {
                return ResourceManager.GetString("MainWindow_buttonCameraRec_Header", resourceCulture);
            }
        }
        
        public static string MainWindow_ButtonCutList_TT {
            get {
                return ResourceManager.GetString("MainWindow_ButtonCutList_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonOnlineParts {
            get {
                return ResourceManager.GetString("MainWindow_buttonOnlineParts", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonOnlineParts_TH {
            get {
                return ResourceManager.GetString("MainWindow_buttonOnlineParts_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonOnlineParts_TT {
            get {
                return ResourceManager.GetString("MainWindow_buttonOnlineParts_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintDown {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintDown", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsAdd {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsAdd", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsAdd_TH {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsAdd_TH", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsAdd_TT {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsAdd_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsAddItem {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsAddItem", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsAddItem_TT {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsAddItem_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsDel {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsDel", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsDel_TT {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsDel_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsValueEdit {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsValueEdit", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonPaintsValueEdit_TT {
            get {
                return ResourceManager.GetString("MainWindow_buttonPaintsValueEdit_TT", resourceCulture);
            }
        }
        
        public static string MainWindow_ButtonResetStandard {
            get {
                return ResourceManager.GetString("MainWindow_ButtonResetStandard", resourceCulture);
            }
        }
        
        public static string MainWindow_ButtonResetStandard_TooltipDetails {
            get {
                return ResourceManager.GetString("MainWindow_ButtonResetStandard_TooltipDetails", resourceCulture);
            }
        }
        
        public static string MainWindow_ButtonResetStandard_TooltipTitle {
            get {
                return ResourceManager.GetString("MainWindow_ButtonResetStandard_TooltipTitle", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonScrewColor {
            get {
                return ResourceManager.GetString("MainWindow_buttonScrewColor", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonScrewColor_Ttxt {
            get {
                return ResourceManager.GetString("MainWindow_buttonScrewColor_Ttxt", resourceCulture);
            }
        }
        
        public static string MainWindow_ButtonSpecialMove {
            get {
                return ResourceManager.GetString("MainWindow_ButtonSpecialMove", resourceCulture);
            }
        }
        
        public static string MainWindow_buttonStandardValueEdit {
            get {
                return ResourceManager.GetString("MainWindow_buttonStandardValueEdit", resourceCulture);
            }
        }
        
        public static string MainWindow_comboDimensionSymbolTooltip {
            get {
                return ResourceManager.GetString("MainWindow_comboDimensionSymbolTooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_comboDimensionValuePosition {
            get {
                return ResourceManager.GetString("MainWindow_comboDimensionValuePosition", resourceCulture);
            }
        }
        
        public static string MainWindow_comboDimensionValuePosition_Ttxt {
            get {
                return ResourceManager.GetString("MainWindow_comboDimensionValuePosition_Ttxt", resourceCulture);
            }
        }
        
        public static string MainWindow_ComboItem_DimPositionBottom {
            get {
                return ResourceManager.GetString("MainWindow_ComboItem_DimPositionBottom", resourceCulture);
            }
        }
    }
}
