/*
 * Text size for an item: small, medium, or large.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum ItemTextSize
    {
        Small,
        Medium,
        Large
    }
}
