/*
 * Selects how announcements are triggered: by time, distance, or custom.
 */
namespace Marathon.Mobile.Model
{
    public enum AnnouncementMode
    {
        Time,
        Distance,
        Custom
    }
}
