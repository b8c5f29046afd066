using System;

namespace Marathon.Mobile.Model
{
    /// <summary>
    /// Settings for running app announcements.
    /// </summary>
    [Serializable]
    public class AnnouncementSettings
    {
        /// <summary>
        /// Constructor sets default values.
        /// </summary>
        public AnnouncementSettings()
        {
            // Nested settings are created here, so Interval and Percentage are non-null on any new
            // instance, not only on one from Default.
            Interval = IntervalAnnouncementSettings.Default;
            Percentage = PercentageAnnouncementSettings.Default;
        }

        /// <summary>
        /// Gets or sets a value determining whether running time/distance announcements should be
        /// enabled.
        /// </summary>
        public bool TimeAndDistanceEnabled { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes between announcements of time and distance.
        /// </summary>
        public int TimeAndDistanceInterval { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether speed announcements should be enabled.
        /// </summary>
        public bool SpeedEnabled { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes between speed announcements.
        /// </summary>
        public int SpeedInterval { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether announcements of remaining distance should be enabled.
        /// </summary>
        public bool LeftEnabled { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes between announcements announcing the remaining distance.
        /// </summary>
        public int LeftInterval { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether time/distance goal announcements should be enabled.
        /// </summary>
        public bool GoalEnabled { get; set; }

        /// <summary>
        /// Number of minutes between goal announcements.
        /// </summary>
        public int GoalInterval { get; set; }

        /// <summary>
        /// Gets or sets the type of the voice.
        /// </summary>
        /// <value>The type of the voice.</value>
        public string Voice { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use high decimal numbers.
        /// </summary>
        /// <value>
        /// <c>true</c> if [high decimal details]; otherwise, <c>false</c>.
        /// </value>
        public bool HighDecimalDetails { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to exclude seconds.
        /// </summary>
        /// <value>
        /// <c>true</c> if [exclude seconds]; otherwise, <c>false</c>.
        /// </value>
        public bool ExcludeSeconds { get; set; }

        /// <summary>
        /// Neither the constructor nor Default sets Mode, so it starts at the enum's default value.
        /// </summary>
        public AnnouncementMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the GPS fix sound.
        /// </summary>
        /// <value>The GPS fix sound.</value>
        public string GpsFixSound { get; set; }

        /// <summary>
        /// Gets or sets the interval announcement settings.
        /// </summary>
        /// <value>The interval.</value>
        public IntervalAnnouncementSettings Interval { get; set; }

        /// <summary>
        /// Gets or sets the percentage announcement settings.
        /// </summary>
        /// <value>The percentage.</value>
        public PercentageAnnouncementSettings Percentage { get; set; }

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public static AnnouncementSettings Default
        {
            // Each read builds a new instance, so callers may change it freely. All four
            // announcement intervals default to 5 minutes. Every Enabled flag stays false, so
            // nothing is announced until the user turns it on. Percentage comes from the
            // constructor, and Interval is assigned again here with the same defaults.
            get { return new AnnouncementSettings() { GoalInterval = 5, LeftInterval = 5, SpeedInterval = 5, TimeAndDistanceInterval = 5, 
                ExcludeSeconds = false, HighDecimalDetails = false, GpsFixSound = "Alarm2", Language = "en-US", Voice = "Anna", 
                Interval = IntervalAnnouncementSettings.Default}; }
        }
    }

    /// <summary>
    /// Interval training settings. A plain new instance has zero minutes and null sounds, so use
    /// Default for usable values.
    /// </summary>
    public class IntervalAnnouncementSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IntervalAnnouncementSettings"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the warmup period minutes.
        /// </summary>
        /// <value>The warmup minutes.</value>
        public int WarmupMins { get; set; }

        /// <summary>
        /// Gets or sets the workout period minutes.
        /// </summary>
        /// <value>The workout minutes.</value>
        public int WorkoutMins { get; set; }

        /// <summary>
        /// Gets or sets the rest minutes.
        /// </summary>
        /// <value>The rest minutes.</value>
        public int RestMins { get; set; }

        /// <summary>
        /// Gets or sets the workout sound.
        /// </summary>
        /// <value>The workout sound.</value>
        public string WorkoutSound { get; set; }

        /// <summary>
        /// Gets or sets the rest sound.
        /// </summary>
        /// <value>The rest sound.</value>
        public string RestSound { get; set; }

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public static IntervalAnnouncementSettings Default
        {
            get
            {
                // A new instance per read: disabled, with 10 minutes warmup, 2 minutes workout and
                // 1 minute rest.
                return new IntervalAnnouncementSettings
                {
                    Enabled = false,
                    WarmupMins = 10,
                    WorkoutMins = 2,
                    RestMins = 1,
                    WorkoutSound = "Alarm2",
                    RestSound = "Alarm5"
                };
            }
        }
    }

    /// <summary>
    /// Percentage-based announcement settings. As with IntervalAnnouncementSettings, only Default
    /// gives non-zero values.
    /// </summary>
    public class PercentageAnnouncementSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PercentageAnnouncementSettings"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the percentage interval.
        /// </summary>
        /// <value>The percentage interval.</value>
        public int PercentageInterval { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [play on half way].
        /// </summary>
        /// <value><c>true</c> if [play on half way]; otherwise, <c>false</c>.</value>
        public bool PlayOnHalfWay { get; set; }

        /// <summary>
        /// Gets or sets the half way sound.
        /// </summary>
        /// <value>The half way sound.</value>
        public string HalfWaySound { get; set; }

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public static PercentageAnnouncementSettings Default
        {
            get
            {
                // A new instance per read: disabled, with a 25 percent interval and the half-way
                // sound turned on.
                return new PercentageAnnouncementSettings
                {
                    Enabled = false,
                    PercentageInterval = 25,
                    PlayOnHalfWay = true,
                    HalfWaySound = "Alarm2"
                };
            }
        }
    }
}
