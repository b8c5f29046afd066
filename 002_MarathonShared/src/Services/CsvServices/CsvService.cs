/*
 * Turns a sprint into comma-separated text: a header row of ten column names, then one row per
 * node read through the sprint's enumerator, with the columns in the same order as the header.
 * Every value is wrapped in double quotes. Each value except the last in a row ends with a comma,
 * and the last one ends with the platform newline.
 */
using System;
using System.Text;
using Marathon.Shared.Model;

namespace Marathon.Shared.Services.CsvServices
{
    public class CsvService
    {
        private readonly IFormatProvider _speedFormat;
        private readonly IFormatProvider _distanceFormat;

        public CsvService(IFormatProvider speedFormat, IFormatProvider distanceFormat)
        {
            _speedFormat = speedFormat;
            _distanceFormat = distanceFormat;
        }

        public string GenerateCsvDocument(Sprint sprint)
        {
            var csvBuilder = new StringBuilder();
            AppendValue(csvBuilder, "Latitude");
            AppendValue(csvBuilder, "Longitude");
            AppendValue(csvBuilder, "Altitude (m)");
            AppendValue(csvBuilder, "Altitude Valid");
            AppendValue(csvBuilder, "Distance (m)");
            AppendValue(csvBuilder, "DOP");
            AppendValue(csvBuilder, "Heading");
            AppendValue(csvBuilder, "Speed (m/s)");
            AppendValue(csvBuilder, "Ignore");
            AppendLastValue(csvBuilder, "Time");

            // Each row must list its values in the same order as the header above.
            foreach (var point in sprint)
            {
                AppendValue(csvBuilder, point.Coordinates.Latitude);
                AppendValue(csvBuilder, point.Coordinates.Longitude);
                AppendValue(csvBuilder, point.Coordinates.Altitude);
                AppendValue(csvBuilder, point.AltitudeValid);
                AppendValue(csvBuilder, point.Distance);
                AppendValue(csvBuilder, point.DOP);
                AppendValue(csvBuilder, point.Heading);
                AppendValue(csvBuilder, point.Speed);
                AppendValue(csvBuilder, point.Ignore);
                AppendLastValue(csvBuilder, point.Time);
            }
            return csvBuilder.ToString();
        }

        private void AppendValue(StringBuilder sb, object value)
        {
            // Values are written using their default ToString; a null becomes an empty quoted
            // field.
            sb.Append("\"" + value + "\",");
        }

        private void AppendLastValue(StringBuilder sb, object value)
        {
            // Ends the row with Environment.NewLine, so line endings follow the platform.
            sb.Append("\"" + value + "\"" + Environment.NewLine);
        }
    }
}
