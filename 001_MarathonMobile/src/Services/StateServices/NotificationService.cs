/*
 * Listens for device power transitions on a background thread. Start creates a named message
 * queue, asks the system to post power notifications to it and starts the worker. The worker polls
 * the queue, decodes the new power state from each message, stores it in PowerState and raises
 * PowerStatusChanged. Stop aborts the worker and releases the notification request and the queue,
 * after which Start can be called again.
 */
using System;
using System.Threading;
using Marathon.Mobile.Services.StateServices.PInvoke;

namespace Marathon.Mobile.Services.StateServices
{
    public class NotificationService
    {
        private const uint PowerTransitionNotification = 1;

        IntPtr _msgQueueHandle = IntPtr.Zero;
        private IntPtr _powerNotificationHandle = IntPtr.Zero;
        private Thread _thread;

        public event EventHandler<PowerEventArgs> PowerStatusChanged;

        public PowerState PowerState { get; set; }

        public void Start()
        {
            // A running worker makes Start a no-op, so repeated calls do not create a second
            // queue.
            if (_thread == null)
            {
                CoreDll.LPMSGQUEUEOPTIONS options = CoreDll.LPMSGQUEUEOPTIONS.Create();

                _msgQueueHandle = CoreDll.CreateMsgQueue("MarathonPowerQueue", ref options);
                _powerNotificationHandle = CoreDll.RequestPowerNotifications(_msgQueueHandle, PowerTransitionNotification);

                _thread = new Thread(WorkerThread) {IsBackground = true};
                _thread.Start();
            }
        }

        public void Stop()
        {
            if (_thread != null)
            {
                _thread.Abort();
                // Waits at most 250 ms for the abort before releasing the handles the worker uses.
                _thread.Join(250);

                if (_powerNotificationHandle != IntPtr.Zero)
                {
                    CoreDll.StopPowerNotifications(_powerNotificationHandle);
                    _powerNotificationHandle = IntPtr.Zero;
                }

                if (_msgQueueHandle != IntPtr.Zero)
                {
                    CoreDll.CloseMsgQueue(_msgQueueHandle);
                    _msgQueueHandle = IntPtr.Zero;
                }

                // Clearing the thread lets a later Start open a new queue.
                _thread = null;
            }
        }

        private void WorkerThread()
        {
            try
            {
                while (true)
                {
                    // Waits up to 2.5 s; a result of 0 means the queue was signalled, and any
                    // other result loops to wait again.
                    uint dwResult = CoreDll.WaitForSingleObject(_msgQueueHandle, 2500);

                    if (dwResult == 0)
                    {
                        byte[] data = new byte[128];

                        uint dwFlags, dwBytesRead;
                        // Reads one message of at most 128 bytes without blocking.
                        if (CoreDll.ReadMsgQueue(_msgQueueHandle, data, (uint)data.Length, out dwBytesRead, 0, out dwFlags))
                        {
                            // The state is taken from the four bytes at offset 4.
                            uint dwCurrDx = ByteToUInt(data, 4);
                            PowerState = (PowerState)dwCurrDx;

                            if (PowerStatusChanged != null)
                            {
                                // Raised on the worker thread, so handlers that touch forms must
                                // marshal to the UI thread.
                                PowerStatusChanged(this, new PowerEventArgs(PowerState));
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                //Dont really care if it happens :/
            }
        }
        /// <summary>
        /// Little-endian: bytes 01 02 00 00 give 1 + 2*256 = 513.
        /// </summary>
        private static uint ByteToUInt(byte[] array, int offset)
        {
            uint result = 0;
            result += array[offset];
            result += array[offset + 1] * (uint)(256);
            result += array[offset + 2] * (uint)(65536);
            result += array[offset + 3] * (uint)(16777216);
            return result;
        }
    }
}
