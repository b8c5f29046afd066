/*
 * Formats numbers given to string.Format as metric distances or speeds. string.Format gets this
 * object back from GetFormat and calls Format for each placeholder. Format picks the distance or
 * speed path from the flag set at construction. Both paths scale the value, choose a unit text
 * through Unit and pass them to FormatHelper.GetFormatedValue. All settings are readonly and set
 * by the constructors, so one instance formats the same way every time.
 */
using System;

namespace Marathon.Shared.Services.FormatServices
{
    /// <summary>
    /// Formats meters as m or km, and meters per second as a speed (km/h, m/s, ...) or, inverted,
    /// as minutes per distance unit (min/km). An "S" in the format adds the unit.
    /// </summary>
    public class MetricFormatProvider : IFormatProvider, ICustomFormatter
    {
        private readonly bool _isSpeedMeasurement;
        private readonly TimeUnit _timeUnit;
        private readonly DistanceUnit _distanceUnit;
        private readonly bool _invertTimeAndDistanceUnits;

        public MetricFormatProvider(TimeUnit timeUnit, DistanceUnit metricDistanceUnit, bool invertTimeAndDistanceUnits)
        {
            _isSpeedMeasurement = true;
            _timeUnit = timeUnit;
            _distanceUnit = metricDistanceUnit;
            _invertTimeAndDistanceUnits = invertTimeAndDistanceUnits;
        }

        /// <summary>
        /// Speeds made here use the Hour, Auto and no-inversion defaults, so they come out as km/h.
        /// </summary>
        public MetricFormatProvider(bool isSpeedMeasurement)
            : this(TimeUnit.Hour, DistanceUnit.Auto, false)
        {
            _isSpeedMeasurement = isSpeedMeasurement;
        }

        public static string GetFormatedValue(string format, string unitSuffix, double value)
        {
            return FormatHelper.GetFormatedValue(format, unitSuffix, value, false);
        }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // A placeholder without a format, such as {0}, skips unit handling and prints the
            // argument as text.
            if (format == null)
                return Convert.ToString(arg);

            var value = (Convert.ToString(arg) != string.Empty) ? Convert.ToDouble(arg) : 0;
            return _isSpeedMeasurement ? FormatSpeed(format, value) : FormatDistance(format, value);
        }

        private string FormatDistance(string format, double meters)
        {
            // Auto switches to km from 1000 m in either sign, so 1500 gives 1.5 km and 999 stays
            // 999 m; None and Mega stay in meters here.
            bool kilo = _distanceUnit == DistanceUnit.Kilo ||
                        (_distanceUnit == DistanceUnit.Auto && Math.Abs(meters) >= 1000);
            return GetFormatedValue(format, Unit(format, kilo ? "km" : "m"), kilo ? meters / 1000 : meters);
        }

        private string FormatSpeed(string format, double metersPerSecond)
        {
            // Example with Kilo: 4 m/s gives 1000 / 4 / 60 ≈ 4.17 min/km.
            if (_invertTimeAndDistanceUnits)
            {
                // Minutes needed for one distance unit; a standstill gives infinity.
                return GetFormatedValue(format, Unit(format, "min/" + DistanceLabel()), DistanceInMeters() / metersPerSecond / 60);
            }
            if (_distanceUnit == DistanceUnit.Auto)
                return GetFormatedValue(format, Unit(format, "km/h"), metersPerSecond * 3.6);

            // Example with Kilo and Minute: 5 m/s × 60 / 1000 = 0.3 km/min.
            return GetFormatedValue(format, Unit(format, DistanceLabel() + "/" + TimeLabel()),
                                    metersPerSecond * TimeInSeconds() / DistanceInMeters());
        }

        private static string Unit(string format, string unit)
        {
            // Any capital S in the format, as in ###S, adds the unit; without it the suffix is
            // empty.
            return format.Contains("S") ? unit : string.Empty;
        }

        private double DistanceInMeters()
        {
            switch (_distanceUnit)
            {
                case DistanceUnit.None: return 1;
                case DistanceUnit.Mega: return 1000000;
                // Kilo and Auto both map to 1000 m here, and to km in DistanceLabel.
                default: return 1000;
            }
        }

        private string DistanceLabel()
        {
            switch (_distanceUnit)
            {
                case DistanceUnit.None: return "m";
                case DistanceUnit.Mega: return "Mm";
                default: return "km";
            }
        }

        private double TimeInSeconds()
        {
            switch (_timeUnit)
            {
                case TimeUnit.Minute: return 60;
                case TimeUnit.Hour: return 3600;
                default: return 1;
            }
        }

        private string TimeLabel()
        {
            switch (_timeUnit)
            {
                case TimeUnit.Minute: return "min";
                case TimeUnit.Hour: return "h";
                default: return "s";
            }
        }
    }
}
