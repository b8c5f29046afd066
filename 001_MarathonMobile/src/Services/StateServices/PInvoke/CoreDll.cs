/*
 * Declares Windows CE coredll.dll imports for resetting the system idle timer, notifying power
 * policy, and receiving power notifications through a point-to-point message queue. CreateMsgQueue
 * takes the options struct and returns the queue handle. RequestPowerNotifications, ReadMsgQueue,
 * WaitForSingleObject and CloseMsgQueue all operate on that handle.
 */
namespace Marathon.Mobile.Services.StateServices.PInvoke
{
    using System;
    using System.Runtime.InteropServices;

    internal static class CoreDll
    {
        /// <summary>
        /// Passed by reference to CreateMsgQueue, so the field order and sizes must match the
        /// native options layout.
        /// </summary>
        public struct LPMSGQUEUEOPTIONS
        {
            public uint dwSize;

            public uint dwFlags;

            public uint dwMaxMessages;

            public uint cbMaxMessage;

            public bool bReadAccess;

            /// <summary>
            /// Sets up options for a reading end that holds at most 20 messages of up to 64 bytes
            /// each.
            /// </summary>
            public static LPMSGQUEUEOPTIONS Create()
            {
                var myOptions = new LPMSGQUEUEOPTIONS
                    {
                        dwFlags = 0,
                        dwMaxMessages = 20,
                        cbMaxMessage = 64,
                        bReadAccess = true
                    };

                // The size is read after the fields are set and stored in dwSize. A bool marshals
                // by default as a 4-byte BOOL, so the struct measures 20 bytes.
                myOptions.dwSize = (uint)Marshal.SizeOf(myOptions);
                return myOptions;
            }
        }

        public const uint POWER_STATE_UNATTENDED = 0x00400000;
        public const uint PBT_TRANSITION = 0x00000001;
        public const int PPN_UNATTENDEDMODE = 3;

        [DllImport("coredll.dll")]
        public static extern void SystemIdleTimerReset();

        [DllImport("coredll.dll")]
        public static extern bool PowerPolicyNotify(int dwMessage, bool dwData);

        [DllImport("coredll.dll")]
        public static extern IntPtr RequestPowerNotifications(IntPtr hMsgQ, uint Flags);

        [DllImport("coredll.dll")]
        public static extern bool StopPowerNotifications(IntPtr h);

        [DllImport("coredll.dll")]
        public static extern uint WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);

        [DllImport("coredll.dll")]
        public static extern IntPtr CreateMsgQueue(string lpszName, ref LPMSGQUEUEOPTIONS lpOptions);

        [DllImport("coredll.dll")]
        public static extern bool CloseMsgQueue(IntPtr hMsgQ);

        /// <summary>
        /// The caller supplies the buffer and its size, and the count of bytes read and the message
        /// flags come back through the out parameters.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern bool ReadMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, uint cbBufferSize, out uint lpNumberOfBytesRead, int dwTimeout, out uint pdwFlags);
    }
}
