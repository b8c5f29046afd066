/*
 * Unit used for weight values, kilograms or pounds.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum WeightUnit
    {
        KiloGrams,
        Pounds
    }
}
