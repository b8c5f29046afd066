using System;
using System.Globalization;

namespace Marathon.Shared.Services.FormatServices
{
    /// <summary>
    /// Provides several format helper methods
    /// </summary>
    public class FormatHelper
    {
        /// <summary>
        /// Rounds the decimal values to the desired format
        /// </summary>
        /// <param name="format">The current format</param>
        /// <param name="suffix">The suffix</param>
        /// <param name="rawValue">The value to round</param>
        /// <param name="excludeTailingZeros">if set to <c>true</c> [exclude tailing zeros].</param>
        /// <returns>The new value formatted correctly.</returns>
        public static string GetFormatedValue(string format, string suffix, double rawValue, bool excludeTailingZeros)
        {
            return GetFormatedValue(format, suffix, rawValue, excludeTailingZeros, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Rounds the decimal values to the desired format
        /// </summary>
        /// <param name="format">The current format</param>
        /// <param name="suffix">The suffix</param>
        /// <param name="rawValue">The value to round</param>
        /// <param name="excludeTailingZeros">if set to <c>true</c> [exclude tailing zeros].</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The new value formatted correctly.</returns>
        public static string GetFormatedValue(string format, string suffix, double rawValue, bool excludeTailingZeros, CultureInfo cultureInfo)
        {
            // Each '#' in the format counts as one significant digit to show.
            int current = 0;
            foreach (char character in format)
            {
                if (character == '#') current += 1;
            }
            // Decimal places are the '#' count minus the integer part's magnitude; with "###" and
            // 12.3, 3 - 1.09 truncates to 1 decimal, giving "12.3". Zero has no magnitude and gets
            // no decimals.
            int digits = rawValue == 0 ? 0 : (int)(current - Math.Log10(Math.Abs(rawValue)));
            var tailDigits = string.Empty;
            for (int index = 0; index < digits; index += 1)
                tailDigits += "0";
            string formatString = "{0:0." + tailDigits + "}";
            // An "S" in the format appends the suffix after a space.
            if (format.Contains("S"))
            {
                formatString = formatString + " {1}";
            }
            // A format without any '#' yields just the suffix and no number.
            if (current == 0)
                return suffix;

            // Infinity is written as the infinity sign followed by the suffix.
            if (double.IsInfinity(rawValue))
            {
                return string.Format(formatString, "∞", suffix);
            }

            string result = string.Format(cultureInfo, formatString, rawValue, suffix);

            // The trim acts on the whole string, so it only removes zeros when the suffix does not
            // end the text, and only decimal zeros, with the separator they leave.
            if (excludeTailingZeros && digits > 0)
                return result.TrimEnd(new[] { '0' }).TrimEnd(cultureInfo.NumberFormat.NumberDecimalSeparator.ToCharArray());

            return result;
        }
    }
}
