/*
 * Detects a shake gesture from a stream of G-sensor vectors. A reading on the chosen axis counts
 * as a swing when its magnitude exceeds the threshold and its sign differs from the last counted
 * swing. The gesture fires once enough swings fall within the time window. The swing timestamps
 * and the last sign hold the state, and both are reset on detection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sensors;

namespace Marathon.Mobile.Services.SensorServices
{
    public class Shake : IGSensorGuesture
    {
        private readonly int _shakes;
        private readonly Axis _axis;
        private readonly double _vectorDegrees;
        private readonly TimeSpan _maxShakeTime;
        private bool? _lastValuePositiveDegrees;
        private readonly List<DateTime> _times;

        public Shake(int shakes, Axis axis, double vectorDegrees, TimeSpan maxShakeTime)
        {
            _times = new List<DateTime>();
            _shakes = shakes;
            _axis = axis;
            _vectorDegrees = vectorDegrees;
            _maxShakeTime = maxShakeTime;
        }

        #region IGSensorGuesture Members

        public bool AddCoordinate(GVector vector)
        {
            var val = GetVectorValue(vector);
            // True here means zero or negative, despite the name; only a change between the two
            // signs matters.
            var isPositiveDegrees = val <= 0;
            
            // Swings older than the window are dropped first. With 3 shakes and a one-second
            // window, three alternating swings spread over 1.5 seconds never reach the count.
            var oldTimes = _times.Where(x => DateTime.Now - x > _maxShakeTime).ToArray();
            foreach (var oldTime in oldTimes)
            {
                _times.Remove(oldTime);
            }

            // The nullable compare lets the first swing in either direction count, since a bool
            // never equals null.
            if(Math.Abs(val) > _vectorDegrees && isPositiveDegrees != _lastValuePositiveDegrees)
            {
                _lastValuePositiveDegrees = isPositiveDegrees;
                _times.Add(DateTime.Now);
            }

            // Clearing the times and the last sign makes the next gesture start from nothing.
            if(_times.Count >= _shakes)
            {
                _times.Clear();
                _lastValuePositiveDegrees = null;
                return true;
            }

            return false;
        }

        #endregion
        private double GetVectorValue(GVector vector)
        {
            switch (_axis)
            {
                case Axis.X:
                    return vector.X;
                case Axis.Y:
                    return vector.Y;
            }

            // Any axis other than X or Y reads Z.
            return vector.Z;
        }
    }
}
