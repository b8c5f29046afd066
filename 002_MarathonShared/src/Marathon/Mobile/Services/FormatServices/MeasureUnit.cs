/*
 * Enum of two measure units, where Meters is 0 and therefore the default value.
 */
namespace Marathon.Mobile.Services.FormatServices
{
    public enum MeasureUnit
    {
        Meters,
        Miles,
    }
}
