/*
 * Enum of three time units; Secound is 0 and so the default.
 */
namespace Marathon.Shared.Services.FormatServices
{
    public enum TimeUnit
    {
        Secound,
        Minute,
        Hour,
    }
}
