/*
 * Formats a number as a byte count with a unit suffix, for use as the provider in string.Format.
 * Because GetFormat hands itself out as the ICustomFormatter, every argument of such a call is
 * routed through Format.
 */
using System;

namespace Marathon.Mobile.Services.FormatServices
{
    public class ByteFormatProvider : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter)) return this;
            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            long value = Convert.ToInt64(arg);
            
            string suffix = " bytes";
            if (value == 1) suffix = " byte";
            // The value is divided by 1024, truncating, while it stays above 1024, up to TB. For
            // example, 1,500,000 gives 1464 KB, then 1 MB. Exactly 1024 stays "1024 bytes", and
            // negative values keep " bytes".
            if (value > 1024) { value = value / 1024; suffix = " KB"; }
            if (value > 1024) { value = value / 1024; suffix = " MB"; }
            if (value > 1024) { value = value / 1024; suffix = " GB"; }
            if (value > 1024) { value = value / 1024; suffix = " TB"; }

            // The format specifier is applied to the already scaled value.
            if (format != null) return value.ToString(format) + suffix;
            return value + suffix;
        }
    }
}
