using Marathon.Mobile.Model.Enums;

namespace Marathon.Mobile.Model
{
    /// <summary>
    /// A distance calibration factor and where it comes from; stored with tracks and sprints.
    /// </summary>
    public class CalibrationSettings
    {
        public CalibrationSettings()
        {
            CalibrationValue = 1;
        }

        public CalibrationSettings(double calibrationValue, CalibrationEnum calibrateWith)
        {
            CalibrationValue = calibrationValue;
            CalibrateWith = calibrateWith;
        }

        public double CalibrationValue { get; set; }

        public CalibrationEnum CalibrateWith { get; set; }
    }
}
