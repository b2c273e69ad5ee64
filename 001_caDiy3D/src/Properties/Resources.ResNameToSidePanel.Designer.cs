namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string ResName_diyMatAlumiChannel3 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiChannel3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiChannel4 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiChannel4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiFlatbar1 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiFlatbar1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiFlatbar2 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiFlatbar2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiFlatbar3 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiFlatbar3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiFlatbar4 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiFlatbar4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiPipe1 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiPipe1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiPipe2 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiPipe2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiPipe3 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiPipe3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatAlumiPipe4 {
            get {
                return ResourceManager.GetString("ResName_diyMatAlumiPipe4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatChannel_c1 {
            get {
                return ResourceManager.GetString("ResName_diyMatChannel_c1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatChannel_c2 {
            get {
                return ResourceManager.GetString("ResName_diyMatChannel_c2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatChannel_c3 {
            get {
                return ResourceManager.GetString("ResName_diyMatChannel_c3", resourceCulture);
            }
        }
        
        public static string ResName_diyMathSteel1 {
            get {
                return ResourceManager.GetString("ResName_diyMathSteel1", resourceCulture);
            }
        }
        
        public static string ResName_diyMathSteel2 {
            get {
                return ResourceManager.GetString("ResName_diyMathSteel2", resourceCulture);
            }
        }
        
        public static string ResName_diyMathSteel3 {
            get {
                return ResourceManager.GetString("ResName_diyMathSteel3", resourceCulture);
            }
        }
        
        public static string ResName_diyMathSteel4 {
            get {
                return ResourceManager.GetString("ResName_diyMathSteel4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelAngle1 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelAngle1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelAngle2 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelAngle2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelAngle3 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelAngle3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelAngle4 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelAngle4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelFlatbar1 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelFlatbar1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelFlatbar2 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelFlatbar2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelFlatbar3 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelFlatbar3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelFlatbar4 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelFlatbar4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelPipe1 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelPipe1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelPipe2 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelPipe2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelPipe3 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelPipe3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatSteelPipe4 {
            get {
                return ResourceManager.GetString("ResName_diyMatSteelPipe4", resourceCulture);
            }
        }
        
        public static string ResName_diyMattSteel1 {
            get {
                return ResourceManager.GetString("ResName_diyMattSteel1", resourceCulture);
            }
        }
        
        public static string ResName_diyMattSteel2 {
            get {
                return ResourceManager.GetString("ResName_diyMattSteel2", resourceCulture);
            }
        }
        
        public static string ResName_diyMattSteel3 {
            get {
                return ResourceManager.GetString("ResName_diyMattSteel3", resourceCulture);
            }
        }
        
        public static string ResName_diyMattSteel4 {
            get {
                return ResourceManager.GetString("ResName_diyMattSteel4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWaveBoard1 {
            get {
                return ResourceManager.GetString("ResName_diyMatWaveBoard1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWaveBoard2 {
            get {
                return ResourceManager.GetString("ResName_diyMatWaveBoard2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWaveBoard3 {
            get {
                return ResourceManager.GetString("ResName_diyMatWaveBoard3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWaveBoard4 {
            get {
                return ResourceManager.GetString("ResName_diyMatWaveBoard4", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWaveBoard5 {
            get {
                return ResourceManager.GetString("ResName_diyMatWaveBoard5", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWireMesh1 {
            get {
                return ResourceManager.GetString("ResName_diyMatWireMesh1", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWireMesh2 {
            get {
                return ResourceManager.GetString("ResName_diyMatWireMesh2", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWireMesh3 {
            get {
                return ResourceManager.GetString("ResName_diyMatWireMesh3", resourceCulture);
            }
        }
        
        public static string ResName_diyMatWireMesh4 {
            get {
                return ResourceManager.GetString("ResName_diyMatWireMesh4", resourceCulture);
            }
        }
        
        public static string RgstWndbuttonRegistCancel {
            get {
                return ResourceManager.GetString("RgstWndbuttonRegistCancel", resourceCulture);
            }
        }
        
        public static string RgstWndTitleAuthenticationNG {
            get {
                return ResourceManager.GetString("RgstWndTitleAuthenticationNG", resourceCulture);
            }
        }
        
        public static string RgstWndTitleAuthenticationOK {
            get {
                return ResourceManager.GetString("RgstWndTitleAuthenticationOK", resourceCulture);
            }
        }
        
        public static string RgstWndTitleNameEmpty {
            get {
                return ResourceManager.GetString("RgstWndTitleNameEmpty", resourceCulture);
            }
        }
        
        public static string RgstWndWMarkKey {
            get {
                return ResourceManager.GetString("RgstWndWMarkKey", resourceCulture);
            }
        }
        
        public static string RgstWndWMarkLicenseId {
            get {
                return ResourceManager.GetString("RgstWndWMarkLicenseId", resourceCulture);
            }
        }
        
        public static string RgstWndWMarkName {
            get {
                return ResourceManager.GetString("RgstWndWMarkName", resourceCulture);
            }
        }
        
        public static string RgstWndwTextBoxAddress {
            get {
                return ResourceManager.GetString("RgstWndwTextBoxAddress", resourceCulture);
            }
        }
        
        public static string RgstWndwTextBoxKey {
            get {
                return ResourceManager.GetString("RgstWndwTextBoxKey", resourceCulture);
            }
        }
        
        public static string RgstWndwTextBoxName {
            get {
                return ResourceManager.GetString("RgstWndwTextBoxName", resourceCulture);
            }
        }
        
        public static string SampleModel_Dopa {
            get {
                return ResourceManager.GetString("SampleModel_Dopa", resourceCulture);
            }
        }
        
        public static string SampleModel_Gardening {
            get {
                return ResourceManager.GetString("SampleModel_Gardening", resourceCulture);
            }
        }
        
        public static string SampleModel_Indoor {
            get {
                return ResourceManager.GetString("SampleModel_Indoor", resourceCulture);
            }
        }
        
        public static string SampleModel_KicoriDelivery {
            get {
                return ResourceManager.GetString("SampleModel_KicoriDelivery", resourceCulture);
            }
        }
        
        public static string SampleModel_Other {
            get {
                return ResourceManager.GetString("SampleModel_Other", resourceCulture);
            }
        }
        
        public static string SampleModel_Outdoor {
            get {
                return ResourceManager.GetString("SampleModel_Outdoor", resourceCulture);
            }
        }
        
        public static string SampleModel_Undifined {
            get {
                return ResourceManager.GetString("SampleModel_Undifined", resourceCulture);
            }
        }
        
        public static string SettingsWindow_BackGroundTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_BackGroundTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_BackGroundTab_Settings {
            get {
                return ResourceManager.GetString("SettingsWindow_BackGroundTab_Settings", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ButtonAllReset {
            get {
                return ResourceManager.GetString("SettingsWindow_ButtonAllReset", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("SettingsWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string SettingsWindow_buttonStumpInit {
            get {
                return ResourceManager.GetString("SettingsWindow_buttonStumpInit", resourceCulture);
            }
        }
        
        public static string SettingsWindow_checkVersion {
            get {
                return ResourceManager.GetString("SettingsWindow_checkVersion", resourceCulture);
            }
        }
        
        public static string SettingsWindow_checkWhatisNew {
            get {
                return ResourceManager.GetString("SettingsWindow_checkWhatisNew", resourceCulture);
            }
        }
        
        public static string SettingsWindow_FontSize {
            get {
                return ResourceManager.GetString("SettingsWindow_FontSize", resourceCulture);
            }
        }
        
        public static string SettingsWindow_FontStyle {
            get {
                return ResourceManager.GetString("SettingsWindow_FontStyle", resourceCulture);
            }
        }
        
        public static string SettingsWindow_FontTab_DispMethod {
            get {
                return ResourceManager.GetString("SettingsWindow_FontTab_DispMethod", resourceCulture);
            }
        }
        
        public static string SettingsWindow_FontTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_FontTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_GridTab_Dark1 {
            get {
                return ResourceManager.GetString("SettingsWindow_GridTab_Dark1", resourceCulture);
            }
        }
        
        public static string SettingsWindow_GridTab_Dark2 {
            get {
                return ResourceManager.GetString("SettingsWindow_GridTab_Dark2", resourceCulture);
            }
        }
        
        public static string SettingsWindow_GridTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_GridTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_GridTab_Light1 {
            get {
                return ResourceManager.GetString("SettingsWindow_GridTab_Light1", resourceCulture);
            }
        }
        
        public static string SettingsWindow_GridTab_Light2 {
            get {
                return ResourceManager.GetString("SettingsWindow_GridTab_Light2", resourceCulture);
            }
        }
        
        public static string SettingsWindow_listBoxStumpMenu1 {
            get {
                return ResourceManager.GetString("SettingsWindow_listBoxStumpMenu1", resourceCulture);
            }
        }
        
        public static string SettingsWindow_listBoxStumpMenu2 {
            get {
                return ResourceManager.GetString("SettingsWindow_listBoxStumpMenu2", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_ChangeMovePosition {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_ChangeMovePosition", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_ChangeRotationPosition {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_ChangeRotationPosition", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_DirectionalMove {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_DirectionalMove", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_MoveManipulatorSetting {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_MoveManipulatorSetting", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_PutDropToFloor {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_PutDropToFloor", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_ResetRotation {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_ResetRotation", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_RotateManipulatorSetting {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_RotateManipulatorSetting", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ManipulatorTab_RotationHandle {
            get {
                return ResourceManager.GetString("SettingsWindow_ManipulatorTab_RotationHandle", resourceCulture);
            }
        }
        
        public static string SettingsWindow_PartsNameTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_PartsNameTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_StampMenuTab_Commands {
            get {
                return ResourceManager.GetString("SettingsWindow_StampMenuTab_Commands", resourceCulture);
            }
        }
        
        public static string SettingsWindow_StumpMenuTab_Explanation {
            get {
                return ResourceManager.GetString("SettingsWindow_StumpMenuTab_Explanation", resourceCulture);
            }
        }
        
        public static string SettingsWindow_StumpMenuTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_StumpMenuTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_StumpMenuTab_StumpMenu {
            get {
                return ResourceManager.GetString("SettingsWindow_StumpMenuTab_StumpMenu", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_GuidanceMsgCnfTooltip {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_GuidanceMsgCnfTooltip", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_GuidanceMsgConfirmContent {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_GuidanceMsgConfirmContent", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_lblSetatSave {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_lblSetatSave", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_MsgCnfTooltip {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_MsgCnfTooltip", resourceCulture);
            }
        }

        public static string SettingsWindow_SystemTab_MsgConfirmContent {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_MsgConfirmContent", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_MsgConfirmOverlap {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_MsgConfirmOverlap", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_MsgConfirmOverlapTooltip {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_MsgConfirmOverlapTooltip", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_MsgConfirmSetting {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_MsgConfirmSetting", resourceCulture);
            }
        }
        
        public static string SettingsWindow_SystemTab_NoticeSettings {
            get {
                return ResourceManager.GetString("SettingsWindow_SystemTab_NoticeSettings", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_DarkThema {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_DarkThema", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_Header {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_Header", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_LightThema {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_LightThema", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_MainColor {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_MainColor", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_MainThema {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_MainThema", resourceCulture);
            }
        }
        
        public static string SettingsWindow_ThemaTab_SubColor {
            get {
                return ResourceManager.GetString("SettingsWindow_ThemaTab_SubColor", resourceCulture);
            }
        }
        
        public static string SettingsWindow_Title {
            get {
                return ResourceManager.GetString("SettingsWindow_Title", resourceCulture);
            }
        }
        
        public static string SettingsWindowCheckBoxDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowCheckBoxDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowCheckBoxDistFontStyeBold {
            get {
                return ResourceManager.GetString("SettingsWindowCheckBoxDistFontStyeBold", resourceCulture);
            }
        }
        
        public static string SettingsWindowCheckBoxDistFontStyeItalic {
            get {
                return ResourceManager.GetString("SettingsWindowCheckBoxDistFontStyeItalic", resourceCulture);
            }
        }
        
        public static string SettingsWindowColorDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowColorDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowFontDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowFontDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowFontSizeDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowFontSizeDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowFontStyleDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowFontStyleDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowLineWidthDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowLineWidthDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowOpacityDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowOpacityDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowRadioButtonDistFontSizeLarge {
            get {
                return ResourceManager.GetString("SettingsWindowRadioButtonDistFontSizeLarge", resourceCulture);
            }
        }
        
        public static string SettingsWindowRadioButtonDistFontSizeMedium {
            get {
                return ResourceManager.GetString("SettingsWindowRadioButtonDistFontSizeMedium", resourceCulture);
            }
        }

        public static string SettingsWindowRadioButtonDistFontSizeSmall {
            get {
                return ResourceManager.GetString("SettingsWindowRadioButtonDistFontSizeSmall", resourceCulture);
            }
        }

        public static string SettingsWindowTabRuler {
            get {
                return ResourceManager.GetString("SettingsWindowTabRuler", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtColorDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtColorDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDistFontSizeLarge {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDistFontSizeLarge", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDistFontSizeMedium {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDistFontSizeMedium", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDistFontSizeSmall {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDistFontSizeSmall", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDistFontStyeBold {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDistFontStyeBold", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtDistFontStyeItalic {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtDistFontStyeItalic", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtFontDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtFontDistanceDisplay", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtLineWidthDisplayDistance {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtLineWidthDisplayDistance", resourceCulture);
            }
        }
        
        public static string SettingsWindowTtipTxtOpacityDistanceDisplay {
            get {
                return ResourceManager.GetString("SettingsWindowTtipTxtOpacityDistanceDisplay", resourceCulture);
            }
        }
        
        public static string ShapeWindowButtonAdd {
            get {
                return ResourceManager.GetString("ShapeWindowButtonAdd", resourceCulture);
            }
        }
        
        public static string ShapeWindowButtonAddReturn {
            get {
                return ResourceManager.GetString("ShapeWindowButtonAddReturn", resourceCulture);
            }
        }
        
        public static string ShapeWindowButtonCancel {
            get {
                return ResourceManager.GetString("ShapeWindowButtonCancel", resourceCulture);
            }
        }
        
        public static string ShapeWindowCheckBoxNoAggregate {
            get {
                return ResourceManager.GetString("ShapeWindowCheckBoxNoAggregate", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType0 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType0", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType1 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType1", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType2 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType2", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType3 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType3", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType4 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType4", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType5 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType5", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType6 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType6", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxShapeType7 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxShapeType7", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxSphereType10 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxSphereType10", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxSphereType11 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxSphereType11", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxSphereType8 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxSphereType8", resourceCulture);
            }
        }
        
        public static string ShapeWindowComboboxSphereType9 {
            get {
                return ResourceManager.GetString("ShapeWindowComboboxSphereType9", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelBottomDepth {
            get {
                return ResourceManager.GetString("ShapeWindowLabelBottomDepth", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelBottomRadius {
            get {
                return ResourceManager.GetString("ShapeWindowLabelBottomRadius", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelBottomWidth {
            get {
                return ResourceManager.GetString("ShapeWindowLabelBottomWidth", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelHeight {
            get {
                return ResourceManager.GetString("ShapeWindowLabelHeight", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelName {
            get {
                return ResourceManager.GetString("ShapeWindowLabelName", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelPlaneShape {
            get {
                return ResourceManager.GetString("ShapeWindowLabelPlaneShape", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelPrice {
            get {
                return ResourceManager.GetString("ShapeWindowLabelPrice", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelSphereType {
            get {
                return ResourceManager.GetString("ShapeWindowLabelSphereType", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelTopSize {
            get {
                return ResourceManager.GetString("ShapeWindowLabelTopSize", resourceCulture);
            }
        }
        
        public static string ShapeWindowLabelWeight {
            get {
                return ResourceManager.GetString("ShapeWindowLabelWeight", resourceCulture);
            }
        }
        
        public static string ShapeWindowRadioButtonFrustum {
            get {
                return ResourceManager.GetString("ShapeWindowRadioButtonFrustum", resourceCulture);
            }
        }
        
        public static string ShapeWindowRadioButtonGimlet {
            get {
                return ResourceManager.GetString("ShapeWindowRadioButtonGimlet", resourceCulture);
            }
        }
        
        public static string ShapeWindowRadioButtonPillar {
            get {
                return ResourceManager.GetString("ShapeWindowRadioButtonPillar", resourceCulture);
            }
        }
        
        public static string ShapeWindowRadioButtonSphere {
            get {
                return ResourceManager.GetString("ShapeWindowRadioButtonSphere", resourceCulture);
            }
        }
        
        public static string ShapeWindowTextboxName {
            get {
                return ResourceManager.GetString("ShapeWindowTextboxName", resourceCulture);
            }
        }
        
        public static string ShapeWindowTextboxPrice {
            get {
                return ResourceManager.GetString("ShapeWindowTextboxPrice", resourceCulture);
            }
        }
        
        public static string ShapeWindowTitle {
            get {
                return ResourceManager.GetString("ShapeWindowTitle", resourceCulture);
            }
        }
        
        public static string sidepanelComboStyleEdgeOnly {
            get {
                return ResourceManager.GetString("sidepanelComboStyleEdgeOnly", resourceCulture);
            }
        }
        
        public static string sidepanelComboStyleNormal {
            get {
                return ResourceManager.GetString("sidepanelComboStyleNormal", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTtlChkDispEdge {
            get {
                return ResourceManager.GetString("sidepanelTtipTtlChkDispEdge", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTtlScrewChkLineDisp {
            get {
                return ResourceManager.GetString("sidepanelTtipTtlScrewChkLineDisp", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtChkAspectRatio {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtChkAspectRatio", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtChkDispEdge {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtChkDispEdge", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtChkFontBold {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtChkFontBold", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtChkFontFamily {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtChkFontFamily", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtChkFontItalic {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtChkFontItalic", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtContents {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtContents", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDimColor {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDimColor", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDimEndType {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDimEndType", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDimLineWidth {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDimLineWidth", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDimSubLineStyle {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDimSubLineStyle", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDrawStyle {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDrawStyle", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtDummy {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtDummy", resourceCulture);
            }
        }
        
        public static string sidepanelTtipTxtFolder {
            get {
                return ResourceManager.GetString("sidepanelTtipTxtFolder", resourceCulture);
            }
        }
    }
}
