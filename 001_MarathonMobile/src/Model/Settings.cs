using System;
using System.Diagnostics.CodeAnalysis;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Services.FormatServices;
using Marathon.Shared.Services.LogServices;
using Marathon.Mobile.Model.Enums;

namespace Marathon.Mobile.Model
{
    /// <summary>
    /// Serializable preferences; almost every setter raises Updated so listeners can react to
    /// changes.
    /// </summary>
    [Serializable]
    public class Settings
    {
        private string _language;
        private MeasureUnit _measureUnit;
        private string _skin;
        private string _landscapeSkin;
        private string _username;
        private string _password;
        private bool _increasedPrivacy;
        private TimeUnit _timeUnit;
        private DiagramType _diagramType;
        private bool _invertTimeAndDistance;
        private DistanceUnit _metricDistanceUnit;
        private int _barChartBars;
        private ChartType _chartType;
        private AnnouncementSettings _announcments;
        private GoalComparationSettings _goalComparation;
        private TwitterSettings _twitterSettings;
        private DeviceLogLevel _deviceLogLevel;
        private double _calibrationValue;
        private double _weightInGrams;
        private WeightUnit _weightUnit;
        private bool _enableCalorieCalculation;
        private int _lastUsedTravelMethod;
        private Guid _lastUsedTrack;
        private SensorsSettings _sensors;
        private bool _uploadAllowed;
        private bool _keepScreenOn;
        private bool _keepGpsAlive;
        private bool _keepSpeakerAlive;
        private bool _preventUnattendedMode;
        private bool _screenOffWarningDisplayed;

        /// <summary>
        /// The event is kept out of serialization so subscribers are not written with the settings.
        /// </summary>
        [field:NonSerialized]
        public event EventHandler Updated;

        #region public properties

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the skin.
        /// </summary>
        /// <value>The skin.</value>
        public string Skin
        {
            get
            {
                return _skin;
            }
            set
            {
                _skin = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the skin for the landscape mode 
        /// </summary>
        public string LandscapeSkin
        {
            get
            {
                return _landscapeSkin;
            }
            set
            {
                _landscapeSkin = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the increased privacy indicator
        /// </summary>
        public bool IncreasedPrivacy
        {
            get
            {
                return _increasedPrivacy;
            }
            set
            {
                _increasedPrivacy = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the measure unit.
        /// </summary>
        /// <value>The measure unit.</value>
        public MeasureUnit MeasureUnit
        {
            get
            {
                return _measureUnit;
            }
            set
            {
                _measureUnit = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the time unit.
        /// </summary>
        /// <value>The time unit.</value>
        public TimeUnit TimeUnit
        {
            get
            {
                return _timeUnit;
            }
            set
            {
                _timeUnit = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the metric distance unit.
        /// </summary>
        /// <value>The metric distance unit.</value>
        public DistanceUnit MetricDistanceUnit
        {
            get
            {
                return _metricDistanceUnit;
            }
            set
            {
                _metricDistanceUnit = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets invert time and distance unit.
        /// </summary>
        /// <value>The indicator if time and distance should be inverted.</value>
        public bool InvertTimeAndDistanceUnits
        {
            get
            {
                return _invertTimeAndDistance;
            }
            set
            {
                _invertTimeAndDistance = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the number of bars in the bar diagram.
        /// </summary>
        /// <value>The bar chart bars.</value>
        public int BarChartBars
        {
            get
            {
                return _barChartBars;
            }
            set
            {
                _barChartBars = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the diagram type.
        /// </summary>
        /// <value>The diagram type.</value>
        public DiagramType DiagramType
        {
            get
            {
                return _diagramType;
            }
            set
            {
                _diagramType = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the type of the chart.
        /// </summary>
        /// <value>The type of the chart.</value>
        public ChartType ChartType
        {
            get
            {
                return _chartType;
            }
            set
            {
                _chartType = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the announcement settings.
        /// </summary>
        /// <value>The announcements.</value>
        public AnnouncementSettings Announcements
        {
            // A null value, such as from stored settings without this section, is replaced by the
            // default on first read and kept.
            get { return _announcments ?? (_announcments = AnnouncementSettings.Default); }
            set
            {
                _announcments = value;
                InvokeSettingsUpdate();
            }
        }
        /// <summary>
        /// Gets or sets the Twitter settings.
        /// </summary>
        /// <value>The Twitter settings.</value>
        public TwitterSettings Twitter
        {
            get { return _twitterSettings ?? (_twitterSettings = TwitterSettings.Default); }
            set
            {
                _twitterSettings = value;
                InvokeSettingsUpdate();
            }
        }

        public SensorsSettings Sensors
        {
            get { return _sensors ?? (_sensors = SensorsSettings.Default); }
            set
            {
                _sensors = value;
                InvokeSettingsUpdate();
            }
        }
        /// <summary>
        /// Gets or sets the goal comparation settings.
        /// </summary>
        /// <value>The goal comparation settings.</value>
        public GoalComparationSettings GoalComparation
        {
            get { return _goalComparation ?? (_goalComparation = new GoalComparationSettings()); }
            set
            {
                _goalComparation = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the device log level.
        /// </summary>
        /// <value>The device log level.</value>
        public DeviceLogLevel DeviceLogLevel
        {
            get
            {
                return _deviceLogLevel;
            }
            set
            {
                _deviceLogLevel = value;
                // The log level takes effect at once, not only after Updated is handled.
                LogService.CurrentDeviceLogLevel = value;

                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the calibration value.
        /// </summary>
        /// <value>The calibration value.</value>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public double CalibrationValue
        {
            get
            {
                // Values outside 0.9 to 1.25, including an unset 0, are reset to 1 on read; this
                // write raises no Updated.
                if (_calibrationValue < 0.9 || _calibrationValue > 1.25)
                    _calibrationValue = 1;

                return _calibrationValue;
            }
            set
            {
                _calibrationValue = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the online service URL.
        /// </summary>
        /// <value>The online service URL.</value>
        public string OnlineServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [keep GPS alive].
        /// </summary>
        /// <value><c>true</c> if [keep GPS alive]; otherwise, <c>false</c>.</value>
        public bool KeepGpsAlive
        {
            get
            {
                return _keepGpsAlive;
            }
            set
            {
                _keepGpsAlive = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Settings"/> is keeping the screen on.
        /// </summary>
        /// <value><c>true</c> if [keep screen on]; otherwise, <c>false</c>.</value>
        public bool KeepScreenOn
        {
            get
            {
                return _keepScreenOn;
            }
            set
            {
                _keepScreenOn = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [keep speaker alive].
        /// </summary>
        /// <value><c>true</c> if [keep speaker alive]; otherwise, <c>false</c>.</value>
        public bool KeepSpeakerAlive
        {
            get
            {
                return _keepSpeakerAlive;
            }
            set
            {
                _keepSpeakerAlive = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the application should prevent an unattended mode.
        /// </summary>
        /// <value><c>true</c> if [prevent unattended mode]; otherwise, <c>false</c>.</value>
        public bool PreventUnattendedMode
        {
            get
            {
                return _preventUnattendedMode;
            }
            set
            {
                _preventUnattendedMode = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the screen off warning was displayed (no longer used since 1.2.309).
        /// </summary>
        /// <value><c>true</c> if [keep screen off warning displayed]; otherwise, <c>false</c>.</value>
        [Obsolete]
        public bool ScreenOffWarningDisplayed
        {
            get
            {
                return _screenOffWarningDisplayed;
            }
            set
            {
                _screenOffWarningDisplayed = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether upload is allowed.
        /// </summary>
        /// <value><c>true</c> if [upload allowed]; otherwise, <c>false</c>.</value>
        public bool UploadAllowed
        {
            get
            {
                return _uploadAllowed;
            }
            set
            {
                _uploadAllowed = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the weight in grams.
        /// </summary>
        /// <value>The weight in grams.</value>
        public double WeightInGrams
        {
            get { return _weightInGrams; }
            set
            {
                _weightInGrams = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the weight unit.
        /// </summary>
        public WeightUnit WeightUnit
        {
            get { return _weightUnit; }
            set
            {
                _weightUnit = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether calorie calculation is enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable calorie calculation]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableCalorieCalculation
        {
            get { return _enableCalorieCalculation; }
            set
            {
                _enableCalorieCalculation = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the last used travel method.
        /// </summary>
        /// <value>The last used travel method.</value>
        public int LastUsedTravelMethod
        {
            get
            {
                // An unset 0 reads as 2, matching the value in Default.
                return _lastUsedTravelMethod == 0 ? 2 : _lastUsedTravelMethod; //return 2 = Bicycle because 0 = None is guaranteed to be incorrect
            }
            set
            {
                _lastUsedTravelMethod = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the last used track.
        /// </summary>
        /// <value>The last used track.</value>
        public Guid LastUsedTrack
        {
            get
            {
                return _lastUsedTrack;
            }
            set
            {
                _lastUsedTrack = value;
                InvokeSettingsUpdate();
            }
        }

        /// <summary>
        /// Returns the default settings.
        /// </summary>
        /// <value>The default.</value>
        public static Settings Default
        {
            get
            {
                return new Settings
                    {
                        Language = "", //Means automatic
                        Skin = "Default",
                        LandscapeSkin = "Default",
                        MeasureUnit = MeasureUnit.Meters,
                        Announcements = AnnouncementSettings.Default,
                        GoalComparation = new GoalComparationSettings(),
                        CalibrationValue = 1,
                        KeepGpsAlive = true,
                        KeepSpeakerAlive = true,
                        KeepScreenOn = true,
                        PreventUnattendedMode = false,
                        DiagramType = DiagramType.Map,
                        ChartType = ChartType.Bar,
                        BarChartBars = 10,
                        OnlineServiceUrl = "http://www.upload-service.example/Services/UploadServices/WMUploadService.svc",
                        WeightUnit = WeightUnit.KiloGrams,
                        Twitter = TwitterSettings.Default,
						LastUsedTravelMethod = 2
                    };
            }
        }

        #endregion public properties

        #region private methods

        /// <summary>
        /// Copies no handler; listeners run synchronously on the setter's thread.
        /// </summary>
        private void InvokeSettingsUpdate()
        {
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
        }
        #endregion private methods
    }
}
