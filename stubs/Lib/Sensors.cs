// Stand-in for the Windows Mobile G-sensor library (namespace Sensors). The sensor replays
// "x y z" lines from the file named by the environment variable MARATHON_GSENSOR, one line a
// read, and reads a resting vector (0 0 0) after the last line. Without the file there is no
// sensor and CreateGSensor returns null.
using System;
using System.Globalization;
using System.IO;

namespace Sensors
{
    public struct GVector
    {
        public GVector(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public interface IGSensor : IDisposable
    {
        GVector GetGVector();
    }

    public static class GSensorFactory
    {
        public static IGSensor CreateGSensor(string deviceIdentifier)
        {
            var file = Environment.GetEnvironmentVariable("MARATHON_GSENSOR");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return null;
            return new ReplayGSensor(File.ReadAllLines(file));
        }

        private class ReplayGSensor : IGSensor
        {
            private readonly string[] _lines;
            private int _next;

            public ReplayGSensor(string[] lines)
            {
                _lines = lines;
            }

            public GVector GetGVector()
            {
                if (_next >= _lines.Length)
                    return new GVector();
                var fields = _lines[_next++].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                return new GVector(double.Parse(fields[0], CultureInfo.InvariantCulture),
                                   double.Parse(fields[1], CultureInfo.InvariantCulture),
                                   double.Parse(fields[2], CultureInfo.InvariantCulture));
            }

            public void Dispose()
            {
            }
        }
    }
}
