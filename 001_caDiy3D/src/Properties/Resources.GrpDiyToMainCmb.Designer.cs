namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string grpDiyMatMetalNet {
            get {
                return ResourceManager.GetString("grpDiyMatMetalNet", resourceCulture);
            }
        }

        public static string grpdiyMatSteel_c {
            get {
                return ResourceManager.GetString("grpdiyMatSteel_c", resourceCulture);
            }
        }

        public static string grpdiyMatSteel_h {
            get {
                return ResourceManager.GetString("grpdiyMatSteel_h", resourceCulture);
            }
        }

        public static string grpdiyMatSteel_t {
            get {
                return ResourceManager.GetString("grpdiyMatSteel_t", resourceCulture);
            }
        }

        public static string grpdiyMatSteelAngle {
            get {
                return ResourceManager.GetString("grpdiyMatSteelAngle", resourceCulture);
            }
        }

        public static string grpdiyMatSteelFlatbar {
            get {
                return ResourceManager.GetString("grpdiyMatSteelFlatbar", resourceCulture);
            }
        }

        public static string grpdiyMatSteelPipe {
            get {
                return ResourceManager.GetString("grpdiyMatSteelPipe", resourceCulture);
            }
        }

        public static string grpdiyMatSteelTube {
            get {
                return ResourceManager.GetString("grpdiyMatSteelTube", resourceCulture);
            }
        }

        public static string grpdiyMatTube {
            get {
                return ResourceManager.GetString("grpdiyMatTube", resourceCulture);
            }
        }

        public static string grpdiyMatTubePlatedPipe {
            get {
                return ResourceManager.GetString("grpdiyMatTubePlatedPipe", resourceCulture);
            }
        }

        public static string grpdiyMatTubePVCPipe {
            get {
                return ResourceManager.GetString("grpdiyMatTubePVCPipe", resourceCulture);
            }
        }

        public static string grpdiyMatTubeResincoatedpipe {
            get {
                return ResourceManager.GetString("grpdiyMatTubeResincoatedpipe", resourceCulture);
            }
        }

        public static string grpdiyMatTubeSinglePipe {
            get {
                return ResourceManager.GetString("grpdiyMatTubeSinglePipe", resourceCulture);
            }
        }

        public static string grpdiyMatTubeStainlessPipe {
            get {
                return ResourceManager.GetString("grpdiyMatTubeStainlessPipe", resourceCulture);
            }
        }
      
        public static string grpdiyMatWaveBoard {
            get {
                return ResourceManager.GetString("grpdiyMatWaveBoard", resourceCulture);
            }
        }

        public static string Hinge25mm {
            get {
                return ResourceManager.GetString("Hinge25mm", resourceCulture);
            }
        }

        public static string Hinge32mm {
            get {
                return ResourceManager.GetString("Hinge32mm", resourceCulture);
            }
        }

        public static string Hinge38mm {
            get {
                return ResourceManager.GetString("Hinge38mm", resourceCulture);
            }
        }

        public static string Hinge51mm {
            get {
                return ResourceManager.GetString("Hinge51mm", resourceCulture);
            }
        }

        public static string Hinge64mm {
            get {
                return ResourceManager.GetString("Hinge64mm", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_Cherry {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_Cherry", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_DarkWalnut {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_DarkWalnut", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_DriftWood {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_DriftWood", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_Ebony {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_Ebony", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_Mahogany {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_Mahogany", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_MediumWalnut {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_MediumWalnut", resourceCulture);
            }
        }

        public static string HOXANWATCOOIL_Natural {
            get {
                return ResourceManager.GetString("HOXANWATCOOIL_Natural", resourceCulture);
            }
        }

        public static string IdonotDownload {
            get {
                return ResourceManager.GetString("IdonotDownload", resourceCulture);
            }
        }

        public static string ImportCSVDlgBtnAdd {
            get {
                return ResourceManager.GetString("ImportCSVDlgBtnAdd", resourceCulture);
            }
        }

        public static string ImportCSVDlgBtnReplace {
            get {
                return ResourceManager.GetString("ImportCSVDlgBtnReplace", resourceCulture);
            }
        }

        public static string ImportCsvWindow_Lbl_Remarks {
            get {
                return ResourceManager.GetString("ImportCsvWindow_Lbl_Remarks", resourceCulture);
            }
        }

        public static string ImportCsvWindow_textblockErrorMessage1 {
            get {
                return ResourceManager.GetString("ImportCsvWindow_textblockErrorMessage1", resourceCulture);
            }
        }

        public static string ImportCsvWindow_textblockErrorMessage2 {
            get {
                return ResourceManager.GetString("ImportCsvWindow_textblockErrorMessage2", resourceCulture);
            }
        }

        public static string ImportCsvWindow_textblockMessage {
            get {
                return ResourceManager.GetString("ImportCsvWindow_textblockMessage", resourceCulture);
            }
        }

        public static string ImportCsvWindowAluminiumChannel {
            get {
                return ResourceManager.GetString("ImportCsvWindowAluminiumChannel", resourceCulture);
            }
        }

        public static string ImportCsvWindowAluminiumFlatBar {
            get {
                return ResourceManager.GetString("ImportCsvWindowAluminiumFlatBar", resourceCulture);
            }
        }

        public static string ImportCsvWindowAluminiumLAngle {
            get {
                return ResourceManager.GetString("ImportCsvWindowAluminiumLAngle", resourceCulture);
            }
        }

        public static string ImportCsvWindowAluminiumSquarePipe {
            get {
                return ResourceManager.GetString("ImportCsvWindowAluminiumSquarePipe", resourceCulture);
            }
        }

        public static string ImportCsvWindowbuttonCancel {
            get {
                return ResourceManager.GetString("ImportCsvWindowbuttonCancel", resourceCulture);
            }
        }

        public static string ImportCsvWindowbuttonReload {
            get {
                return ResourceManager.GetString("ImportCsvWindowbuttonReload", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadContent {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadContent", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadItemName {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadItemName", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadItemNo {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadItemNo", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadMatName {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadMatName", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadResult {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadResult", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolHeadRowNum {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolHeadRowNum", resourceCulture);
            }
        }

        public static string ImportCsvWindowColor {
            get {
                return ResourceManager.GetString("ImportCsvWindowColor", resourceCulture);
            }
        }

        public static string ImportCsvWindowcolorcoderange {
            get {
                return ResourceManager.GetString("ImportCsvWindowcolorcoderange", resourceCulture);
            }
        }

        public static string ImportCsvWindowCsheet {
            get {
                return ResourceManager.GetString("ImportCsvWindowCsheet", resourceCulture);
            }
        }

        public static string ImportCsvWindowCylinder {
            get {
                return ResourceManager.GetString("ImportCsvWindowCylinder", resourceCulture);
            }
        }

        public static string ImportCsvWindowDecimalNumberRange {
            get {
                return ResourceManager.GetString("ImportCsvWindowDecimalNumberRange", resourceCulture);
            }
        }

        public static string ImportCsvWindowDimeter {
            get {
                return ResourceManager.GetString("ImportCsvWindowDimeter", resourceCulture);
            }
        }

        public static string ImportCsvWindowDIYtypeHeader {
            get {
                return ResourceManager.GetString("ImportCsvWindowDIYtypeHeader", resourceCulture);
            }
        }

        public static string ImportCsvWindowFileError {
            get {
                return ResourceManager.GetString("ImportCsvWindowFileError", resourceCulture);
            }
        }

        public static string ImportCsvWindowHeight {
            get {
                return ResourceManager.GetString("ImportCsvWindowHeight", resourceCulture);
            }
        }

        public static string ImportCsvWindowImportDataZero {
            get {
                return ResourceManager.GetString("ImportCsvWindowImportDataZero", resourceCulture);
            }
        }

        public static string ImportCsvWindowInputEmptyMsg {
            get {
                return ResourceManager.GetString("ImportCsvWindowInputEmptyMsg", resourceCulture);
            }
        }

        public static string ImportCsvWindowinputNumber {
            get {
                return ResourceManager.GetString("ImportCsvWindowinputNumber", resourceCulture);
            }
        }

        public static string ImportCsvWindowinsufficientItems {
            get {
                return ResourceManager.GetString("ImportCsvWindowinsufficientItems", resourceCulture);
            }
        }

        public static string ImportCsvWindowItemNoRange {
            get {
                return ResourceManager.GetString("ImportCsvWindowItemNoRange", resourceCulture);
            }
        }

        public static string ImportCsvWindowLength {
            get {
                return ResourceManager.GetString("ImportCsvWindowLength", resourceCulture);
            }
        }

        public static string ImportCsvWindowloadComplete {
            get {
                return ResourceManager.GetString("ImportCsvWindowloadComplete", resourceCulture);
            }
        }

        public static string ImportCsvWindowLoading {
            get {
                return ResourceManager.GetString("ImportCsvWindowLoading", resourceCulture);
            }
        }

        public static string ImportCsvWindowLumber {
            get {
                return ResourceManager.GetString("ImportCsvWindowLumber", resourceCulture);
            }
        }

        public static string ImportCsvWindowNoFile {
            get {
                return ResourceManager.GetString("ImportCsvWindowNoFile", resourceCulture);
            }
        }

        public static string ImportCsvWindowPboard {
            get {
                return ResourceManager.GetString("ImportCsvWindowPboard", resourceCulture);
            }
        }

        public static string ImportCsvWindowPlywood {
            get {
                return ResourceManager.GetString("ImportCsvWindowPlywood", resourceCulture);
            }
        }

        public static string ImportCsvWindowPrice {
            get {
                return ResourceManager.GetString("ImportCsvWindowPrice", resourceCulture);
            }
        }

        public static string ImportCsvWindowRboard {
            get {
                return ResourceManager.GetString("ImportCsvWindowRboard", resourceCulture);
            }
        }

        public static string ImportCsvWindowReadingError {
            get {
                return ResourceManager.GetString("ImportCsvWindowReadingError", resourceCulture);
            }
        }

        public static string ImportCsvWindowReflection {
            get {
                return ResourceManager.GetString("ImportCsvWindowReflection", resourceCulture);
            }
        }

        public static string ImportCsvWindowRefletionTransparent {
            get {
                return ResourceManager.GetString("ImportCsvWindowRefletionTransparent", resourceCulture);
            }
        }

        public static string ImportCsvWindowSheetTypeHeader {
            get {
                return ResourceManager.GetString("ImportCsvWindowSheetTypeHeader", resourceCulture);
            }
        }

        public static string ImportCsvWindowSizeRange {
            get {
                return ResourceManager.GetString("ImportCsvWindowSizeRange", resourceCulture);
            }
        }

        public static string ImportCsvWindowsteelFlatBar {
            get {
                return ResourceManager.GetString("ImportCsvWindowsteelFlatBar", resourceCulture);
            }
        }

        public static string ImportCsvWindowsteelLangle {
            get {
                return ResourceManager.GetString("ImportCsvWindowsteelLangle", resourceCulture);
            }
        }

        public static string ImportCsvWindowsteelSquarePipe {
            get {
                return ResourceManager.GetString("ImportCsvWindowsteelSquarePipe", resourceCulture);
            }
        }

        public static string ImportCsvWindowTBHeader {
            get {
                return ResourceManager.GetString("ImportCsvWindowTBHeader", resourceCulture);
            }
        }

        public static string ImportCsvWindowTBNGItems {
            get {
                return ResourceManager.GetString("ImportCsvWindowTBNGItems", resourceCulture);
            }
        }

        public static string ImportCsvWindowTBOKItems {
            get {
                return ResourceManager.GetString("ImportCsvWindowTBOKItems", resourceCulture);
            }
        }

        public static string ImportCsvWindowTextureNo {
            get {
                return ResourceManager.GetString("ImportCsvWindowTextureNo", resourceCulture);
            }
        }

        public static string ImportCsvWindowtexturerange {
            get {
                return ResourceManager.GetString("ImportCsvWindowtexturerange", resourceCulture);
            }
        }

        public static string ImportCsvWindowThickness {
            get {
                return ResourceManager.GetString("ImportCsvWindowThickness", resourceCulture);
            }
        }

        public static string ImportCsvWindowTitle {
            get {
                return ResourceManager.GetString("ImportCsvWindowTitle", resourceCulture);
            }
        }

        public static string ImportCsvWindowTransparency {
            get {
                return ResourceManager.GetString("ImportCsvWindowTransparency", resourceCulture);
            }
        }

        public static string ImportCsvWindowTsheet {
            get {
                return ResourceManager.GetString("ImportCsvWindowTsheet", resourceCulture);
            }
        }

        public static string ImportCsvWindowWeight {
            get {
                return ResourceManager.GetString("ImportCsvWindowWeight", resourceCulture);
            }
        }

        public static string ImportCsvWindowWidth {
            get {
                return ResourceManager.GetString("ImportCsvWindowWidth", resourceCulture);
            }
        }

        public static string ImportCsvWindowWireMesh1 {
            get {
                return ResourceManager.GetString("ImportCsvWindowWireMesh1", resourceCulture);
            }
        }

        public static string ImportCsvWindowWireMesh2 {
            get {
                return ResourceManager.GetString("ImportCsvWindowWireMesh2", resourceCulture);
            }
        }

        public static string ImportCsvWindowWireMesh3 {
            get {
                return ResourceManager.GetString("ImportCsvWindowWireMesh3", resourceCulture);
            }
        }

        public static string ImportCsvWindowWireMeshCustom {
            get {
                return ResourceManager.GetString("ImportCsvWindowWireMeshCustom", resourceCulture);
            }
        }

        public static string JumpToBlogArticlesList {
            get {
                return ResourceManager.GetString("JumpToBlogArticlesList", resourceCulture);
            }
        }

        public static string KicoriWindowWebViewSystemError {
            get {
                return ResourceManager.GetString("KicoriWindowWebViewSystemError", resourceCulture);
            }
        }

        public static string labelLicense {
            get {
                return ResourceManager.GetString("labelLicense", resourceCulture);
            }
        }

        public static string LabricColorBlack {
            get {
                return ResourceManager.GetString("LabricColorBlack", resourceCulture);
            }
        }

        public static string LabricColorBronze {
            get {
                return ResourceManager.GetString("LabricColorBronze", resourceCulture);
            }
        }

        public static string LabricColorOffwhite {
            get {
                return ResourceManager.GetString("LabricColorOffwhite", resourceCulture);
            }
        }

        public static string LabricColorVintageGreen {
            get {
                return ResourceManager.GetString("LabricColorVintageGreen", resourceCulture);
            }
        }

        public static string LabricColorWhite {
            get {
                return ResourceManager.GetString("LabricColorWhite", resourceCulture);
            }
        }

        public static string LabricoAdjuster1x4 {
            get {
                return ResourceManager.GetString("LabricoAdjuster1x4", resourceCulture);
            }
        }

        public static string LabricoAdjuster2x4 {
            get {
                return ResourceManager.GetString("LabricoAdjuster2x4", resourceCulture);
            }
        }

        public static string LabricoAdjusterBottomwhite1x4 {
            get {
                return ResourceManager.GetString("LabricoAdjusterBottomwhite1x4", resourceCulture);
            }
        }

        public static string LabricoAdjusterBottomwhite2x4 {
            get {
                return ResourceManager.GetString("LabricoAdjusterBottomwhite2x4", resourceCulture);
            }
        }

        public static string LabricoAdjustersupport1x4 {
            get {
                return ResourceManager.GetString("LabricoAdjustersupport1x4", resourceCulture);
            }
        }

        public static string LabricoAdjusterTopwhite1x4 {
            get {
                return ResourceManager.GetString("LabricoAdjusterTopwhite1x4", resourceCulture);
            }
        }

        public static string LabricoAdjusterTopwhite2x4 {
            get {
                return ResourceManager.GetString("LabricoAdjusterTopwhite2x4", resourceCulture);
            }
        }

        public static string LabricoIron1x4Adjuster {
            get {
                return ResourceManager.GetString("LabricoIron1x4Adjuster", resourceCulture);
            }
        }

        public static string LabricoIron1x4Adjuster_Bottom {
            get {
                return ResourceManager.GetString("LabricoIron1x4Adjuster_Bottom", resourceCulture);
            }
        }

        public static string LabricoIron2x4Adjuster {
            get {
                return ResourceManager.GetString("LabricoIron2x4Adjuster", resourceCulture);
            }
        }

        public static string LabricoIron2x4Adjuster_Bottom {
            get {
                return ResourceManager.GetString("LabricoIron2x4Adjuster_Bottom", resourceCulture);
            }
        }

        public static string LabricoIronJoint {
            get {
                return ResourceManager.GetString("LabricoIronJoint", resourceCulture);
            }
        }

        public static string LabricoIronRod_Large {
            get {
                return ResourceManager.GetString("LabricoIronRod_Large", resourceCulture);
            }
        }

        public static string LabricoIronRod_Large_Left {
            get {
                return ResourceManager.GetString("LabricoIronRod_Large_Left", resourceCulture);
            }
        }

        public static string LabricoIronRod_Medium {
            get {
                return ResourceManager.GetString("LabricoIronRod_Medium", resourceCulture);
            }
        }

        public static string LabricoIronRod_Medium_Left {
            get {
                return ResourceManager.GetString("LabricoIronRod_Medium_Left", resourceCulture);
            }
        }

        public static string LabricoIronRod_Small {
            get {
                return ResourceManager.GetString("LabricoIronRod_Small", resourceCulture);
            }
        }

        public static string LabricoIronRod_Small_Left {
            get {
                return ResourceManager.GetString("LabricoIronRod_Small_Left", resourceCulture);
            }
        }

        public static string LabricoIronShelfSupport {
            get {
                return ResourceManager.GetString("LabricoIronShelfSupport", resourceCulture);
            }
        }

        public static string LabricoJointsinglesidewhite2x4 {
            get {
                return ResourceManager.GetString("LabricoJointsinglesidewhite2x4", resourceCulture);
            }
        }

        public static string LabricoJointwhite2x4 {
            get {
                return ResourceManager.GetString("LabricoJointwhite2x4", resourceCulture);
            }
        }

        public static string Labricopropbottomwhite2x4 {
            get {
                return ResourceManager.GetString("Labricopropbottomwhite2x4", resourceCulture);
            }
        }

        public static string Labricoproptopwhite2x4 {
            get {
                return ResourceManager.GetString("Labricoproptopwhite2x4", resourceCulture);
            }
        }

        public static string LabricoShelfholderdoublewhite2x4 {
            get {
                return ResourceManager.GetString("LabricoShelfholderdoublewhite2x4", resourceCulture);
            }
        }

        public static string LabricoShelfholdersinglewhite2x4 {
            get {
                return ResourceManager.GetString("LabricoShelfholdersinglewhite2x4", resourceCulture);
            }
        }

        public static string LabricoShelfholderwhite {
            get {
                return ResourceManager.GetString("LabricoShelfholderwhite", resourceCulture);
            }
        }

        public static string LabricoShelfholderwhite1x4 {
            get {
                return ResourceManager.GetString("LabricoShelfholderwhite1x4", resourceCulture);
            }
        }

        public static string LabricoShelfholderwhite1x6 {
            get {
                return ResourceManager.GetString("LabricoShelfholderwhite1x6", resourceCulture);
            }
        }

        public static string LabricoShelfholderwhite1x8 {
            get {
                return ResourceManager.GetString("LabricoShelfholderwhite1x8", resourceCulture);
            }
        }

        public static string LabricoStrongPropCap2x4 {
            get {
                return ResourceManager.GetString("LabricoStrongPropCap2x4", resourceCulture);
            }
        }

        public static string LabricoTVhanger {
            get {
                return ResourceManager.GetString("LabricoTVhanger", resourceCulture);
            }
        }

        public static string LayerListItemNameEditDialog_Title {
            get {
                return ResourceManager.GetString("LayerListItemNameEditDialog_Title", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_buttonBottom {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_buttonBottom", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_ButtonClose {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_ButtonClose", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_buttonTBArrange {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_buttonTBArrange", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_buttonTBCenter {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_buttonTBCenter", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_buttonTop {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_buttonTop", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_ButtonUndo {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_ButtonUndo", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasBack {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasBack", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasFBArrange {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasFBArrange", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasFBCenter {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasFBCenter", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasFront {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasFront", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasLeft {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasLeft", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasLRArrange {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasLRArrange", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasLRCenter {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasLRCenter", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_canvasRight {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_canvasRight", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_FB_Header {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_FB_Header", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_LR_Header {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_LR_Header", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_TB_Header {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_TB_Header", resourceCulture);
            }
        }

        public static string LayoutObjectWindow_Title {
            get {
                return ResourceManager.GetString("LayoutObjectWindow_Title", resourceCulture);
            }
        }

        public static string lcnmianNotRegist {
            get {
                return ResourceManager.GetString("lcnmianNotRegist", resourceCulture);
            }
        }

        public static string LengthWindow_labelInformation {
            get {
                return ResourceManager.GetString("LengthWindow_labelInformation", resourceCulture);
            }
        }

        public static string LengthWindow_SetAnyLength {
            get {
                return ResourceManager.GetString("LengthWindow_SetAnyLength", resourceCulture);
            }
        }

        public static string LengthWindow_SetMaxLength {
            get {
                return ResourceManager.GetString("LengthWindow_SetMaxLength", resourceCulture);
            }
        }

        public static string LengthWindow_SetMinLength {
            get {
                return ResourceManager.GetString("LengthWindow_SetMinLength", resourceCulture);
            }
        }

        public static string LengthWindowTipChange {
            get {
                return ResourceManager.GetString("LengthWindowTipChange", resourceCulture);
            }
        }

        public static string LengthWindowTipMaxMin {
            get {
                return ResourceManager.GetString("LengthWindowTipMaxMin", resourceCulture);
            }
        }

        public static string LengthWindowTitle {
            get {
                return ResourceManager.GetString("LengthWindowTitle", resourceCulture);
            }
        }

        public static string mainArFileSavedlgFilter {
            get {
                return ResourceManager.GetString("mainArFileSavedlgFilter", resourceCulture);
            }
        }

        public static string mainArFileSavedlgTtl {
            get {
                return ResourceManager.GetString("mainArFileSavedlgTtl", resourceCulture);
            }
        }

        public static string mainbakstgbtnstartPrint {
            get {
                return ResourceManager.GetString("mainbakstgbtnstartPrint", resourceCulture);
            }
        }

        public static string mainBeforeProcessFolder {
            get {
                return ResourceManager.GetString("mainBeforeProcessFolder", resourceCulture);
            }
        }

        public static string mainBksDXFSelectUnit {
            get {
                return ResourceManager.GetString("mainBksDXFSelectUnit", resourceCulture);
            }
        }

        public static string mainBksDXFUnitInches {
            get {
                return ResourceManager.GetString("mainBksDXFUnitInches", resourceCulture);
            }
        }

        public static string mainBksDXFUnitMillimetres {
            get {
                return ResourceManager.GetString("mainBksDXFUnitMillimetres", resourceCulture);
            }
        }

        public static string mainBksPrinteItemNotInstall {
            get {
                return ResourceManager.GetString("mainBksPrinteItemNotInstall", resourceCulture);
            }
        }

        public static string mainbkstgButtonSaveDxfAsFilter {
            get {
                return ResourceManager.GetString("mainbkstgButtonSaveDxfAsFilter", resourceCulture);
            }
        }

        public static string mainbkstgButtonSaveDxfAsTitle {
            get {
                return ResourceManager.GetString("mainbkstgButtonSaveDxfAsTitle", resourceCulture);
            }
        }

        public static string mainbkstgimageArIconTitle {
            get {
                return ResourceManager.GetString("mainbkstgimageArIconTitle", resourceCulture);
            }
        }

        public static string mainbstgBtnShowLogErro {
            get {
                return ResourceManager.GetString("mainbstgBtnShowLogErro", resourceCulture);
            }
        }

        public static string mainbstgCBSelectAll {
            get {
                return ResourceManager.GetString("mainbstgCBSelectAll", resourceCulture);
            }
        }

        public static string mainbstgLinkPrinterProperty {
            get {
                return ResourceManager.GetString("mainbstgLinkPrinterProperty", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFcboDXFType1 {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFcboDXFType1", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFcboDXFType2 {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFcboDXFType2", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFcboDXFType3 {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFcboDXFType3", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFcboDXFType4 {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFcboDXFType4", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFcboTxtBlk {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFcboTxtBlk", resourceCulture);
            }
        }

        public static string mainbstgSaveDXFStatusBar {
            get {
                return ResourceManager.GetString("mainbstgSaveDXFStatusBar", resourceCulture);
            }
        }

        public static string mainbstgTBImgSel {
            get {
                return ResourceManager.GetString("mainbstgTBImgSel", resourceCulture);
            }
        }

        public static string mainbstgTBLicenseInfo1 {
            get {
                return ResourceManager.GetString("mainbstgTBLicenseInfo1", resourceCulture);
            }
        }

        public static string mainbstgTBLicenseInfo2 {
            get {
                return ResourceManager.GetString("mainbstgTBLicenseInfo2", resourceCulture);
            }
        }

        public static string mainbstgTBOpenGLInfo {
            get {
                return ResourceManager.GetString("mainbstgTBOpenGLInfo", resourceCulture);
            }
        }

        public static string mainbstgTBOtherLInfo1 {
            get {
                return ResourceManager.GetString("mainbstgTBOtherLInfo1", resourceCulture);
            }
        }

        public static string mainbstgTBOtherLInfo2 {
            get {
                return ResourceManager.GetString("mainbstgTBOtherLInfo2", resourceCulture);
            }
        }

        public static string mainbstgTBPaperOrnt {
            get {
                return ResourceManager.GetString("mainbstgTBPaperOrnt", resourceCulture);
            }
        }

        public static string mainbstgTBPrinter {
            get {
                return ResourceManager.GetString("mainbstgTBPrinter", resourceCulture);
            }
        }

        public static string mainbstgTBPrintLayout {
            get {
                return ResourceManager.GetString("mainbstgTBPrintLayout", resourceCulture);
            }
        }

        public static string mainbstgTBPrintObj {
            get {
                return ResourceManager.GetString("mainbstgTBPrintObj", resourceCulture);
            }
        }

        public static string mainbstgTBPrintWS {
            get {
                return ResourceManager.GetString("mainbstgTBPrintWS", resourceCulture);
            }
        }

        public static string mainbstgTBStlOutRatio {
            get {
                return ResourceManager.GetString("mainbstgTBStlOutRatio", resourceCulture);
            }
        }

        public static string mainbstgTBUserInfo {
            get {
                return ResourceManager.GetString("mainbstgTBUserInfo", resourceCulture);
            }
        }

        public static string mainbstgTBWndEdit {
            get {
                return ResourceManager.GetString("mainbstgTBWndEdit", resourceCulture);
            }
        }

        public static string mainbstgTIPrint {
            get {
                return ResourceManager.GetString("mainbstgTIPrint", resourceCulture);
            }
        }

        public static string mainbtnAddFldrFldrName {
            get {
                return ResourceManager.GetString("mainbtnAddFldrFldrName", resourceCulture);
            }
        }

        public static string MainButtonStandardShape {
            get {
                return ResourceManager.GetString("MainButtonStandardShape", resourceCulture);
            }
        }

        public static string maincmbStatusBarPersItemModerate {
            get {
                return ResourceManager.GetString("maincmbStatusBarPersItemModerate", resourceCulture);
            }
        }
    }
}
