using System;

namespace Marathon.Mobile.Services.GpsServices
{
    /// <summary>
    /// Tells that the GPS signal became valid or invalid, and whether this is the first fix.
    /// </summary>
    public class GpsValidStatusChange : EventArgs
    {
        public GpsValidStatusChange(bool valid, bool firstFix)
        {
            Valid = valid;
            FirstFix = firstFix;
        }

        public bool Valid { get; private set; }

        public bool FirstFix { get; private set; }
    }
}
