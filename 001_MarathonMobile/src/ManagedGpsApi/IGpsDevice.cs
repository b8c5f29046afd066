using System;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;

namespace Marathon.Mobile.ManagedGpsApi
{
    /// <summary>
    /// A source of GPS positions: the receiver or a replayed sprint.
    /// </summary>
    public interface IGpsDevice
    {
        void Open();
        void Close();
        bool Opened { get; }
        GpsDeviceState GetDeviceState();
        event EventHandler<DeviceStateChangedEventArgs> DeviceStateChanged;
        event EventHandler<LocationChangedEventArgs> LocationChanged;
    }
}
