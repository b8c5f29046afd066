/*
 * Enum of three sprint states; Stopped is 0, the default for unset fields.
 */
namespace Marathon.Shared.Model
{
    public enum SprintState
    {
        Stopped,
        Paused,
        Started,
    }
}
