/*
 * Builds a KML 2.2 XmlDocument for one sprint: kml, Document and a single Placemark. The Placemark
 * holds the track name, a description built from the two format providers given to the
 * constructor, and a LineString of the nodes in enumeration order. Every element is created in the
 * KML namespace through Append.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using Marathon.Shared.Model;

namespace Marathon.Shared.Services.KmlService
{
    /// <summary>
    /// Writes a sprint as a KML placemark whose line string holds every node (lon,lat,alt).
    /// </summary>
    public class KmlService
    {
        private const string KmlNamespace = "http://www.opengis.net/kml/2.2";
        private readonly IFormatProvider _speedFormat;
        private readonly IFormatProvider _distanceFormat;

        public KmlService(IFormatProvider speedFormat, IFormatProvider distanceFormat)
        {
            _speedFormat = speedFormat;
            _distanceFormat = distanceFormat;
        }

        public XmlDocument GenerateKmlDocument(Sprint sprint, string track)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
            var kml = Append(document, document, "kml");
            var placemark = Append(document, Append(document, kml, "Document"), "Placemark");
            Append(document, placemark, "name").InnerText = track;
            Append(document, placemark, "description").InnerText =
                string.Format(_distanceFormat, "{0:###S}", sprint.Distance) + ", " +
                string.Format(_speedFormat, "{0:###S}", sprint.AverageSpeed);
            var lineString = Append(document, placemark, "LineString");
            Append(document, lineString, "tessellate").InnerText = "1";

            var coordinates = new StringBuilder();
            foreach (var node in sprint)
            {
                // Each tuple is longitude, latitude, altitude joined by commas, and tuples are
                // separated by spaces; the invariant culture keeps decimal points as dots, so they
                // can't be confused with those commas.
                coordinates.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},{2} ",
                    node.Coordinates.Longitude, node.Coordinates.Latitude, node.Coordinates.Altitude);
            }
            // TrimEnd drops the space left after the last tuple; an empty sprint gives an empty
            // coordinates element.
            Append(document, lineString, "coordinates").InnerText = coordinates.ToString().TrimEnd();
            return document;
        }

        private static XmlElement Append(XmlDocument document, XmlNode parent, string name)
        {
            return (XmlElement)parent.AppendChild(document.CreateElement(name, KmlNamespace));
        }
    }
}
