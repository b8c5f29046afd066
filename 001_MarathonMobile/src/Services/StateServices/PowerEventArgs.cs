/*
 * Passes a PowerState to event handlers; the public setter lets handlers replace it.
 */
using System;
using Marathon.Mobile.Services.StateServices.PInvoke;

namespace Marathon.Mobile.Services.StateServices
{
    public class PowerEventArgs : EventArgs
    {
        public PowerEventArgs(PowerState powerState)
        {
            PowerState = powerState;
        }

        public PowerState PowerState { get; set; }
    }
}
