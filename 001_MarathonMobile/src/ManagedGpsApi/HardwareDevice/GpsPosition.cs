/*
 * Holds the plain data types that a GPS device passes to its listeners: a position fix whose
 * values each carry a validity flag, satellite signal data, device and service states, and the
 * event arguments that wrap a position or a state. None of them has logic beyond storing values. A
 * reader of a position should check a value's flag before using the value, since the builder of
 * the position decides which ones it fills.
 */
using System;

namespace Marathon.Mobile.ManagedGpsApi.HardwareDevice
{
    /// <summary>
    /// One fix of the GPS receiver; each value has a flag that tells whether it was reported.
    /// </summary>
    public class GpsPosition
    {
        public double Latitude { get; set; }
        public bool LatitudeValid { get; set; }
        public double Longitude { get; set; }
        public bool LongitudeValid { get; set; }
        public float EllipsoidAltitude { get; set; }
        public bool EllipsoidAltitudeValid { get; set; }
        public float SeaLevelAltitude { get; set; }
        public bool SeaLevelAltitudeValid { get; set; }
        public float PositionDilutionOfPrecision { get; set; }
        public bool PositionDilutionOfPrecisionValid { get; set; }
        public float HorizontalDilutionOfPrecision { get; set; }
        public bool HorizontalDilutionOfPrecisionValid { get; set; }
        public float VerticalDilutionOfPrecision { get; set; }
        public bool VerticalDilutionOfPrecisionValid { get; set; }
        public float Heading { get; set; }
        public bool HeadingValid { get; set; }
        public float Speed { get; set; }
        public bool SpeedValid { get; set; }
        public DateTime Time { get; set; }
        public bool TimeValid { get; set; }
        public int SatelliteCount { get; set; }
        public bool SatelliteCountValid { get; set; }
        public int SatellitesInViewCount { get; set; }
        public bool SatellitesInViewCountValid { get; set; }

        public Satellite[] Satellites { get; set; }

        /// <summary>
        /// Returns the Satellites array itself rather than a copy, so it is null when Satellites
        /// was never set, and changes made through it show in the position.
        /// </summary>
        public Satellite[] GetSatellitesInView()
        {
            return Satellites;
        }
    }

    public class Satellite
    {
        public int SignalStrength { get; set; }
    }

    /// <summary>
    /// Unknown is the enum's default, being its first member with the value zero; MainForm shows No
    /// device for a device state of Unknown.
    /// </summary>
    public enum GpsServiceState
    {
        Unknown,
        Off,
        On,
    }

    /// <summary>
    /// Its properties have private setters and are set only in the constructor, so a listener keeps
    /// the state as it was when the event was raised.
    /// </summary>
    public class GpsDeviceState
    {
        public GpsDeviceState(string friendlyName, GpsServiceState deviceState, GpsServiceState serviceState)
        {
            FriendlyName = friendlyName;
            DeviceState = deviceState;
            ServiceState = serviceState;
        }

        public string FriendlyName { get; private set; }
        public GpsServiceState DeviceState { get; private set; }
        public GpsServiceState ServiceState { get; private set; }
    }

    /// <summary>
    /// Wraps one position for LocationChanged; the handler gets the same position object the raiser
    /// built.
    /// </summary>
    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(GpsPosition position)
        {
            Position = position;
        }

        public GpsPosition Position { get; private set; }
    }

    public class DeviceStateChangedEventArgs : EventArgs
    {
        public DeviceStateChangedEventArgs(GpsDeviceState deviceState)
        {
            DeviceState = deviceState;
        }

        public GpsDeviceState DeviceState { get; private set; }
    }
}
