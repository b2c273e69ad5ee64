namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string mainmenuItemModeldelete {
            get {
                return ResourceManager.GetString("mainmenuItemModeldelete", resourceCulture);
            }
        }
        
        public static string mainmenuItemModeldisplayall {
            get {
                return ResourceManager.GetString("mainmenuItemModeldisplayall", resourceCulture);
            }
        }
        
        public static string mainmenuItemModeledit {
            get {
                return ResourceManager.GetString("mainmenuItemModeledit", resourceCulture);
            }
        }
        
        public static string mainmenuItemModelhideall {
            get {
                return ResourceManager.GetString("mainmenuItemModelhideall", resourceCulture);
            }
        }
        
        public static string mainmenuItemModelmovedown {
            get {
                return ResourceManager.GetString("mainmenuItemModelmovedown", resourceCulture);
            }
        }
        
        public static string mainmenuItemModelmoveup {
            get {
                return ResourceManager.GetString("mainmenuItemModelmoveup", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionLen {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionLen", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionMatT {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionMatT", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionMatW {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionMatW", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionResult1 {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionResult1", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionResult2 {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionResult2", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionTree {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionTree", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionWeight {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionWeight", resourceCulture);
            }
        }
        
        public static string mainmenulblDeflectionYoung {
            get {
                return ResourceManager.GetString("mainmenulblDeflectionYoung", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStd {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStd", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdBtnCylinder {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdBtnCylinder", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdBtnLumber {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdBtnLumber", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdBtnOtherObj {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdBtnOtherObj", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdBtnPWood {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdBtnPWood", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdDDBtnDIYMat {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdDDBtnDIYMat", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdDDBtnPBoard {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdDDBtnPBoard", resourceCulture);
            }
        }
        
        public static string mainmenuMatGrpStdDDBtnRBoard {
            get {
                return ResourceManager.GetString("mainmenuMatGrpStdDDBtnRBoard", resourceCulture);
            }
        }
        
        public static string MainMenuObj {
            get {
                return ResourceManager.GetString("MainMenuObj", resourceCulture);
            }
        }
        
        public static string MainMenuOpr {
            get {
                return ResourceManager.GetString("MainMenuOpr", resourceCulture);
            }
        }
        
        public static string mainmenuPartsNameTextColorTooltip {
            get {
                return ResourceManager.GetString("mainmenuPartsNameTextColorTooltip", resourceCulture);
            }
        }
        
        public static string mainmenuPartsNameTextFontFamilyTooltip {
            get {
                return ResourceManager.GetString("mainmenuPartsNameTextFontFamilyTooltip", resourceCulture);
            }
        }
        
        public static string mainmenuPartsNameTextLargeSizeTooltip {
            get {
                return ResourceManager.GetString("mainmenuPartsNameTextLargeSizeTooltip", resourceCulture);
            }
        }
        
        public static string mainmenuPartsNameTextMediumSizeTooltip {
            get {
                return ResourceManager.GetString("mainmenuPartsNameTextMediumSizeTooltip", resourceCulture);
            }
        }
        
        public static string mainmenuPartsNameTextSmallSizeTooltip {
            get {
                return ResourceManager.GetString("mainmenuPartsNameTextSmallSizeTooltip", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnCopy {
            get {
                return ResourceManager.GetString("mainmenurbnBtnCopy", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnGrp {
            get {
                return ResourceManager.GetString("mainmenurbnBtnGrp", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnHide {
            get {
                return ResourceManager.GetString("mainmenurbnBtnHide", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnRedo {
            get {
                return ResourceManager.GetString("mainmenurbnBtnRedo", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnSave {
            get {
                return ResourceManager.GetString("mainmenurbnBtnSave", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnUndo {
            get {
                return ResourceManager.GetString("mainmenurbnBtnUndo", resourceCulture);
            }
        }
        
        public static string mainmenurbnBtnUnGrp {
            get {
                return ResourceManager.GetString("mainmenurbnBtnUnGrp", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCapture {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCapture", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCaptureMsg1 {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCaptureMsg1", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCaptureMsg2 {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCaptureMsg2", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCaptureMsgTtl1 {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCaptureMsgTtl1", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCaptureMsgTtl2 {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCaptureMsgTtl2", resourceCulture);
            }
        }
        
        public static string mainmenurbnButtonCaptureStatusBar {
            get {
                return ResourceManager.GetString("mainmenurbnButtonCaptureStatusBar", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnAlignLength {
            get {
                return ResourceManager.GetString("mainmenurbtBtnAlignLength", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnCut {
            get {
                return ResourceManager.GetString("mainmenurbtBtnCut", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnDeflectionCalc {
            get {
                return ResourceManager.GetString("mainmenurbtBtnDeflectionCalc", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnDistanceCommand {
            get {
                return ResourceManager.GetString("mainmenurbtBtnDistanceCommand", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnFreeRot {
            get {
                return ResourceManager.GetString("mainmenurbtBtnFreeRot", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnMove {
            get {
                return ResourceManager.GetString("mainmenurbtBtnMove", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnObjCmnt {
            get {
                return ResourceManager.GetString("mainmenurbtBtnObjCmnt", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnObjDim {
            get {
                return ResourceManager.GetString("mainmenurbtBtnObjDim", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnObjPicture {
            get {
                return ResourceManager.GetString("mainmenurbtBtnObjPicture", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnObjProt {
            get {
                return ResourceManager.GetString("mainmenurbtBtnObjProt", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnObjScrw {
            get {
                return ResourceManager.GetString("mainmenurbtBtnObjScrw", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnPutDrop {
            get {
                return ResourceManager.GetString("mainmenurbtBtnPutDrop", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnPutFloorAll {
            get {
                return ResourceManager.GetString("mainmenurbtBtnPutFloorAll", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnRound {
            get {
                return ResourceManager.GetString("mainmenurbtBtnRound", resourceCulture);
            }
        }
        
        public static string mainmenurbtBtnSize {
            get {
                return ResourceManager.GetString("mainmenurbtBtnSize", resourceCulture);
            }
        }
        
        public static string mainmenurbtRdoAxisLocal {
            get {
                return ResourceManager.GetString("mainmenurbtRdoAxisLocal", resourceCulture);
            }
        }
        
        public static string mainmenurbtRdoAxisWorld {
            get {
                return ResourceManager.GetString("mainmenurbtRdoAxisWorld", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoBtnGrdReset {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoBtnGrdReset", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoBtnGrdResetTtipTxt {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoBtnGrdResetTtipTxt", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoLblDiv {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoLblDiv", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoLblMain {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoLblMain", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoLblPitch {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoLblPitch", resourceCulture);
            }
        }
        
        public static string mainmenuSetGrpGridInfoLblSub {
            get {
                return ResourceManager.GetString("mainmenuSetGrpGridInfoLblSub", resourceCulture);
            }
        }
        
        public static string mainmenuSliderTtipTxtGridColor {
            get {
                return ResourceManager.GetString("mainmenuSliderTtipTxtGridColor", resourceCulture);
            }
        }
        
        public static string mainmenuSliderTtipTxtSepaColor {
            get {
                return ResourceManager.GetString("mainmenuSliderTtipTxtSepaColor", resourceCulture);
            }
        }
        
        public static string mainmenuspBtnObjPut {
            get {
                return ResourceManager.GetString("mainmenuspBtnObjPut", resourceCulture);
            }
        }
        
        public static string mainmenuTextboxTtipTxtDist {
            get {
                return ResourceManager.GetString("mainmenuTextboxTtipTxtDist", resourceCulture);
            }
        }
        
        public static string mainmenuTextboxTtipTxtTick {
            get {
                return ResourceManager.GetString("mainmenuTextboxTtipTxtTick", resourceCulture);
            }
        }
        
        public static string mainmenuTextboxTtipTxtWeight {
            get {
                return ResourceManager.GetString("mainmenuTextboxTtipTxtWeight", resourceCulture);
            }
        }
        
        public static string mainmenuTextboxTtipTxtWidth {
            get {
                return ResourceManager.GetString("mainmenuTextboxTtipTxtWidth", resourceCulture);
            }
        }
        
        public static string mainmenuTextboxTtipTxtYang {
            get {
                return ResourceManager.GetString("mainmenuTextboxTtipTxtYang", resourceCulture);
            }
        }
        
        public static string mainMenuTIWoodConv {
            get {
                return ResourceManager.GetString("mainMenuTIWoodConv", resourceCulture);
            }
        }
        
        public static string MainMenuTools {
            get {
                return ResourceManager.GetString("MainMenuTools", resourceCulture);
            }
        }
        
        public static string mainmenuTtipDisableLicense2 {
            get {
                return ResourceManager.GetString("mainmenuTtipDisableLicense2", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlAddDrawingParts {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlAddDrawingParts", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlAddObj {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlAddObj", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlAxisLocal {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlAxisLocal", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlAxisWorld {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlAxisWorld", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlCapture {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlCapture", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlCopy {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlCopy", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlCut {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlCut", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlDistanceCommand {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlDistanceCommand", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlFreeRot {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlFreeRot", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlGrp {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlGrp", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlHide {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlHide", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlMove {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlMove", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlObjCmnt {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlObjCmnt", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlObjDim {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlObjDim", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlObjPicture {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlObjPicture", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlObjProt {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlObjProt", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlObjScrw {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlObjScrw", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlPutDrop {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlPutDrop", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlPutFloor {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlPutFloor", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlPutFloorAll {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlPutFloorAll", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlQuickStart {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlQuickStart", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlRedo {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlRedo", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlRound {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlRound", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlSave {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlSave", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlSize {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlSize", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlUndo {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlUndo", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewBack {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewBack", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewBtm {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewBtm", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewEye {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewEye", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewFront {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewFront", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewLeft {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewLeft", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewRight {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewRight", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTtlViewTop {
            get {
                return ResourceManager.GetString("mainmenuTtipTtlViewTop", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtAxisLocal {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtAxisLocal", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtAxisWorld {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtAxisWorld", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtCapture {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtCapture", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtCopy {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtCopy", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtCut {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtCut", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtddDrawingParts {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtddDrawingParts", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtddObj {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtddObj", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtDistanceCommand {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtDistanceCommand", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtFreeRot {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtFreeRot", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtGrp {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtGrp", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtHide {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtHide", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtMove {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtMove", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtObjCmnt {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtObjCmnt", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtObjDim {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtObjDim", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtObjPicture {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtObjPicture", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtObjProt {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtObjProt", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtObjScrw {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtObjScrw", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtPutDrop {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtPutDrop", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtPutFloor {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtPutFloor", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtPutFloorAll {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtPutFloorAll", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtRedo {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtRedo", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtRound {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtRound", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtSave {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtSave", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtShowAll {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtShowAll", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtSize {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtSize", resourceCulture);
            }
        }
        
        public static string mainmenuTtipTxtUndo {
            get {
                return ResourceManager.GetString("mainmenuTtipTxtUndo", resourceCulture);
            }
        }
        
        public static string MainMenuView {
            get {
                return ResourceManager.GetString("MainMenuView", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListExchgLower {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListExchgLower", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListExchgUpper {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListExchgUpper", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListPartsNameEdit {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListPartsNameEdit", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListPartsRemove {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListPartsRemove", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListPartsSeparate {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListPartsSeparate", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListSizeArrange {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListSizeArrange", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListSizeChange {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListSizeChange", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvcontextMenuCutListSizeFit {
            get {
                return ResourceManager.GetString("mainMenuWoodConvcontextMenuCutListSizeFit", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditDrawrbtCutListBasePartsDown {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditDrawrbtCutListBasePartsDown", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditDrawrbtCutListBasePartsUp {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditDrawrbtCutListBasePartsUp", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditDrawrbtCutListFolderColor {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditDrawrbtCutListFolderColor", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditDrawrbtCutListNewPage {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditDrawrbtCutListNewPage", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditDrawrbtCutListPartsText {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditDrawrbtCutListPartsText", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditPartsrbnButtonCutListPartsReverseLRTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditPartsrbnButtonCutListPartsReverseLRTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditPartsrbnButtonCutListPartsReverseTBTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditPartsrbnButtonCutListPartsReverseTBTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditPartsrbtCutListPartsReverseLR {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditPartsrbtCutListPartsReverseLR", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditPartsrbtCutListPartsReverseTB {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditPartsrbtCutListPartsReverseTB", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditPartsrbtnCutListPartsRotation {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditPartsrbtnCutListPartsRotation", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditPartsrbtnCutListPartsRotationTtlTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditPartsrbtnCutListPartsRotationTtlTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListBasePartsDownTtipTtl {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListBasePartsDownTtipTtl", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListBasePartsDownTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListBasePartsDownTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListBasePartsUpTtipTtl {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListBasePartsUpTtipTtl", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListBasePartsUpTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListBasePartsUpTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListFolderColorTtipTtl {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListFolderColorTtipTtl", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListFolderColorTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListFolderColorTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListNewPageTtipTtl {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListNewPageTtipTtl", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListNewPageTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListNewPageTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListPartsTextTtipTtl {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListPartsTextTtipTtl", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConveditrbnButtonCutListPartsTextTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConveditrbnButtonCutListPartsTextTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditStdbuttonStandardSave {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditStdbuttonStandardSave", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvEditStdToggleButtonStandardEditMode {
            get {
                return ResourceManager.GetString("mainMenuWoodConvEditStdToggleButtonStandardEditMode", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvgrpeditDraw {
            get {
                return ResourceManager.GetString("mainMenuWoodConvgrpeditDraw", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvgrpEditParts {
            get {
                return ResourceManager.GetString("mainMenuWoodConvgrpEditParts", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvgrpEditStd {
            get {
                return ResourceManager.GetString("mainMenuWoodConvgrpEditStd", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvGrpRearrange {
            get {
                return ResourceManager.GetString("mainMenuWoodConvGrpRearrange", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvprintrbnButtonCutListPrintPreviewTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConvprintrbnButtonCutListPrintPreviewTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvPrintSetrbtCutListPrint {
            get {
                return ResourceManager.GetString("mainMenuWoodConvPrintSetrbtCutListPrint", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvRearrangerbnButtonCutListRemakeTtipTxt {
            get {
                return ResourceManager.GetString("mainMenuWoodConvRearrangerbnButtonCutListRemakeTtipTxt", resourceCulture);
            }
        }
        
        public static string mainMenuWoodConvRearrangeReset {
            get {
                return ResourceManager.GetString("mainMenuWoodConvRearrangeReset", resourceCulture);
            }
        }
        
        public static string mainMsgCaptureFailure {
            get {
                return ResourceManager.GetString("mainMsgCaptureFailure", resourceCulture);
            }
        }
        
        public static string mainmsgconfdeletePolygon {
            get {
                return ResourceManager.GetString("mainmsgconfdeletePolygon", resourceCulture);
            }
        }
    }
}
