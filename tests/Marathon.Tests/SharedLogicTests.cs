/*
 * Checks that the distance and speed format providers pick their units and precision from the
 * settings. It also checks that sprint distances follow the earth's surface and the altitude, and
 * that a saved sprint loads back from the XML repository. Other tests cover node walking, value
 * trimming, theme tinting, time-span text, and KML, GPX and CSV export. Each test builds its own
 * data, mostly through SprintData, and reads results only through the public formatting,
 * repository, graphics and export calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Marathon.Mobile;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.ExportServices;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.FormatServices;
using Marathon.Shared.Utilities;
using Xunit;
using MeasureUnit = Marathon.Mobile.Services.FormatServices.MeasureUnit;

namespace Marathon.Tests
{
    public class SharedLogicTests
    {
        /// <summary>
        /// Passes a provider to string.Format so each assertion shows only the provider, the
        /// pattern and the raw value. The S specifier asks the provider for the unit, with or
        /// without the number before it.
        /// </summary>
        private static string Format(IFormatProvider provider, string format, double value)
        {
            return string.Format(provider, format, value);
        }

        [Fact]
        public void MetricProvidersFormatSpeedAndDistanceWithTheUnitsTheAnnouncementsKnow()
        {
            // The settings object is changed after the FormatService is built, and the later
            // assertions expect the same providers to follow those changes.
            var settings = Marathon.Mobile.Model.Settings.Default;
            var format = new FormatService(settings);
            // Distances are given in meters: 999 stays in meters with no decimals, while 1000
            // switches to kilometers with three decimals.
            Assert.Equal("999 m", Format(format.DistanceFormatProvider, "{0:###S}", 999));
            Assert.Equal("1.000 km", Format(format.DistanceFormatProvider, "{0:###S}", 1000));
            Assert.Equal("km", Format(format.DistanceFormatProvider, "{0:S}", 5000));
            // Speeds are given in meters per second: 10 m/s times 3.6 gives 36.0 km/h.
            Assert.Equal("36.0 km/h", Format(format.SpeedFormatProvider, "{0:###S}", 10));

            settings.TimeUnit = TimeUnit.Secound;
            settings.MetricDistanceUnit = DistanceUnit.None;
            Assert.Equal("10.00 m/s", Format(format.SpeedFormatProvider, "{0:###S}", 10));

            settings.MetricDistanceUnit = DistanceUnit.Kilo;
            settings.InvertTimeAndDistanceUnits = true;
            // With inverted units, speed becomes pace: 1000/300 m/s covers a kilometer in 300 s,
            // shown as 5.00 min/km.
            Assert.Equal("5.00 min/km", Format(format.SpeedFormatProvider, "{0:###S}", 1000 / 300.0));
            Assert.Equal("min/km", Format(format.SpeedFormatProvider, "{0:S}", 0));
        }

        [Fact]
        public void ImperialProvidersFormatMilesFeetAndMinutesPerMile()
        {
            var settings = Marathon.Mobile.Model.Settings.Default;
            settings.MeasureUnit = MeasureUnit.Miles;
            var format = new FormatService(settings);
            // 1609.344 m is exactly one mile, and 100 m is 100 / 0.3048 ≈ 328.08 ft, shown as 328
            // ft.
            Assert.Equal("1.000 mi", Format(format.DistanceFormatProvider, "{0:###S}", 1609.344));
            Assert.Equal("328 ft", Format(format.DistanceFormatProvider, "{0:###S}", 100));
            // 10 m/s is 36 km/h, and 36 / 1.609344 ≈ 22.37, shown as 22.4 mi/h.
            Assert.Equal("22.4 mi/h", Format(format.SpeedFormatProvider, "{0:###S}", 10));

            settings.InvertTimeAndDistanceUnits = true;
            // At 1609.344/480 m/s a mile takes 480 s, so the pace is 8.00 min/mi.
            Assert.Equal("8.00 min/mi", Format(format.SpeedFormatProvider, "{0:###S}", 1609.344 / 480));
        }

        [Fact]
        public void DistancesFollowTheEarthAndTheAltitude()
        {
            // 0.01 degree of latitude north, and 30 m up in the second step.
            var sprint = SprintData.Straight(2, 1111.9493, 60);
            // SprintData puts one meter of latitude at 1/111194.93 degree, so the two nodes come
            // back about 1111.95 m apart within 0.01 m.
            Assert.Equal(1111.95, sprint.Distance, 0.01);

            var climb = new Sprint { CalibrationModifier = 1 };
            climb.AddPoint(SprintData.Node(0, 0, 10));
            climb.AddPoint(SprintData.Node(40, 10, 40));
            // A 40 m horizontal step with 30 m of climb forms a 3-4-5 triangle, so the distance is
            // 50 m and the altitude gained is 30 m.
            Assert.Equal(50, climb.Distance, 2);
            Assert.Equal(30, climb.AltitudeGained, 6);

            // A degree of longitude at 60 degrees north is half as long as at the equator.
            var east = new Marathon.Shared.Utilities.EarthStructures.EarthCoordinate(60, 1, 0);
            // At 60 degrees north the cosine is 0.5, so one degree of longitude is about 111195 /
            // 2 ≈ 55597 m, inside the asserted range.
            var origin = new Marathon.Shared.Utilities.EarthStructures.EarthCoordinate(60, 0, 0);
            Assert.InRange(Marathon.Shared.Utilities.EarthStructures.EarthCalculationUtility.DistanceInMeters(
                origin, east, Marathon.Shared.Utilities.EarthStructures.LatitudeUnitType.Degree), 55590, 55600);
        }

        [Fact]
        public void SavedSprintComesBackWithItsNodesAndProperties()
        {
            // Four nodes 20 m and 5 s apart, then an ignored fifth node at 100 m and 25 s, so the
            // Ignore flag must survive the round trip.
            var sprint = SprintData.Straight(4, 20, 5);
            sprint.AddPoint(SprintData.Node(100, 25, ignore: true));
            sprint.Weight = 70000;
            sprint.TravelMethod = 3;
            sprint.CalibrationModifier = 1.05;
            var repository = new XmlRepository();

            // Saving writes a gzip file named after the sprint's id, and GetSprint reads it back
            // by that id.
            repository.SaveSprint(sprint);
            var loaded = repository.GetSprint(sprint.Id);

            Assert.True(File.Exists(repository.MapSettingsPath("Sprint_" + sprint.Id + ".xml.gz")));
            Assert.Equal(sprint.Id, loaded.Id);
            Assert.True(loaded.Saved);
            Assert.Equal(3, loaded.TravelMethod);
            Assert.Equal(70000, loaded.Weight);
            Assert.Equal(1.05, loaded.CalibrationModifier);
            Assert.Equal(sprint.Select(n => n.Time), loaded.Select(n => n.Time));
            Assert.Equal(sprint.Select(n => n.Ignore), loaded.Select(n => n.Ignore));
            // Comparing distances to six places shows the reloaded coordinates and ignored flags
            // give the same total.
            Assert.Equal(sprint.Distance, loaded.Distance, 6);
            // An id that was never saved throws RepositoryException instead of returning null.
            Assert.Throws<RepositoryException>(() => repository.GetSprint(Guid.NewGuid()));
        }

        [Fact]
        public void TrimmedValuesKeepTheirWholeNumberAndByteCountsTakeTheirSpecifier()
        {
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            // With trimming on, a whole number keeps all its digits even past the three # signs,
            // and 11.96 rounds to 12.
            Assert.Equal("1000", FormatHelper.GetFormatedValue("{0:###}", string.Empty, 1000, true, invariant));
            Assert.Equal("12", FormatHelper.GetFormatedValue("{0:###}", string.Empty, 11.96, true, invariant));
            // 2048 bytes divided by 1024 gives 2, shown with the KB unit.
            Assert.Equal("2 KB", string.Format(new ByteFormatProvider(), "{0:0}", 2048));
        }

        [Fact]
        public void NodesAreWalkedByTheStepsToThemAndEnumerationsKeepTheirOwnPlace()
        {
            var sprint = new Sprint { CalibrationModifier = 1 };
            sprint.AddPoint(SprintData.Node(0, 0));
            sprint.AddPoint(SprintData.Node(100, 10));
            sprint.AddPoint(SprintData.Node(300, 20));
            // From the node at 100 m, the step to the last node is 200 m. A walk of 150 m ends on
            // that last node, the one whose step reaches the requested distance.
            Assert.Same(sprint.Last, sprint.First.Next.MoveForwardByDistance(150));

            // Zipping the sprint with itself enumerates it twice at once. All three pairs match
            // only if each enumerator keeps its own position.
            Assert.Equal(3, sprint.Zip(sprint, (a, b) => a == b).Count(same => same));
        }

        [Fact]
        public void ThemeColorTintsEveryRowOfASkinImage()
        {
            // A white 1x3 image, so every row is tinted and must equal the theme color with its
            // alpha dropped.
            var image = new System.Drawing.Bitmap(1, 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (var g = System.Drawing.Graphics.FromImage(image))
                g.Clear(System.Drawing.Color.White);
            var theme = Marathon.Mobile.Services.GraphicServices.GraphicsHelper.GetThemeColor();

            Marathon.Mobile.Services.GraphicServices.GraphicsHelper.ApplyThemeColorOnBitmap(image);

            for (int y = 0; y < 3; y++)
                Assert.Equal(System.Drawing.Color.FromArgb(theme.R, theme.G, theme.B), image.GetPixel(0, y));
        }

        [Fact]
        public void TimeSpansShowAsHoursMinutesSeconds()
        {
            // One day and two hours are folded into the hour count, giving 26 rather than wrapping
            // at 24.
            Assert.Equal("26:03:04", new TimeSpan(1, 2, 3, 4).ToStringHhmmss());
        }

        [Fact]
        public void ExportWritesEveryPointInKmlGpxAndCsv()
        {
            // Three points 10 m and 5 s apart, starting at latitude 59, longitude 18 and altitude
            // 10.
            var sprint = SprintData.Straight(3, 10, 5);
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);

            ExportService.SaveKml(sprint, "Park", Path.Combine(folder, "a.kml"));
            ExportService.SaveGpx(sprint, "Park", Path.Combine(folder, "a.gpx"));
            ExportService.SaveCsv(sprint, Path.Combine(folder, "a.csv"));

            var kml = new XmlDocument();
            kml.Load(Path.Combine(folder, "a.kml"));
            var coordinates = kml.GetElementsByTagName("coordinates")[0].InnerText.Split(' ');
            Assert.Equal(3, coordinates.Length);
            // KML writes each point as longitude,latitude,altitude, so the first point is
            // 18,59,10.
            Assert.Equal("18,59,10", coordinates[0]);
            Assert.Equal("Park", kml.GetElementsByTagName("name")[0].InnerText);

            var gpx = new XmlDocument();
            gpx.Load(Path.Combine(folder, "a.gpx"));
            var points = gpx.GetElementsByTagName("trkpt");
            Assert.Equal(3, points.Count);
            Assert.Equal("59", points[0].Attributes["lat"].Value);
            Assert.Equal("10", points[0]["ele"].InnerText);

            // The CSV has one line more than the sprint has points: 4 lines for 3 points.
            Assert.Equal(4, File.ReadAllLines(Path.Combine(folder, "a.csv")).Length);
        }
    }
}
