#pragma warning disable 1591

namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string sidepanelTtipTxtFontSize {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtFontSize", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtLineStyleColorSet {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtLineStyleColorSet", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtObjectID {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtObjectID", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtOrignOperation {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtOrignOperation", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtOutAggregate {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtOutAggregate", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtPicFileLoad {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtPicFileLoad", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtPicFileName {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtPicFileName", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtPictureStyleColorSet {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtPictureStyleColorSet", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewChkLineDisp {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewChkLineDisp", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewDepth {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewDepth", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewLayout {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewLayout", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewLength {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewLength", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewLineStyle {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewLineStyle", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewLineWidth {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewLineWidth", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewStyleColorSet {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewStyleColorSet", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtScrewSubLineStyle {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtScrewSubLineStyle", resourceCulture);
            }
        }
        
        public static string splashlabelMessage {
            get {
                return ResourceManager.GetString("splashlabelMessage", resourceCulture);
            }
        }
        
        public static string StandardDataSetBasic {
            get {
                return ResourceManager.GetString("StandardDataSetBasic", resourceCulture);
            }
        }
        
        public static string StandardDataSetKicori {
            get {
                return ResourceManager.GetString("StandardDataSetKicori", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("StandardEditWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_ButtonOk {
            get {
                return ResourceManager.GetString("StandardEditWindow_ButtonOk", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_ButtonOkContinue {
            get {
                return ResourceManager.GetString("StandardEditWindow_ButtonOkContinue", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_Custom {
            get {
                return ResourceManager.GetString("StandardEditWindow_Custom", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_labelboxTubetype_R {
            get {
                return ResourceManager.GetString("StandardEditWindow_labelboxTubetype_R", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_labelWireMeshD {
            get {
                return ResourceManager.GetString("StandardEditWindow_labelWireMeshD", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_labelWireMeshP1 {
            get {
                return ResourceManager.GetString("StandardEditWindow_labelWireMeshP1", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_labelWireMeshP2 {
            get {
                return ResourceManager.GetString("StandardEditWindow_labelWireMeshP2", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatLength {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatLength", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatLength2 {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatLength2", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatPrice {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatPrice", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatThickness {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatThickness", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatWidth {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatWidth", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_MatWidth2 {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_MatWidth2", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_PriceUnit {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_PriceUnit", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lbl_Remarks {
            get {
                return ResourceManager.GetString("StandardEditWindow_lbl_Remarks", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_lblMatWeight {
            get {
                return ResourceManager.GetString("StandardEditWindow_lblMatWeight", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_NewStd {
            get {
                return ResourceManager.GetString("StandardEditWindow_NewStd", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_textBoxInfo_Hint {
            get {
                return ResourceManager.GetString("StandardEditWindow_textBoxInfo_Hint", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_textStandardTypeName_Hint {
            get {
                return ResourceManager.GetString("StandardEditWindow_textStandardTypeName_Hint", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_Upd {
            get {
                return ResourceManager.GetString("StandardEditWindow_Upd", resourceCulture);
            }
        }
        
        public static string StandardEditWindow_UpdStd {
            get {
                return ResourceManager.GetString("StandardEditWindow_UpdStd", resourceCulture);
            }
        }
        
        public static string StandardSetCreateWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("StandardSetCreateWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string StandardSetCreateWindow_NameHint {
            get {
                return ResourceManager.GetString("StandardSetCreateWindow_NameHint", resourceCulture);
            }
        }
        
        public static string StandardSetCreateWindow_Title {
            get {
                return ResourceManager.GetString("StandardSetCreateWindow_Title", resourceCulture);
            }
        }
        
        public static string StandardSetCreateWindow_TitleChange {
            get {
                return ResourceManager.GetString("StandardSetCreateWindow_TitleChange", resourceCulture);
            }
        }
        
        public static string StandardSetCreateWindow_TitleCopy {
            get {
                return ResourceManager.GetString("StandardSetCreateWindow_TitleCopy", resourceCulture);
            }
        }
        
        public static string statusbarTextArea2 {
            get {
                return ResourceManager.GetString("statusbarTextArea2", resourceCulture);
            }
        }
        
        public static string statusbarTtipTxtAnimationOnOff {
            get {
                return ResourceManager.GetString("statusbarTtipTxtAnimationOnOff", resourceCulture);
            }
        }
        
        public static string statusbarTtipTxtAutoSnapSW {
            get {
                return ResourceManager.GetString("statusbarTtipTxtAutoSnapSW", resourceCulture);
            }
        }
        
        public static string StatusBarTtipTxtAxisLocal {
            get {
                return ResourceManager.GetString("StatusBarTtipTxtAxisLocal", resourceCulture);
            }
        }
        
        public static string StatusBarTtipTxtAxisWorld {
            get {
                return ResourceManager.GetString("StatusBarTtipTxtAxisWorld", resourceCulture);
            }
        }
        
        public static string statusbarTtipTxtBalloonSW {
            get {
                return ResourceManager.GetString("statusbarTtipTxtBalloonSW", resourceCulture);
            }
        }
        
        public static string statusbarTtipTxtCameraSW {
            get {
                return ResourceManager.GetString("statusbarTtipTxtCameraSW", resourceCulture);
            }
        }
        
        public static string statusbarTtipTxtSoundSW {
            get {
                return ResourceManager.GetString("statusbarTtipTxtSoundSW", resourceCulture);
            }
        }
        
        public static string STD_BasswoodPlywood {
            get {
                return ResourceManager.GetString("STD_BasswoodPlywood", resourceCulture);
            }
        }
        
        public static string STD_LaminatedPaulownia13mm {
            get {
                return ResourceManager.GetString("STD_LaminatedPaulownia13mm", resourceCulture);
            }
        }
        
        public static string STD_LaminatedPine13mm {
            get {
                return ResourceManager.GetString("STD_LaminatedPine13mm", resourceCulture);
            }
        }
        
        public static string STD_LaminatedPine15mm {
            get {
                return ResourceManager.GetString("STD_LaminatedPine15mm", resourceCulture);
            }
        }
        
        public static string STD_LaminatedPine18mm {
            get {
                return ResourceManager.GetString("STD_LaminatedPine18mm", resourceCulture);
            }
        }
        
        public static string STD_LaminatedPine25mm {
            get {
                return ResourceManager.GetString("STD_LaminatedPine25mm", resourceCulture);
            }
        }
        
        public static string STD_LauanVeneer {
            get {
                return ResourceManager.GetString("STD_LauanVeneer", resourceCulture);
            }
        }
        
        public static string STD_OSBPlywood {
            get {
                return ResourceManager.GetString("STD_OSBPlywood", resourceCulture);
            }
        }
        
        public static string STD_PineRoundBoard {
            get {
                return ResourceManager.GetString("STD_PineRoundBoard", resourceCulture);
            }
        }
        
        public static string STD_PlatedPipe {
            get {
                return ResourceManager.GetString("STD_PlatedPipe", resourceCulture);
            }
        }
        
        public static string STD_PVCPipe {
            get {
                return ResourceManager.GetString("STD_PVCPipe", resourceCulture);
            }
        }
        
        public static string STD_RoundBoard {
            get {
                return ResourceManager.GetString("STD_RoundBoard", resourceCulture);
            }
        }
        
        public static string STD_SinglePipe {
            get {
                return ResourceManager.GetString("STD_SinglePipe", resourceCulture);
            }
        }
        
        public static string STD_SizePreset6feet {
            get {
                return ResourceManager.GetString("STD_SizePreset6feet", resourceCulture);
            }
        }
        
        public static string STD_SizePreset8feet {
            get {
                return ResourceManager.GetString("STD_SizePreset8feet", resourceCulture);
            }
        }
        
        public static string STD_SoftwoodPlywood {
            get {
                return ResourceManager.GetString("STD_SoftwoodPlywood", resourceCulture);
            }
        }
        
        public static string STD_SPF1x1 {
            get {
                return ResourceManager.GetString("STD_SPF1x1", resourceCulture);
            }
        }
        
        public static string STD_SPF1x10 {
            get {
                return ResourceManager.GetString("STD_SPF1x10", resourceCulture);
            }
        }
        
        public static string STD_SPF1x12 {
            get {
                return ResourceManager.GetString("STD_SPF1x12", resourceCulture);
            }
        }
        
        public static string STD_SPF1x2 {
            get {
                return ResourceManager.GetString("STD_SPF1x2", resourceCulture);
            }
        }
        
        public static string STD_SPF1x4 {
            get {
                return ResourceManager.GetString("STD_SPF1x4", resourceCulture);
            }
        }
        
        public static string STD_SPF1x6 {
            get {
                return ResourceManager.GetString("STD_SPF1x6", resourceCulture);
            }
        }
        
        public static string STD_SPF1x8 {
            get {
                return ResourceManager.GetString("STD_SPF1x8", resourceCulture);
            }
        }
        
        public static string STD_SPF2x10 {
            get {
                return ResourceManager.GetString("STD_SPF2x10", resourceCulture);
            }
        }
        
        public static string STD_SPF2x12 {
            get {
                return ResourceManager.GetString("STD_SPF2x12", resourceCulture);
            }
        }
        
        public static string STD_SPF2x2 {
            get {
                return ResourceManager.GetString("STD_SPF2x2", resourceCulture);
            }
        }
        
        public static string STD_SPF2x3 {
            get {
                return ResourceManager.GetString("STD_SPF2x3", resourceCulture);
            }
        }
        
        public static string STD_SPF2x4 {
            get {
                return ResourceManager.GetString("STD_SPF2x4", resourceCulture);
            }
        }
        
        public static string STD_SPF2x6 {
            get {
                return ResourceManager.GetString("STD_SPF2x6", resourceCulture);
            }
        }
        
        public static string STD_SPF2x8 {
            get {
                return ResourceManager.GetString("STD_SPF2x8", resourceCulture);
            }
        }
        
        public static string STD_SPF4x4 {
            get {
                return ResourceManager.GetString("STD_SPF4x4", resourceCulture);
            }
        }
        
        public static string STD_SPF6x6 {
            get {
                return ResourceManager.GetString("STD_SPF6x6", resourceCulture);
            }
        }
        
        public static string STD_StainlessPipe {
            get {
                return ResourceManager.GetString("STD_StainlessPipe", resourceCulture);
            }
        }
        
        public static string STD_SteelPipe {
            get {
                return ResourceManager.GetString("STD_SteelPipe", resourceCulture);
            }
        }
        
        public static string STD_TropicalWoodCylinder {
            get {
                return ResourceManager.GetString("STD_TropicalWoodCylinder", resourceCulture);
            }
        }
        
        public static string STD_WhiteAshCylinder {
            get {
                return ResourceManager.GetString("STD_WhiteAshCylinder", resourceCulture);
            }
        }
        
        public static string stdPaintSet_beige {
            get {
                return ResourceManager.GetString("stdPaintSet_beige", resourceCulture);
            }
        }
        
        public static string stdPaintSet_black {
            get {
                return ResourceManager.GetString("stdPaintSet_black", resourceCulture);
            }
        }
        
        public static string stdPaintSet_blue {
            get {
                return ResourceManager.GetString("stdPaintSet_blue", resourceCulture);
            }
        }
        
        public static string stdPaintSet_bluegreen {
            get {
                return ResourceManager.GetString("stdPaintSet_bluegreen", resourceCulture);
            }
        }
        
        public static string stdPaintSet_brick {
            get {
                return ResourceManager.GetString("stdPaintSet_brick", resourceCulture);
            }
        }
        
        public static string stdPaintSet_brown {
            get {
                return ResourceManager.GetString("stdPaintSet_brown", resourceCulture);
            }
        }
        
        public static string stdPaintSet_cyan {
            get {
                return ResourceManager.GetString("stdPaintSet_cyan", resourceCulture);
            }
        }
        
        public static string stdPaintSet_darkblue {
            get {
                return ResourceManager.GetString("stdPaintSet_darkblue", resourceCulture);
            }
        }
        
        public static string stdPaintSet_darkgreen {
            get {
                return ResourceManager.GetString("stdPaintSet_darkgreen", resourceCulture);
            }
        }
        
        public static string stdPaintSet_glassgreen {
            get {
                return ResourceManager.GetString("stdPaintSet_glassgreen", resourceCulture);
            }
        }
        
        public static string stdPaintSet_gold {
            get {
                return ResourceManager.GetString("stdPaintSet_gold", resourceCulture);
            }
        }
        
        public static string stdPaintSet_gray {
            get {
                return ResourceManager.GetString("stdPaintSet_gray", resourceCulture);
            }
        }
        
        public static string stdPaintSet_green {
            get {
                return ResourceManager.GetString("stdPaintSet_green", resourceCulture);
            }
        }
        
        public static string stdPaintSet_lavender {
            get {
                return ResourceManager.GetString("stdPaintSet_lavender", resourceCulture);
            }
        }
        
        public static string stdPaintSet_lightblue {
            get {
                return ResourceManager.GetString("stdPaintSet_lightblue", resourceCulture);
            }
        }
        
        public static string stdPaintSet_lightgray {
            get {
                return ResourceManager.GetString("stdPaintSet_lightgray", resourceCulture);
            }
        }
        
        public static string stdPaintSet_magenta {
            get {
                return ResourceManager.GetString("stdPaintSet_magenta", resourceCulture);
            }
        }
        
        public static string stdPaintSet_ochre {
            get {
                return ResourceManager.GetString("stdPaintSet_ochre", resourceCulture);
            }
        }
        
        public static string stdPaintSet_olive {
            get {
                return ResourceManager.GetString("stdPaintSet_olive", resourceCulture);
            }
        }
        
        public static string stdPaintSet_orange {
            get {
                return ResourceManager.GetString("stdPaintSet_orange", resourceCulture);
            }
        }
        
        public static string stdPaintSet_peach {
            get {
                return ResourceManager.GetString("stdPaintSet_peach", resourceCulture);
            }
        }
        
        public static string stdPaintSet_pink {
            get {
                return ResourceManager.GetString("stdPaintSet_pink", resourceCulture);
            }
        }
        
        public static string stdPaintSet_purple {
            get {
                return ResourceManager.GetString("stdPaintSet_purple", resourceCulture);
            }
        }
        
        public static string stdPaintSet_red {
            get {
                return ResourceManager.GetString("stdPaintSet_red", resourceCulture);
            }
        }
        
        public static string stdPaintSet_violet {
            get {
                return ResourceManager.GetString("stdPaintSet_violet", resourceCulture);
            }
        }
        
        public static string stdPaintSet_white {
            get {
                return ResourceManager.GetString("stdPaintSet_white", resourceCulture);
            }
        }
        
        public static string stdPaintSet_winered {
            get {
                return ResourceManager.GetString("stdPaintSet_winered", resourceCulture);
            }
        }
        
        public static string stdPaintSet_yellow {
            get {
                return ResourceManager.GetString("stdPaintSet_yellow", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_HOXANWATCOOIL {
            get {
                return ResourceManager.GetString("stdPaintSetName_HOXANWATCOOIL", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_stdPaintSet {
            get {
                return ResourceManager.GetString("stdPaintSetName_stdPaintSet", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_turnerGardenPaint {
            get {
                return ResourceManager.GetString("stdPaintSetName_turnerGardenPaint", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_turnerIronPaint {
            get {
                return ResourceManager.GetString("stdPaintSetName_turnerIronPaint", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_turnerMilkPaint {
            get {
                return ResourceManager.GetString("stdPaintSetName_turnerMilkPaint", resourceCulture);
            }
        }
        
        public static string stdPaintSetName_turnerWoodWaxPaint {
            get {
                return ResourceManager.GetString("stdPaintSetName_turnerWoodWaxPaint", resourceCulture);
            }
        }
        
        public static string StumpMenuClosehint {
            get {
                return ResourceManager.GetString("StumpMenuClosehint", resourceCulture);
            }
        }
        
        public static string StumpMenuCopyhint {
            get {
                return ResourceManager.GetString("StumpMenuCopyhint", resourceCulture);
            }
        }
        
        public static string StumpMenuCornerRoundhint {
            get {
                return ResourceManager.GetString("StumpMenuCornerRoundhint", resourceCulture);
            }
        }
        
        public static string StumpMenuDeletehint {
            get {
                return ResourceManager.GetString("StumpMenuDeletehint", resourceCulture);
            }
        }
        
        public static string StumpMenuDiagProchint {
            get {
                return ResourceManager.GetString("StumpMenuDiagProchint", resourceCulture);
            }
        }
        
        public static string StumpMenuDropClosehint {
            get {
                return ResourceManager.GetString("StumpMenuDropClosehint", resourceCulture);
            }
        }
        
        public static string StumpMenuDropDropToFloorhint {
            get {
                return ResourceManager.GetString("StumpMenuDropDropToFloorhint", resourceCulture);
            }
        }
        
        public static string StumpMenuDropItemClose {
            get {
                return ResourceManager.GetString("StumpMenuDropItemClose", resourceCulture);
            }
        }
        
        public static string StumpMenuDropItemDropToFloor {
            get {
                return ResourceManager.GetString("StumpMenuDropItemDropToFloor", resourceCulture);
            }
        }
        
        public static string StumpMenuDropItemPutAllToFloor {
            get {
                return ResourceManager.GetString("StumpMenuDropItemPutAllToFloor", resourceCulture);
            }
        }
        
        public static string StumpMenuDropItemPutToFloor {
            get {
                return ResourceManager.GetString("StumpMenuDropItemPutToFloor", resourceCulture);
            }
        }
        
        public static string StumpMenuDropPutAllToFloorhint {
            get {
                return ResourceManager.GetString("StumpMenuDropPutAllToFloorhint", resourceCulture);
            }
        }
        
        public static string StumpMenuDropPutToFloorhint {
            get {
                return ResourceManager.GetString("StumpMenuDropPutToFloorhint", resourceCulture);
            }
        }
        
        public static string StumpMenuHideTemphint {
            get {
                return ResourceManager.GetString("StumpMenuHideTemphint", resourceCulture);
            }
        }
        
        public static string StumpMenuItemClose {
            get {
                return ResourceManager.GetString("StumpMenuItemClose", resourceCulture);
            }
        }
        
        public static string StumpMenuItemCopy {
            get {
                return ResourceManager.GetString("StumpMenuItemCopy", resourceCulture);
            }
        }
        
        public static string StumpMenuItemCornerRound {
            get {
                return ResourceManager.GetString("StumpMenuItemCornerRound", resourceCulture);
            }
        }
        
        public static string StumpMenuItemDelete {
            get {
                return ResourceManager.GetString("StumpMenuItemDelete", resourceCulture);
            }
        }
        
        public static string StumpMenuItemDiagProc {
            get {
                return ResourceManager.GetString("StumpMenuItemDiagProc", resourceCulture);
            }
        }
        
        public static string StumpMenuItemHideTemp {
            get {
                return ResourceManager.GetString("StumpMenuItemHideTemp", resourceCulture);
            }
        }
        
        public static string StumpMenuItemMove {
            get {
                return ResourceManager.GetString("StumpMenuItemMove", resourceCulture);
            }
        }
        
        public static string StumpMenuItemSizeChange {
            get {
                return ResourceManager.GetString("StumpMenuItemSizeChange", resourceCulture);
            }
        }
        
        public static string StumpMenuMovehint {
            get {
                return ResourceManager.GetString("StumpMenuMovehint", resourceCulture);
            }
        }
        
        public static string StumpMenuOperationhint {
            get {
                return ResourceManager.GetString("StumpMenuOperationhint", resourceCulture);
            }
        }
        
        public static string StumpMenuRotationhint {
            get {
                return ResourceManager.GetString("StumpMenuRotationhint", resourceCulture);
            }
        }
        
        public static string StumpMenuSizeChangehint {
            get {
                return ResourceManager.GetString("StumpMenuSizeChangehint", resourceCulture);
            }
        }
        
        public static string symbolThirdBracketEnd {
            get {
                return ResourceManager.GetString("symbolThirdBracketEnd", resourceCulture);
            }
        }
        
        public static string symbolThirdBracketST {
            get {
                return ResourceManager.GetString("symbolThirdBracketST", resourceCulture);
            }
        }
        
        public static string tabletTtipTitleModeMultipleSelection {
            get {
                return ResourceManager.GetString("tabletTtipTitleModeMultipleSelection", resourceCulture);
            }
        }
        
        public static string tabletTtipTitleModePan {
            get {
                return ResourceManager.GetString("tabletTtipTitleModePan", resourceCulture);
            }
        }
        
        public static string tabletTtipTitleModeRotate {
            get {
                return ResourceManager.GetString("tabletTtipTitleModeRotate", resourceCulture);
            }
        }
        
        public static string tabletTtipTitleModeSelection {
            get {
                return ResourceManager.GetString("tabletTtipTitleModeSelection", resourceCulture);
            }
        }
        
        public static string tabletTtipTitleModeZoom {
            get {
                return ResourceManager.GetString("tabletTtipTitleModeZoom", resourceCulture);
            }
        }
        
        public static string tabletTtipTxtModeMultipleSelection {
            get {
                return ResourceManager.GetString("tabletTtipTxtModeMultipleSelection", resourceCulture);
            }
        }
        
        public static string tabletTtipTxtModePan {
            get {
                return ResourceManager.GetString("tabletTtipTxtModePan", resourceCulture);
            }
        }
        
        public static string tabletTtipTxtModeRotate {
            get {
                return ResourceManager.GetString("tabletTtipTxtModeRotate", resourceCulture);
            }
        }
        
        public static string tabletTtipTxtModeSelection {
            get {
                return ResourceManager.GetString("tabletTtipTxtModeSelection", resourceCulture);
            }
        }
        
        public static string tabletTtipTxtModeZoom {
            get {
                return ResourceManager.GetString("tabletTtipTxtModeZoom", resourceCulture);
            }
        }
        
        public static string tabletTxtModeMultipleSelection {
            get {
                return ResourceManager.GetString("tabletTxtModeMultipleSelection", resourceCulture);
            }
        }
        
        public static string Text_Copyright {
            get {
                return ResourceManager.GetString("Text_Copyright", resourceCulture);
            }
        }
        
        public static string TextBoxPartsName_Hint {
            get {
                return ResourceManager.GetString("TextBoxPartsName_Hint", resourceCulture);
            }
        }
        
        public static string TileInterior100 {
            get {
                return ResourceManager.GetString("TileInterior100", resourceCulture);
            }
        }
        
        public static string TileInterior50 {
            get {
                return ResourceManager.GetString("TileInterior50", resourceCulture);
            }
        }
        
        public static string TotalWeight {
            get {
                return ResourceManager.GetString("TotalWeight", resourceCulture);
            }
        }
        
        public static string TrailVersionAddMessage {
            get {
                return ResourceManager.GetString("TrailVersionAddMessage", resourceCulture);
            }
        }
        
        public static string TraiWndbuttonGoSite {
            get {
                return ResourceManager.GetString("TraiWndbuttonGoSite", resourceCulture);
            }
        }
        
        public static string TraiWndbuttonRegist {
            get {
                return ResourceManager.GetString("TraiWndbuttonRegist", resourceCulture);
            }
        }
        
        public static string TraiWndbuttonTrial {
            get {
                return ResourceManager.GetString("TraiWndbuttonTrial", resourceCulture);
            }
        }
        
        public static string TraiWndlabelRemainTrial {
            get {
                return ResourceManager.GetString("TraiWndlabelRemainTrial", resourceCulture);
            }
        }
        
        public static string TrialWndbuttonGoSite {
            get {
                return ResourceManager.GetString("TrialWndbuttonGoSite", resourceCulture);
            }
        }
        
        public static string TrialWndbuttonRegist {
            get {
                return ResourceManager.GetString("TrialWndbuttonRegist", resourceCulture);
            }
        }
        
        public static string TrialWndbuttonTrial {
            get {
                return ResourceManager.GetString("TrialWndbuttonTrial", resourceCulture);
            }
        }
        
        public static string TrialWndtxtRemainTime {
            get {
                return ResourceManager.GetString("TrialWndtxtRemainTime", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_antiquerose {
            get {
                return ResourceManager.GetString("TunerGardePaint_antiquerose", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_buttercream {
            get {
                return ResourceManager.GetString("TunerGardePaint_buttercream", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_chocolatebrown {
            get {
                return ResourceManager.GetString("TunerGardePaint_chocolatebrown", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_cloudyblue {
            get {
                return ResourceManager.GetString("TunerGardePaint_cloudyblue", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_countryolive {
            get {
                return ResourceManager.GetString("TunerGardePaint_countryolive", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_cranberryred {
            get {
                return ResourceManager.GetString("TunerGardePaint_cranberryred", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_foresttree {
            get {
                return ResourceManager.GetString("TunerGardePaint_foresttree", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_jeansblue {
            get {
                return ResourceManager.GetString("TunerGardePaint_jeansblue", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_midnightblue {
            get {
                return ResourceManager.GetString("TunerGardePaint_midnightblue", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_milkteaglaze {
            get {
                return ResourceManager.GetString("TunerGardePaint_milkteaglaze", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_milkywhite {
            get {
                return ResourceManager.GetString("TunerGardePaint_milkywhite", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_mimosayellow {
            get {
                return ResourceManager.GetString("TunerGardePaint_mimosayellow", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_mortargray {
            get {
                return ResourceManager.GetString("TunerGardePaint_mortargray", resourceCulture);
            }
        }
        
        public static string TunerGardePaint_naturalmint {
            get {
                return ResourceManager.GetString("TunerGardePaint_naturalmint", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_AntiqueBronze {
            get {
                return ResourceManager.GetString("TunerIronPaint_AntiqueBronze", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_antiquegold {
            get {
                return ResourceManager.GetString("TunerIronPaint_antiquegold", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_AntiqueSilver {
            get {
                return ResourceManager.GetString("TunerIronPaint_AntiqueSilver", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_bronzegreen {
            get {
                return ResourceManager.GetString("TunerIronPaint_bronzegreen", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_greenpatina {
            get {
                return ResourceManager.GetString("TunerIronPaint_greenpatina", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_ironblack {
            get {
                return ResourceManager.GetString("TunerIronPaint_ironblack", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_ironbrown {
            get {
                return ResourceManager.GetString("TunerIronPaint_ironbrown", resourceCulture);
            }
        }
        
        public static string TunerIronPaint_lightgold {
            get {
                return ResourceManager.GetString("TunerIronPaint_lightgold", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_antiquegray {
            get {
                return ResourceManager.GetString("TunerWoodWax_antiquegray", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_beigegray {
            get {
                return ResourceManager.GetString("TunerWoodWax_beigegray", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_charcoalgray {
            get {
                return ResourceManager.GetString("TunerWoodWax_charcoalgray", resourceCulture);
            }
        }
    }
}
