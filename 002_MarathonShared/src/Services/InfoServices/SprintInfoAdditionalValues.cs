/*
 * Holds summary totals for a sprint and derives an average speed that also counts extra time and
 * distance passed in by the caller.
 */
using System;

namespace Marathon.Shared.Services.InfoServices
{
    public class SprintInfoAdditionalValues
    {
        public double AltitudeGained { get; set; }
        public double AltitudeLost { get; set; }
        public double FixedAverageSpeed { get; private set; }
        public double Distance { get; set; }
        public TimeSpan TimeElapsed { get; set; }
        public double Calories { get; set; }
        public double WattsConsumed { get; set; }        
        public bool AverageSpeedSet { get; private set; }        

        /// <summary>
        /// Example: 1000 m stored plus 500 m extra over 300 s in total gives 5; zero total time
        /// gives infinity or NaN, which is stored as 0.
        /// </summary>
        public void CalculateAverageSpeed(TimeSpan additionalTime, double additionalDistance)
        {
            var time = additionalTime + TimeElapsed;
            var distance = additionalDistance + Distance;
            FixedAverageSpeed = distance/time.TotalSeconds;
            if (double.IsInfinity(FixedAverageSpeed) || double.IsNaN(FixedAverageSpeed))
                FixedAverageSpeed = 0;
            AverageSpeedSet = true;

        }
    }
}
