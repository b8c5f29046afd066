/*
 * Converts a value given in meters, or in meters per second, into imperial units and passes the
 * number, the unit text and the format to MetricFormatProvider.GetFormatedValue. The constructor
 * fixes whether values are speeds or distances, whether a speed becomes a pace, and which distance
 * unit applies, and Format picks its branch from these.
 */
using System;

namespace Marathon.Shared.Services.FormatServices
{
    /// <summary>
    /// Formats meters as mi or ft, and meters per second as mi/h or, inverted, min/mi. An "S" in
    /// the format adds the unit.
    /// </summary>
    public class ImperialFormatProvider : IFormatProvider, ICustomFormatter
    {
        private const double MetersPerMile = 1609.344;
        private const double MetersPerFoot = 0.3048;

        private readonly bool _isSpeedMeasurement;
        private readonly bool _invertTimeAndDistanceUnits;
        private readonly ImperialDistanceUnit _distanceUnit;

        public ImperialFormatProvider(bool isSpeedMeasurement, bool invertTimeAndDistanceUnits, ImperialDistanceUnit distanceUnit)
        {
            _isSpeedMeasurement = isSpeedMeasurement;
            _invertTimeAndDistanceUnits = invertTimeAndDistanceUnits;
            _distanceUnit = distanceUnit;
        }

        public object GetFormat(Type formatType)
        {
            // Returns itself only for ICustomFormatter, which is how string.Format finds the
            // Format method below.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Without a format, the value is returned as plain text and is not converted.
            if (format == null)
                return Convert.ToString(arg);

            // An argument whose text is empty, such as null, counts as 0 meters.
            var meters = (Convert.ToString(arg) != string.Empty) ? Convert.ToDouble(arg) : 0;
            var unit = format.Contains("S");

            if (_isSpeedMeasurement)
            {
                if (_invertTimeAndDistanceUnits)
                    return MetricFormatProvider.GetFormatedValue(format, unit ? "min/mi" : string.Empty, MetersPerMile / meters / 60);
                // 3 m/s becomes 3 * 3600 / 1609.344 ≈ 6.71 mi/h.
                return MetricFormatProvider.GetFormatedValue(format, unit ? "mi/h" : string.Empty, meters * 3600 / MetersPerMile);
            }

            // Auto uses feet below one mile in either direction, so -500 m gives about -1640 ft
            // and 2000 m gives about 1.24 mi.
            bool feet = _distanceUnit == ImperialDistanceUnit.Feet ||
                        (_distanceUnit == ImperialDistanceUnit.Auto && Math.Abs(meters) < MetersPerMile);
            return feet
                ? MetricFormatProvider.GetFormatedValue(format, unit ? "ft" : string.Empty, meters / MetersPerFoot)
                : MetricFormatProvider.GetFormatedValue(format, unit ? "mi" : string.Empty, meters / MetersPerMile);
        }
    }
}
