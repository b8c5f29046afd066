/*
 * Windows shell CSIDL identifiers for the Windows, application data and program files folders.
 */
namespace Marathon.Mobile.Utilities
{
    public enum nFolder
    {
        CSIDL_WINDOWS = 0x24,
        CSIDL_APPDATA = 0x1A,
        CSIDL_PROGRAM_FILES = 0x26
    }
}
