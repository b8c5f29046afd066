/*
 * Enum of log levels numbered 0 to 2, from Error through Verbose.
 */
namespace Marathon.Shared.Services.LogServices
{
    public enum DeviceLogLevel
    {
        Error,
        Normal,
        Verbose,
    }
}
