using System;
using Marathon.Shared.Model;
using Marathon.Shared.Utilities.EarthStructures;

namespace Marathon.Tests
{
    /// <summary>
    /// Sprints for the tests: points going north from a start, one every few seconds.
    /// </summary>
    internal static class SprintData
    {
        public static readonly DateTime Start = new DateTime(2026, 5, 1, 10, 0, 0);

        /// <summary>
        /// A degree of latitude is 111194.9 m on the sphere the distances use.
        /// </summary>
        public const double MetersPerDegree = 111194.93;

        public static SprintNode Node(double northMeters, int seconds, double altitude = 10, bool ignore = false)
        {
            return new SprintNode
                {
                    Coordinates = new EarthCoordinate(59 + northMeters / MetersPerDegree, 18, altitude),
                    Time = Start.AddSeconds(seconds),
                    AltitudeValid = true,
                    DOP = 2,
                    Ignore = ignore
                };
        }

        /// <summary>
        /// count points, stepMeters apart, stepSeconds apart.
        /// </summary>
        public static Sprint Straight(int count, double stepMeters, int stepSeconds)
        {
            var sprint = new Sprint { CalibrationModifier = 1 };
            for (int i = 0; i < count; i++)
                sprint.AddPoint(Node(i * stepMeters, i * stepSeconds));
            return sprint;
        }
    }
}
