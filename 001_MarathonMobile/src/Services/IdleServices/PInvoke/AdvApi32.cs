/*
 * Declares native power-management functions from the Windows CE coredll.dll, along with the
 * device power-state enum and flag constants they take. The handle returned by SetPowerRequirement
 * is the value ReleasePowerRequirement expects back.
 */
using System;
using System.Runtime.InteropServices;

namespace Marathon.Mobile.Services.IdleServices.PInvoke
{
    class AdvApi32
    {
        /// <summary>
        /// Marshalled as its underlying int: D0 is full power, higher numbers are lower-power
        /// states, and -1 means unspecified.
        /// </summary>
        public enum CedevicePowerStateState
        {
            PwrDeviceUnspecified = -1,
            D0 = 0,
            D1 = 0x00000001,
            D2 = 0x00000002,
            D3 = 0x00000003,
            D4 = 0x00000004,
        }

        public const int POWER_NAME = 0x00000001;
        public const int POWER_FORCE = 0x00001000;

        /// <summary>
        /// SetLastError lets callers read the native error code through Marshal.GetLastWin32Error
        /// after a failed call.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr SetDevicePower(
        string pvDevice,
        uint deviceFlags,
        CedevicePowerStateState deviceState);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr SetSystemPowerState(
          string psState,
          uint StateFlags,
          int Options
        );


        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr SetPowerRequirement(
          string pvDevice,
          CedevicePowerStateState deviceState,
          uint deviceFlags,
          string pvSystemState,
          uint stateFlags
        );

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ReleasePowerRequirement(
          IntPtr hPowerReq
        );
    }
}
