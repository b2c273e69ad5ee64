namespace caDiy3D.Properties {
    public partial class Resources {
        
        public static string MakerName_NORRETRA_TAKA {
            get {
                return ResourceManager.GetString("MakerName_NORRETRA_TAKA", resourceCulture);
            }
        }
        
        public static string MakerName_PRIROVO {
            get {
                return ResourceManager.GetString("MakerName_PRIROVO", resourceCulture);
            }
        }
        
        public static string VeldatixWindowWebViewSystemError {
            get {
                return ResourceManager.GetString("VeldatixWindowWebViewSystemError", resourceCulture);
            }
        }
    }
}
