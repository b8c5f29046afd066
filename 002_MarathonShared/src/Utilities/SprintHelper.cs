/*
 * Converts a sprint to and from gzip-compressed XML. The XML is one Sprint element with id, travel
 * method, weight and calibration modifier, and one Node element per node in enumeration order.
 * Numbers are written in the round-trip R format in the invariant culture, and times as raw ticks.
 * FromCompressedBytes therefore reads back the same values on any device culture. Reading rebuilds
 * the sprint from its properties, then InitMetabolicCalc, then each node through AddPoint.
 * ToStringHhmmss formats elapsed times.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Marathon.Shared.Model;
using Marathon.Shared.Utilities.EarthStructures;

namespace Marathon.Shared.Utilities
{
    /// <summary>
    /// Stores a sprint as gzip-compressed XML: its properties and one element per node.
    /// </summary>
    public static class SprintHelper
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static byte[] ToCompressedBytes(this Sprint sprint)
        {
            using (var memory = new MemoryStream())
            {
                // The writer and gzip stream are disposed before ToArray, which flushes the XML
                // and writes the gzip trailer; ToArray still works on the MemoryStream that the
                // gzip stream closed.
                using (var zip = new GZipStream(memory, CompressionMode.Compress))
                using (var writer = XmlWriter.Create(zip))
                {
                    writer.WriteStartElement("Sprint");
                    // D is the hyphenated 32-digit form, which new Guid(string) parses back.
                    writer.WriteAttributeString("Id", sprint.Id.ToString("D"));
                    writer.WriteAttributeString("TravelMethod", sprint.TravelMethod.ToString(Invariant));
                    writer.WriteAttributeString("Weight", sprint.Weight.ToString("R", Invariant));
                    writer.WriteAttributeString("CalibrationModifier", sprint.CalibrationModifier.ToString("R", Invariant));
                    foreach (var node in sprint)
                    {
                        writer.WriteStartElement("Node");
                        writer.WriteAttributeString("Lat", node.Coordinates.Latitude.ToString("R", Invariant));
                        writer.WriteAttributeString("Lon", node.Coordinates.Longitude.ToString("R", Invariant));
                        writer.WriteAttributeString("Alt", node.Coordinates.Altitude.ToString("R", Invariant));
                        writer.WriteAttributeString("AltValid", XmlConvert.ToString(node.AltitudeValid));
                        // Only the ticks are stored, so the DateTime kind is lost and nodes come
                        // back with Unspecified kind.
                        writer.WriteAttributeString("Time", node.Time.Ticks.ToString(Invariant));
                        writer.WriteAttributeString("Dop", node.DOP.ToString("R", Invariant));
                        writer.WriteAttributeString("Ignore", XmlConvert.ToString(node.Ignore));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                return memory.ToArray();
            }
        }

        public static Sprint FromCompressedBytes(byte[] data)
        {
            var document = new XmlDocument();
            using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                document.Load(zip);

            var root = document.DocumentElement;
            var sprint = new Sprint
                {
                    Id = new Guid(root.GetAttribute("Id")),
                    TravelMethod = int.Parse(root.GetAttribute("TravelMethod"), Invariant),
                    Weight = double.Parse(root.GetAttribute("Weight"), Invariant),
                    CalibrationModifier = double.Parse(root.GetAttribute("CalibrationModifier"), Invariant)
                };
            sprint.InitMetabolicCalc();
            // GetElementsByTagName finds Node elements in document order. A missing attribute
            // gives an empty string, which the Parse and XmlConvert calls reject with an
            // exception.
            foreach (XmlElement element in root.GetElementsByTagName("Node"))
            {
                sprint.AddPoint(new SprintNode
                    {
                        Coordinates = new EarthCoordinate(double.Parse(element.GetAttribute("Lat"), Invariant),
                                                          double.Parse(element.GetAttribute("Lon"), Invariant),
                                                          double.Parse(element.GetAttribute("Alt"), Invariant)),
                        AltitudeValid = XmlConvert.ToBoolean(element.GetAttribute("AltValid")),
                        Time = new DateTime(long.Parse(element.GetAttribute("Time"), Invariant)),
                        DOP = float.Parse(element.GetAttribute("Dop"), Invariant),
                        Ignore = XmlConvert.ToBoolean(element.GetAttribute("Ignore"))
                    });
            }
            return sprint;
        }

        /// <summary>
        /// Whole hours, minutes and seconds, as 01:02:03.
        /// </summary>
        public static string ToStringHhmmss(this TimeSpan span)
        {
            // Hours are whole TotalHours, so spans of a day or more keep counting: 26 h 5 min 7 s
            // gives 26:05:07.
            return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }
    }
}
