/*
 * Lists the kinds of measurement that can be displayed; each value kind has a matching Description
 * kind, and Invalid is returned when no pairing exists.
 */
namespace Marathon.Mobile.Model.Enums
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

        TimeElapsedDescription,
        DistanceDescription,
        DiagramDescription,
        AverageSpeedDescription,
        CurrentSpeedDescription,
        AltitudeGainedDescription,
        AltitudeLostDescription,
        DopDescription,
        NumberOfSatellitesDescription,

        Invalid
    }
}
