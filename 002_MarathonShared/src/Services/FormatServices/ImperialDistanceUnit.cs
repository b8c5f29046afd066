/*
 * Enum of imperial distance choices; Auto is 0 and so the default.
 */
namespace Marathon.Shared.Services.FormatServices
{
    public enum ImperialDistanceUnit
    {
        Auto,
        Mile,
        Feet,
    }
}
