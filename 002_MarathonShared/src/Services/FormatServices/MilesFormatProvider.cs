/*
 * Converts values in meters or meters per second to miles or miles per hour for .NET composite
 * formatting, returning itself as the formatter and delegating the final text to
 * MetricFormatProvider.GetFormatedValue.
 */
using System;

namespace Marathon.Shared.Services.FormatServices
{
    public class MilesFormatProvider : IFormatProvider, ICustomFormatter
    {
        readonly bool _isSpeedMeasurement;

        public MilesFormatProvider(bool isSpeedMeasurement)
        {
            _isSpeedMeasurement = isSpeedMeasurement;
        }

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }
            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Without a format string, the argument is rendered as-is, unconverted.
            if (format == null)
            {
                return Convert.ToString(arg);
            }

            var d = (Convert.ToString(arg) != string.Empty) ? Convert.ToDouble(arg) : 0;

            return !_isSpeedMeasurement ? FormatValueAsDistance(format, d) : FormatValueAsSpeed(format, d);
        }

        private string FormatValueAsSpeed(string format, double metersPerSecond)
        {
            var uom = string.Empty;
            // A format containing "S" appends the unit; otherwise no unit.
            if (format.Contains("S"))
            {
                uom = "mi/h";
            }

            // For example, 10 m/s gives about 22.37 mi/h.
            return MetricFormatProvider.GetFormatedValue(format, uom, 2.23693629 * metersPerSecond);
        }

        private string FormatValueAsDistance(string format, double meters)
        {
            var uom = string.Empty;
            if (format.Contains("S"))
            {
                uom = "mi";
            }

            // For example, 1000 m gives about 0.621 mi.
            return MetricFormatProvider.GetFormatedValue(format, uom, 0.000621371192 * meters);
        }
    }
}
