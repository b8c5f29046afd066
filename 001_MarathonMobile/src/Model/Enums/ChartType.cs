/*
 * Chart rendering style, either a linear chart or a bar chart.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum ChartType
    {
        Linear,
        Bar
    }
}
