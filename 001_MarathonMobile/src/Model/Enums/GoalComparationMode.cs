/*
 * How results are compared against a goal: none, generic, or previous.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum GoalComparationMode
    {
        None,
        Generic,
        PreviousResult
    }
}
