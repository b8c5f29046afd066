/*
 * Describes one recorded sprint in a form XmlSerializer can write and read back. The pause is
 * stored as ticks under the element "Paused", and the stored distance is uncalibrated. Time and
 * Distance are worked out on every read and left out of the XML.
 */
namespace Marathon.Mobile.Model
{
    using System;

    using Marathon.Mobile.Services.CalibrationServices;

    using Marathon.Shared.Model;

    [Serializable]
    public class SprintReference
    {
        public SprintReference()
        {
            // Created here so an instance never has a null CalibrationSettings, even when the XML
            // lacks that element.
            CalibrationSettings = new CalibrationSettings();
        }

        public Guid Id { get; set; }

        public DateTime Start { get; set; }

        public DateTime Finnish { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan Paused { get { return new TimeSpan(TicksPaused); } set { TicksPaused = value.Ticks; } }

        [System.Xml.Serialization.XmlElement("Paused")]
        public long TicksPaused { get; set; }

        [System.Xml.Serialization.XmlElement("Distance")]
        public double RawDistance { get; set; }

        public string Note { get; set; }

        public int TravelMethod { get; set; }

        public CalibrationSettings CalibrationSettings { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan Time { get { return Finnish - Start - Paused; } }

        [System.Xml.Serialization.XmlIgnore]
        public double Distance
        {
            get
            {
                // A new CalibrationService is queried on every read of Distance, so the result
                // follows the calibration currently stored for this Id.
                var calibration = new CalibrationService().Get(Id, null, true);
                return RawDistance * calibration.CalibrationValue;
            }
        }
    }
}
