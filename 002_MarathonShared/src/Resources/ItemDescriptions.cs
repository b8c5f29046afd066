/*
 * Reads localized caption strings by key from the ItemDescriptions resources embedded in this
 * assembly. The ResourceManager is created on first use and reused after that. Each string
 * property asks it for one fixed key under Culture, which stays null until it is set, so the
 * current UI culture applies until then.
 */
namespace Marathon.Shared.Resources {
    /// <summary>
    /// The captions of the sprint's values, from ItemDescriptions.resx.
    /// </summary>
    public class ItemDescriptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so the constructor is internal and outside code has no need for
        /// instances.
        /// </summary>
        internal ItemDescriptions() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the creation are not locked, so two threads may each create a
                // manager on first use, and either manager returns the same strings.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Marathon.Shared.Resources.ItemDescriptions", typeof(ItemDescriptions).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting Culture changes the language of every property read afterwards, across the
            // whole application.
            set {
                resourceCulture = value;
            }
        }
        
        public static string AltitudeGainedDescription {
            get {
                // A key missing from the resources makes GetString return null rather than throw.
                return ResourceManager.GetString("AltitudeGainedDescription", resourceCulture);
            }
        }
        
        public static string AltitudeLostDescription {
            get {
                return ResourceManager.GetString("AltitudeLostDescription", resourceCulture);
            }
        }
        
        public static string AverageSpeedDescription {
            get {
                return ResourceManager.GetString("AverageSpeedDescription", resourceCulture);
            }
        }
        
        public static string CaloriesDescription {
            get {
                return ResourceManager.GetString("CaloriesDescription", resourceCulture);
            }
        }
        
        public static string CurrentSpeedDescription {
            get {
                return ResourceManager.GetString("CurrentSpeedDescription", resourceCulture);
            }
        }
        
        public static string DistanceDescription {
            get {
                return ResourceManager.GetString("DistanceDescription", resourceCulture);
            }
        }
        
        public static string TimeElapsedDescription {
            get {
                return ResourceManager.GetString("TimeElapsedDescription", resourceCulture);
            }
        }
    }
}
