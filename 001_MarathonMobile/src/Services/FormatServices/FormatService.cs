using System;
using Marathon.Mobile.Model;
using Marathon.Shared.Services.FormatServices;

namespace Marathon.Mobile.Services.FormatServices
{
    /// <summary>
    /// Provides formatting related methods.
    /// </summary>
    public class FormatService
    {
        private readonly Settings _settings;

        /// <summary>
        /// Initializes a new instance of <see cref="FormatService"/>. 
        /// </summary>
        /// <param name="settings">The global application settings.</param>
        public FormatService(Settings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Gets a format provider which is suited for formatting speed (distance/time) based on the global application settings.
        /// </summary>
        public IFormatProvider SpeedFormatProvider
        {
            get
            {
                // A new provider is built on each read, so a changed setting applies from the next
                // format call. Imperial speed always uses miles; metric speed follows the time
                // unit, distance unit and inversion settings.
                return _settings.MeasureUnit == MeasureUnit.Meters ?
                    (IFormatProvider) new MetricFormatProvider(_settings.TimeUnit, _settings.MetricDistanceUnit, _settings.InvertTimeAndDistanceUnits) :
                    (IFormatProvider)new ImperialFormatProvider(true, _settings.InvertTimeAndDistanceUnits, ImperialDistanceUnit.Mile);
            }
        }

        /// <summary>
        /// Gets a format provider which is suited for formatting distance based on the global application settings.
        /// </summary>
        public IFormatProvider DistanceFormatProvider
        {
            get
            {
                // Distance formatting ignores the time unit and the inversion setting, unlike the
                // speed provider.
                return _settings.MeasureUnit == MeasureUnit.Meters ?
                    (IFormatProvider) new MetricFormatProvider(false) :
                    (IFormatProvider)new ImperialFormatProvider(false, false, ImperialDistanceUnit.Auto);
            }
        }
    }
}
