/*
 * Builds a GPX 1.1 XmlDocument for one sprint: a gpx root holding a single trk with the track
 * name, a description and one trkseg. Each node of the sprint, in enumeration order, becomes a
 * trkpt in that trkseg. The description reuses the two format providers given to the constructor,
 * so distance and average speed read as those providers are set up, with units because of the S.
 * Every element is created in the GPX namespace through Append.
 */
using System;
using System.Globalization;
using System.Xml;
using Marathon.Shared.Model;

namespace Marathon.Shared.Services.GpxServices
{
    /// <summary>
    /// Writes a sprint as a GPX 1.1 track with one trkpt (lat, lon, ele, time) per node.
    /// </summary>
    public class GpxService
    {
        private const string GpxNamespace = "http://www.topografix.com/GPX/1/1";
        private readonly IFormatProvider _speedFormat;
        private readonly IFormatProvider _distanceFormat;

        public GpxService(IFormatProvider speedFormat, IFormatProvider distanceFormat)
        {
            _speedFormat = speedFormat;
            _distanceFormat = distanceFormat;
        }

        public XmlDocument GenerateGpxDocument(Sprint sprint, string track)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
            var gpx = Append(document, document, "gpx");
            gpx.SetAttribute("version", "1.1");
            gpx.SetAttribute("creator", "Marathon");
            var trk = Append(document, gpx, "trk");
            Append(document, trk, "name").InnerText = track;
            Append(document, trk, "desc").InnerText =
                string.Format(_distanceFormat, "{0:###S}", sprint.Distance) + ", " +
                string.Format(_speedFormat, "{0:###S}", sprint.AverageSpeed);
            var segment = Append(document, trk, "trkseg");
            foreach (var node in sprint)
            {
                var point = Append(document, segment, "trkpt");
                // The invariant culture keeps the decimal point a dot whatever the device's
                // culture, so the numbers parse as XML decimals.
                point.SetAttribute("lat", node.Coordinates.Latitude.ToString(CultureInfo.InvariantCulture));
                point.SetAttribute("lon", node.Coordinates.Longitude.ToString(CultureInfo.InvariantCulture));
                Append(document, point, "ele").InnerText = node.Coordinates.Altitude.ToString(CultureInfo.InvariantCulture);
                // Times are converted to UTC and written with a Z suffix; ToUniversalTime treats a
                // DateTime of Unspecified kind as local.
                Append(document, point, "time").InnerText = node.Time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            }
            return document;
        }

        private static XmlElement Append(XmlDocument document, XmlNode parent, string name)
        {
            return (XmlElement)parent.AppendChild(document.CreateElement(name, GpxNamespace));
        }
    }
}
