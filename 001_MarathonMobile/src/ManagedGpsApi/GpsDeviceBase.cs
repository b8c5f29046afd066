using System;
using System.Collections.Generic;
using System.Threading;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;

namespace Marathon.Mobile.ManagedGpsApi
{
    /// <summary>
    /// Raises LocationChanged on a worker thread for each position its source gives, one per
    /// interval, from Open until Close or the end of the source.
    /// </summary>
    public abstract class GpsDeviceBase : IGpsDevice
    {
        private volatile bool _opened;
        private volatile int _openings;

        public event EventHandler<DeviceStateChangedEventArgs> DeviceStateChanged;
        public event EventHandler<LocationChangedEventArgs> LocationChanged;

        public bool Opened
        {
            get { return _opened; }
        }

        protected abstract int IntervalInMilliseconds { get; }

        /// <summary>
        /// The positions to report, read when the device opens; null when there is no source.
        /// </summary>
        protected abstract IEnumerable<GpsPosition> ReadPositions();

        public abstract GpsDeviceState GetDeviceState();

        public void Open()
        {
            if (_opened) return;
            _opened = true;
            var positions = ReadPositions();
            RaiseDeviceStateChanged();
            if (positions == null) return;
            // A replay ends with the opening it belongs to, even when the device opens again.
            var opening = ++_openings;
            new Thread(() =>
                {
                    foreach (var position in positions)
                    {
                        Thread.Sleep(IntervalInMilliseconds);
                        if (!_opened || opening != _openings) return;
                        var handler = LocationChanged;
                        if (handler != null)
                            handler(this, new LocationChangedEventArgs(position));
                    }
                }) { IsBackground = true }.Start();
        }

        public void Close()
        {
            if (!_opened) return;
            _opened = false;
            RaiseDeviceStateChanged();
        }

        private void RaiseDeviceStateChanged()
        {
            var handler = DeviceStateChanged;
            if (handler != null)
                handler(this, new DeviceStateChangedEventArgs(GetDeviceState()));
        }
    }
}
