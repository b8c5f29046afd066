/*
 * Horizontal alignment of an item: left, centered, or right.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum ItemAlignment
    {
        Left,
        Center,
        Right
    }
}
