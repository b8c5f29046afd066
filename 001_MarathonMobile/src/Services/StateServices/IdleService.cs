/*
 * Keeps in static fields the power requests it made from the settings, so that Stop can undo
 * exactly those. Start calls Stop first, so calling it twice does not stack requests. Both methods
 * lock the same object, and because the lock is re-entrant, Start can call Stop while holding it.
 * Each request is made only where its setting is on: device power requirements for the GPS and the
 * speaker, a timer that resets the idle timer, and a power policy notice.
 */
using System;
using System.Threading;
using Marathon.Mobile.Services.IdleServices.PInvoke;
using Marathon.Mobile.Services.StateServices.PInvoke;

namespace Marathon.Mobile.Services.StateServices
{
    /// <summary>
    /// Keeps the device from idling while the GPS is open, as the power settings say: the GPS
    /// and the speaker held at full power, the screen kept on, unattended mode prevented.
    /// </summary>
    public static class IdleService
    {
        private const string GpsDevice = "GPD0:";
        private const string SpeakerDevice = "WAV1:";
        private static readonly object _lock = new object();
        private static IntPtr _gpsRequirement = IntPtr.Zero;
        private static IntPtr _speakerRequirement = IntPtr.Zero;
        private static Timer _screenTimer;
        private static bool _unattendedModePrevented;

        /// <summary>
        /// The name of the G-sensor device that the sensor factory opens.
        /// </summary>
        public static string GSensorDeviceIdentifier
        {
            get { return "GSensor"; }
        }

        public static void Start()
        {
            lock (_lock)
            {
                Stop();
                var settings = Global.Settings;
                if (settings.KeepGpsAlive)
                    _gpsRequirement = AdvApi32.SetPowerRequirement(GpsDevice, AdvApi32.CedevicePowerStateState.D0, AdvApi32.POWER_NAME, null, 0);
                if (settings.KeepSpeakerAlive)
                    _speakerRequirement = AdvApi32.SetPowerRequirement(SpeakerDevice, AdvApi32.CedevicePowerStateState.D0, AdvApi32.POWER_NAME, null, 0);
                if (settings.KeepScreenOn)
                    _screenTimer = new Timer(state => CoreDll.SystemIdleTimerReset(), null, 0, 10000);
                if (settings.PreventUnattendedMode)
                    _unattendedModePrevented = CoreDll.PowerPolicyNotify(CoreDll.PPN_UNATTENDEDMODE, true);
            }
        }

        public static void Stop()
        {
            lock (_lock)
            {
                if (_gpsRequirement != IntPtr.Zero)
                    AdvApi32.ReleasePowerRequirement(_gpsRequirement);
                if (_speakerRequirement != IntPtr.Zero)
                    AdvApi32.ReleasePowerRequirement(_speakerRequirement);
                // The handles are cleared after release, so a second Stop releases nothing twice.
                _gpsRequirement = _speakerRequirement = IntPtr.Zero;
                if (_screenTimer != null)
                    _screenTimer.Dispose();
                _screenTimer = null;
                if (_unattendedModePrevented)
                    CoreDll.PowerPolicyNotify(CoreDll.PPN_UNATTENDEDMODE, false);
                _unattendedModePrevented = false;
            }
        }
    }
}
