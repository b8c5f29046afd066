/*
 * Replays a sprint file from disk as a simulated GPS device. The file is read and decompressed
 * when the device opens, and each sprint node becomes one position. The base class then raises one
 * position per Wait interval. Wait may change while the device is open, because the interval is
 * read again before each position.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;
using Marathon.Shared.Utilities;

namespace Marathon.Mobile.ManagedGpsApi.MockDevice
{
    /// <summary>
    /// Milliseconds between two replayed positions.
    /// </summary>
    public enum MockGpsWait
    {
        Fast = 50,
        Medium = 250,
        Slow = 1000,
    }

    /// <summary>
    /// Replays the nodes of a saved sprint file as GPS positions, with their own times.
    /// </summary>
    public class MockedGps : GpsDeviceBase
    {
        private readonly string _path;

        public MockedGps(string path, MockGpsWait wait)
        {
            _path = path;
            Wait = wait;
        }

        public MockGpsWait Wait { get; set; }

        protected override int IntervalInMilliseconds
        {
            get { return (int)Wait; }
        }

        protected override IEnumerable<GpsPosition> ReadPositions()
        {
            // A missing file gives null, which the base class treats as no source: the device
            // reports itself opened but raises no positions.
            if (!File.Exists(_path)) return null;
            var sprint = SprintHelper.FromCompressedBytes(File.ReadAllBytes(_path));
            // Only latitude, longitude, altitude, dilution and time are filled; the altitude flag
            // follows the node and the others are marked valid. ToList builds the whole list here,
            // so the replay thread walks a finished list.
            return sprint.Select(node => new GpsPosition
                {
                    Latitude = node.Coordinates.Latitude, LatitudeValid = true,
                    Longitude = node.Coordinates.Longitude, LongitudeValid = true,
                    SeaLevelAltitude = (float)node.Coordinates.Altitude, SeaLevelAltitudeValid = node.AltitudeValid,
                    PositionDilutionOfPrecision = node.DOP, PositionDilutionOfPrecisionValid = true,
                    Time = node.Time, TimeValid = true
                }).ToList();
        }

        public override GpsDeviceState GetDeviceState()
        {
            // Device and service states both follow Opened, so a mocked device is On or Off, never
            // Unknown.
            var state = Opened ? GpsServiceState.On : GpsServiceState.Off;
            return new GpsDeviceState(Path.GetFileName(_path), state, state);
        }
    }
}
