namespace Marathon.Mobile.Services.GpsServices {
    using System.Reflection;
    using System.Resources;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Globalization;

    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    class GpsLocalization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GpsLocalization() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Marathon.Mobile.Services.GpsServices.GpsLocalization", typeof(GpsLocalization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DopExcellent {
            get {
                return ResourceManager.GetString("DopExcellent", resourceCulture);
            }
        }
        
        internal static string DopFair {
            get {
                return ResourceManager.GetString("DopFair", resourceCulture);
            }
        }
        
        internal static string DopGood {
            get {
                return ResourceManager.GetString("DopGood", resourceCulture);
            }
        }
        
        internal static string DopIdeal {
            get {
                return ResourceManager.GetString("DopIdeal", resourceCulture);
            }
        }
        
        internal static string DopModerate {
            get {
                return ResourceManager.GetString("DopModerate", resourceCulture);
            }
        }
        
        internal static string DopPoor {
            get {
                return ResourceManager.GetString("DopPoor", resourceCulture);
            }
        }
    }
}
