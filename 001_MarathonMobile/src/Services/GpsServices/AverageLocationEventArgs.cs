/*
 * Passes one averaged GPS position to event handlers; the position is set once, in the
 * constructor.
 */
namespace Marathon.Mobile.Services.GpsServices
{
    using System;
    using Marathon.Shared.Model;

    public class AverageLocationEventArgs : EventArgs
    {
        public AverageLocationEventArgs(GpsAveragePosition position)
        {
            Position = position;
        }

        public GpsAveragePosition Position { get; private set; }
    }
}
