/*
 * Enum of two latitude units; Radian is 0 and so the default.
 */
namespace Marathon.Shared.Utilities.EarthStructures
{
    public enum LatitudeUnitType
    {
        Radian,
        Degree,
    }
}
