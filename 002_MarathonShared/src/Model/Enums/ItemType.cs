/*
 * Enum of item kinds: ten value kinds numbered 0 to 9, then a matching description kind for each,
 * and finally Invalid at 20.
 */
namespace Marathon.Shared.Model.Enums
{
    public enum ItemType
    {
        TimeElapsed,
        Distance,
        Diagram,
        AverageSpeed,
        CurrentSpeed,
        AltitudeGained,
        AltitudeLost,
        Dop,
        NumberOfSatellites,
        Calories,
        /// <summary>
        /// Each description member sits ten above its counterpart, for example Distance is 1 and
        /// DistanceDescription is 11, so reordering either block breaks that pairing.
        /// </summary>
        TimeElapsedDescription,
        DistanceDescription,
        DiagramDescription,
        AverageSpeedDescription,
        CurrentSpeedDescription,
        AltitudeGainedDescription,
        AltitudeLostDescription,
        DopDescription,
        NumberOfSatellitesDescription,
        CaloriesDescription,
        Invalid,
    }
}
