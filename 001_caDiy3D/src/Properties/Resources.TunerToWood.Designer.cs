namespace caDiy3D.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    public partial class Resources {
        
        public static string TunerWoodWax_cheddaroak {
            get {
                return ResourceManager.GetString("TunerWoodWax_cheddaroak", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_cheek {
            get {
                return ResourceManager.GetString("TunerWoodWax_cheek", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_Jacobean {
            get {
                return ResourceManager.GetString("TunerWoodWax_Jacobean", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_RusticPine {
            get {
                return ResourceManager.GetString("TunerWoodWax_RusticPine", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_smokegray {
            get {
                return ResourceManager.GetString("TunerWoodWax_smokegray", resourceCulture);
            }
        }
        
        public static string TunerWoodWax_walnut {
            get {
                return ResourceManager.GetString("TunerWoodWax_walnut", resourceCulture);
            }
        }
        
        public static string TutorialBtnNext {
            get {
                return ResourceManager.GetString("TutorialBtnNext", resourceCulture);
            }
        }
        
        public static string TutorialBtnPrev {
            get {
                return ResourceManager.GetString("TutorialBtnPrev", resourceCulture);
            }
        }
        
        public static string TutorialChap01 {
            get {
                return ResourceManager.GetString("TutorialChap01", resourceCulture);
            }
        }
        
        public static string TutorialChap02 {
            get {
                return ResourceManager.GetString("TutorialChap02", resourceCulture);
            }
        }
        
        public static string TutorialChap03 {
            get {
                return ResourceManager.GetString("TutorialChap03", resourceCulture);
            }
        }
        
        public static string TutorialChap03_01 {
            get {
                return ResourceManager.GetString("TutorialChap03_01", resourceCulture);
            }
        }
        
        public static string TutorialChap03_02 {
            get {
                return ResourceManager.GetString("TutorialChap03_02", resourceCulture);
            }
        }
        
        public static string TutorialChap03_03 {
            get {
                return ResourceManager.GetString("TutorialChap03_03", resourceCulture);
            }
        }
        
        public static string TutorialChap03_04 {
            get {
                return ResourceManager.GetString("TutorialChap03_04", resourceCulture);
            }
        }
        
        public static string TutorialChap03_05 {
            get {
                return ResourceManager.GetString("TutorialChap03_05", resourceCulture);
            }
        }
        
        public static string TutorialChap03_06 {
            get {
                return ResourceManager.GetString("TutorialChap03_06", resourceCulture);
            }
        }
        
        public static string TutorialChap04 {
            get {
                return ResourceManager.GetString("TutorialChap04", resourceCulture);
            }
        }
        
        public static string TutorialChap04_01 {
            get {
                return ResourceManager.GetString("TutorialChap04_01", resourceCulture);
            }
        }
        
        public static string TutorialChap04_02 {
            get {
                return ResourceManager.GetString("TutorialChap04_02", resourceCulture);
            }
        }
        
        public static string TutorialChap04_03 {
            get {
                return ResourceManager.GetString("TutorialChap04_03", resourceCulture);
            }
        }
        
        public static string TutorialChap04_04 {
            get {
                return ResourceManager.GetString("TutorialChap04_04", resourceCulture);
            }
        }
        
        public static string TutorialChap04_05 {
            get {
                return ResourceManager.GetString("TutorialChap04_05", resourceCulture);
            }
        }
        
        public static string TutorialChap05 {
            get {
                return ResourceManager.GetString("TutorialChap05", resourceCulture);
            }
        }
        
        public static string TutorialChap05_01 {
            get {
                return ResourceManager.GetString("TutorialChap05_01", resourceCulture);
            }
        }
        
        public static string TutorialChap05_02 {
            get {
                return ResourceManager.GetString("TutorialChap05_02", resourceCulture);
            }
        }
        
        public static string TutorialChap05_03 {
            get {
                return ResourceManager.GetString("TutorialChap05_03", resourceCulture);
            }
        }
        
        public static string TutorialChap05_04 {
            get {
                return ResourceManager.GetString("TutorialChap05_04", resourceCulture);
            }
        }
        
        public static string TutorialDownloadErrorTryAfter {
            get {
                return ResourceManager.GetString("TutorialDownloadErrorTryAfter", resourceCulture);
            }
        }
        
        public static string TutorialDownloadingNow {
            get {
                return ResourceManager.GetString("TutorialDownloadingNow", resourceCulture);
            }
        }
        
        public static string TutorialNetWorkError {
            get {
                return ResourceManager.GetString("TutorialNetWorkError", resourceCulture);
            }
        }
        
        public static string TutorialWindowOldVer01 {
            get {
                return ResourceManager.GetString("TutorialWindowOldVer01", resourceCulture);
            }
        }
        
        public static string TutorialWindowOldVer02 {
            get {
                return ResourceManager.GetString("TutorialWindowOldVer02", resourceCulture);
            }
        }
        
        public static string TutorialWindowOldVer03 {
            get {
                return ResourceManager.GetString("TutorialWindowOldVer03", resourceCulture);
            }
        }
        
        public static string txtInfoDetails {
            get {
                return ResourceManager.GetString("txtInfoDetails", resourceCulture);
            }
        }
        
        public static string txtKeikaInfo {
            get {
                return ResourceManager.GetString("txtKeikaInfo", resourceCulture);
            }
        }
        
        public static string txtKinouSeigen1 {
            get {
                return ResourceManager.GetString("txtKinouSeigen1", resourceCulture);
            }
        }
        
        public static string txtKinouSeigen2 {
            get {
                return ResourceManager.GetString("txtKinouSeigen2", resourceCulture);
            }
        }
        
        public static string txtKinouSeigen3 {
            get {
                return ResourceManager.GetString("txtKinouSeigen3", resourceCulture);
            }
        }
        
        public static string txtSeigenKaiJo {
            get {
                return ResourceManager.GetString("txtSeigenKaiJo", resourceCulture);
            }
        }
        
        public static string txtThanks {
            get {
                return ResourceManager.GetString("txtThanks", resourceCulture);
            }
        }
        
        public static string UpdatebtnClose {
            get {
                return ResourceManager.GetString("UpdatebtnClose", resourceCulture);
            }
        }
        
        public static string UpdatebtnClose_OK {
            get {
                return ResourceManager.GetString("UpdatebtnClose_OK", resourceCulture);
            }
        }
        
        public static string UpdatebtnClose_OK_ToolTip {
            get {
                return ResourceManager.GetString("UpdatebtnClose_OK_ToolTip", resourceCulture);
            }
        }
        
        public static string UpdatebtnDownload {
            get {
                return ResourceManager.GetString("UpdatebtnDownload", resourceCulture);
            }
        }
        
        public static string UpdatebuttonInstall {
            get {
                return ResourceManager.GetString("UpdatebuttonInstall", resourceCulture);
            }
        }
        
        public static string UpdatebuttonInstallMsgConfirm {
            get {
                return ResourceManager.GetString("UpdatebuttonInstallMsgConfirm", resourceCulture);
            }
        }
        
        public static string UpdatebuttonInstallTtlConfirm {
            get {
                return ResourceManager.GetString("UpdatebuttonInstallTtlConfirm", resourceCulture);
            }
        }
        
        public static string UpdatechkNotNotify {
            get {
                return ResourceManager.GetString("UpdatechkNotNotify", resourceCulture);
            }
        }
        
        public static string UpdateTBNewVersionInfoTop {
            get {
                return ResourceManager.GetString("UpdateTBNewVersionInfoTop", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_ButtonCancel {
            get {
                return ResourceManager.GetString("UserExtentionWindow_ButtonCancel", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_labelRegistUser {
            get {
                return ResourceManager.GetString("UserExtentionWindow_labelRegistUser", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_labelUserAccount {
            get {
                return ResourceManager.GetString("UserExtentionWindow_labelUserAccount", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_labelUserAccountInfo {
            get {
                return ResourceManager.GetString("UserExtentionWindow_labelUserAccountInfo", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_textBoxUserExtention_Hint {
            get {
                return ResourceManager.GetString("UserExtentionWindow_textBoxUserExtention_Hint", resourceCulture);
            }
        }
        
        public static string UserExtentionWindow_Title {
            get {
                return ResourceManager.GetString("UserExtentionWindow_Title", resourceCulture);
            }
        }
        
        public static string UserPost_Camping {
            get {
                return ResourceManager.GetString("UserPost_Camping", resourceCulture);
            }
        }
        
        public static string UserPost_ChildrensModel {
            get {
                return ResourceManager.GetString("UserPost_ChildrensModel", resourceCulture);
            }
        }
        
        public static string UserPost_Convenient_Innovative {
            get {
                return ResourceManager.GetString("UserPost_Convenient_Innovative", resourceCulture);
            }
        }
        
        public static string UserPost_Gardening {
            get {
                return ResourceManager.GetString("UserPost_Gardening", resourceCulture);
            }
        }
        
        public static string UserPost_GorgeousModel {
            get {
                return ResourceManager.GetString("UserPost_GorgeousModel", resourceCulture);
            }
        }
        
        public static string UserPost_HousePlan_Simulation {
            get {
                return ResourceManager.GetString("UserPost_HousePlan_Simulation", resourceCulture);
            }
        }
        
        public static string UserPost_Indoor_Accessories {
            get {
                return ResourceManager.GetString("UserPost_Indoor_Accessories", resourceCulture);
            }
        }
        
        public static string UserPost_Indoor_Furniture {
            get {
                return ResourceManager.GetString("UserPost_Indoor_Furniture", resourceCulture);
            }
        }
        
        public static string UserPost_Indoor_Interior {
            get {
                return ResourceManager.GetString("UserPost_Indoor_Interior", resourceCulture);
            }
        }
        
        public static string UserPost_Outdoor_Accessories {
            get {
                return ResourceManager.GetString("UserPost_Outdoor_Accessories", resourceCulture);
            }
        }
        
        public static string UserPost_Outdoor_Exterior {
            get {
                return ResourceManager.GetString("UserPost_Outdoor_Exterior", resourceCulture);
            }
        }
        
        public static string UserPost_Outdoor_Furniture {
            get {
                return ResourceManager.GetString("UserPost_Outdoor_Furniture", resourceCulture);
            }
        }
        
        public static string UserPost_PrettyModel {
            get {
                return ResourceManager.GetString("UserPost_PrettyModel", resourceCulture);
            }
        }
        
        public static string UserPost_Undifined {
            get {
                return ResourceManager.GetString("UserPost_Undifined", resourceCulture);
            }
        }
        
        public static string Weight_Kilogram {
            get {
                return ResourceManager.GetString("Weight_Kilogram", resourceCulture);
            }
        }
        
        public static string WhatisNewNotNotify {
            get {
                return ResourceManager.GetString("WhatisNewNotNotify", resourceCulture);
            }
        }
        
        public static string WoodCuttingEstimate {
            get {
                return ResourceManager.GetString("WoodCuttingEstimate", resourceCulture);
            }
        }
    }
}
