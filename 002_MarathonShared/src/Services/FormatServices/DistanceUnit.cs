/*
 * Enum of distance unit choices; Auto is 0 and so the default.
 */
namespace Marathon.Shared.Services.FormatServices
{
    public enum DistanceUnit
    {
        Auto,
        None,
        Kilo,
        Mega,
    }
}
