/*
 * Selects the calibration source: application, track, or custom value.
 */
namespace Marathon.Mobile.Model.Enums
{
    public enum CalibrationEnum
    {
        Application,
        Track,
        Custom
    }
}
