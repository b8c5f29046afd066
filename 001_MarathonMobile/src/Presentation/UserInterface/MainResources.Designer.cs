namespace Marathon.Mobile.Presentation.UserInterface {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class MainResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Marathon.Mobile.Presentation.UserInterface.MainResources", typeof(MainResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AltitudeDiagramDescription {
            get {
                return ResourceManager.GetString("AltitudeDiagramDescription", resourceCulture);
            }
        }
        
        public static string AltitudeGainedDescription {
            get {
                return ResourceManager.GetString("AltitudeGainedDescription", resourceCulture);
            }
        }
        
        public static string AltitudeLostDescription {
            get {
                return ResourceManager.GetString("AltitudeLostDescription", resourceCulture);
            }
        }
        
        public static string ApplicationForgotRunning {
            get {
                return ResourceManager.GetString("ApplicationForgotRunning", resourceCulture);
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
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string ConfirmNewSprintWhenUnsaved {
            get {
                return ResourceManager.GetString("ConfirmNewSprintWhenUnsaved", resourceCulture);
            }
        }
        
        public static string CurrentSpeedDescription {
            get {
                return ResourceManager.GetString("CurrentSpeedDescription", resourceCulture);
            }
        }
        
        public static string DataConnectionMessage {
            get {
                return ResourceManager.GetString("DataConnectionMessage", resourceCulture);
            }
        }
        
        public static string DataConnectionSaveMessage {
            get {
                return ResourceManager.GetString("DataConnectionSaveMessage", resourceCulture);
            }
        }
        
        public static string DataConnectionSaveTitle {
            get {
                return ResourceManager.GetString("DataConnectionSaveTitle", resourceCulture);
            }
        }
        
        public static string DataConnectionTitle {
            get {
                return ResourceManager.GetString("DataConnectionTitle", resourceCulture);
            }
        }
        
        public static string DistanceDescription {
            get {
                return ResourceManager.GetString("DistanceDescription", resourceCulture);
            }
        }
        
        public static string DopDescription {
            get {
                return ResourceManager.GetString("DopDescription", resourceCulture);
            }
        }
        
        public static string FailedToLoadSkin {
            get {
                return ResourceManager.GetString("FailedToLoadSkin", resourceCulture);
            }
        }
        
        public static string FailedToLoadSkinBackground {
            get {
                return ResourceManager.GetString("FailedToLoadSkinBackground", resourceCulture);
            }
        }
        
        public static string InvalidSkinDefinition {
            get {
                return ResourceManager.GetString("InvalidSkinDefinition", resourceCulture);
            }
        }
        
        public static string MapDiagramDescription {
            get {
                return ResourceManager.GetString("MapDiagramDescription", resourceCulture);
            }
        }
        
        public static string MessageBoxConfirmTitle {
            get {
                return ResourceManager.GetString("MessageBoxConfirmTitle", resourceCulture);
            }
        }
        
        public static string MessageBoxErrorTitle {
            get {
                return ResourceManager.GetString("MessageBoxErrorTitle", resourceCulture);
            }
        }
        
        public static string MessageBoxInformationTitle {
            get {
                return ResourceManager.GetString("MessageBoxInformationTitle", resourceCulture);
            }
        }
        
        public static string MessageBoxWarningTitle {
            get {
                return ResourceManager.GetString("MessageBoxWarningTitle", resourceCulture);
            }
        }
        
        public static string NewSprintWarning {
            get {
                return ResourceManager.GetString("NewSprintWarning", resourceCulture);
            }
        }
        
        public static string NoSignal {
            get {
                return ResourceManager.GetString("NoSignal", resourceCulture);
            }
        }
        
        public static string NoSuitableSkinForResFormatString {
            get {
                return ResourceManager.GetString("NoSuitableSkinForResFormatString", resourceCulture);
            }
        }
        
        public static string NumberOfSatellitesDescription {
            get {
                return ResourceManager.GetString("NumberOfSatellitesDescription", resourceCulture);
            }
        }
        
        public static string RecordToNewTrack {
            get {
                return ResourceManager.GetString("RecordToNewTrack", resourceCulture);
            }
        }
        
        public static string ScreenOffWarning {
            get {
                return ResourceManager.GetString("ScreenOffWarning", resourceCulture);
            }
        }
        
        public static string SignalLostInUnattendedMode {
            get {
                return ResourceManager.GetString("SignalLostInUnattendedMode", resourceCulture);
            }
        }
        
        public static string SpeedDiagramDescription {
            get {
                return ResourceManager.GetString("SpeedDiagramDescription", resourceCulture);
            }
        }
        
        public static string SprintNotFound {
            get {
                return ResourceManager.GetString("SprintNotFound", resourceCulture);
            }
        }
        
        public static string TimeElapsedDescription {
            get {
                return ResourceManager.GetString("TimeElapsedDescription", resourceCulture);
            }
        }
        
        public static string VerboseLoggingWarning {
            get {
                return ResourceManager.GetString("VerboseLoggingWarning", resourceCulture);
            }
        }
        
        public static string WaitingOnSignalMessage {
            get {
                return ResourceManager.GetString("WaitingOnSignalMessage", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
