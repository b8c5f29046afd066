/*
 * Diagram to display: speed, map, altitude, or no diagram.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum DiagramType
    {
        Speed,
        Map,
        None,
        Altitude
    }
}
