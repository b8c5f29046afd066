// Stand-in for the phone's GPS receiver (the GPS Intermediate Driver). It replays fixes from
// the file named by the environment variable MARATHON_GPS, one a second, stamped with the
// current time: one line "latitude longitude [altitude] [dop] [satellites] [signal strength...]".
// Without the file it opens but reports no device and gives no fix.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Marathon.Mobile.ManagedGpsApi.HardwareDevice
{
    public class Gps : GpsDeviceBase
    {
        private static string FixesFile
        {
            get { return Environment.GetEnvironmentVariable("MARATHON_GPS"); }
        }

        private static bool HasDevice
        {
            get { return !string.IsNullOrEmpty(FixesFile) && File.Exists(FixesFile); }
        }

        protected override int IntervalInMilliseconds
        {
            get { return 1000; }
        }

        protected override IEnumerable<GpsPosition> ReadPositions()
        {
            if (!HasDevice) return null;
            return File.ReadAllLines(FixesFile)
                .Where(line => line.Trim().Length > 0)
                .Select(line => ToPosition(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        private static GpsPosition ToPosition(string[] fields)
        {
            Func<int, float> value = i => float.Parse(fields[i], CultureInfo.InvariantCulture);
            var position = new GpsPosition
                {
                    Latitude = double.Parse(fields[0], CultureInfo.InvariantCulture), LatitudeValid = true,
                    Longitude = double.Parse(fields[1], CultureInfo.InvariantCulture), LongitudeValid = true,
                    Time = DateTime.Now, TimeValid = true
                };
            if (fields.Length > 2)
            {
                position.SeaLevelAltitude = position.EllipsoidAltitude = value(2);
                position.SeaLevelAltitudeValid = position.EllipsoidAltitudeValid = true;
            }
            if (fields.Length > 3)
            {
                position.PositionDilutionOfPrecision = position.HorizontalDilutionOfPrecision = position.VerticalDilutionOfPrecision = value(3);
                position.PositionDilutionOfPrecisionValid = position.HorizontalDilutionOfPrecisionValid = position.VerticalDilutionOfPrecisionValid = true;
            }
            if (fields.Length > 4)
            {
                position.SatelliteCount = position.SatellitesInViewCount = (int)value(4);
                position.SatelliteCountValid = position.SatellitesInViewCountValid = true;
                position.Satellites = Enumerable.Range(0, position.SatelliteCount)
                    .Select(i => new Satellite { SignalStrength = fields.Length > 5 + i ? (int)value(5 + i) : 0 }).ToArray();
            }
            return position;
        }

        public override GpsDeviceState GetDeviceState()
        {
            if (!HasDevice)
                return new GpsDeviceState(string.Empty, GpsServiceState.Unknown, Opened ? GpsServiceState.On : GpsServiceState.Off);
            var state = Opened ? GpsServiceState.On : GpsServiceState.Off;
            return new GpsDeviceState("GPS receiver", state, state);
        }
    }
}
