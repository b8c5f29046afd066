using System;
using System.Xml.Serialization;
using Marathon.Mobile.Services.SensorServices;

namespace Marathon.Mobile.Model
{
    /// <summary>
    /// Represents the settings stored for the Sensors utility.
    /// </summary>
    [Serializable]
    public class SensorsSettings
    {
        /// <summary>
        /// Gets or sets whether or not to announce when shake is detected.
        /// </summary>
        public bool AnnounceOnShake { get; set; }

        /// <summary>
        /// Gets or sets the axis to use for shake detection.
        /// </summary>
        public Axis Axis { get; set; }

        /// <summary>
        /// Gets or sets the required force of the shake.
        /// </summary>
        public int Force { get; set; }

        /// <summary>
        /// Gets or sets the required number of shakes.
        /// </summary>
        public int NrOfShakes { get; set; }

        /// <summary>
        /// Gets the default sensorsettings.
        /// </summary>
        public static SensorsSettings Default
        {
            // Each read returns a new instance, so callers may change it without affecting later
            // defaults.
            get
            {
                return new SensorsSettings()
                           {
                               AnnounceOnShake = false,
                               Axis = Axis.X,
                               Force = 16,
                               NrOfShakes = 5
                           };
            }
        }
    }
}
