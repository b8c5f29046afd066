/*
 * Holds one averaged GPS fix: position, altitude, time and a DOP figure. The properties are bare
 * pass-throughs with no checks.
 */
using System;

namespace Marathon.Shared.Model
{
    public class GpsAveragePosition
    {
        private bool _altitudeValid;
        private float _altitude;
        private double _latitude;
        private double _longitude;
        private DateTime _time;
        private float _dop;

        /// <summary>
        /// Nothing links this flag to Altitude. Setting either leaves the other unchanged, so
        /// callers must keep the two consistent.
        /// </summary>
        public bool AltitudeValid
        {
            get { return this._altitudeValid; }
            set { this._altitudeValid = value; }
        }

        public float Altitude
        {
            get { return this._altitude; }
            set { this._altitude = value; }
        }

        public double Latitude
        {
            get { return this._latitude; }
            set { this._latitude = value; }
        }

        public double Longitude
        {
            get { return this._longitude; }
            set { this._longitude = value; }
        }

        /// <summary>
        /// The DateTime is stored with whatever Kind the caller gives, and no conversion is done
        /// here.
        /// </summary>
        public DateTime Time
        {
            get { return this._time; }
            set { this._time = value; }
        }

        public float DOP
        {
            get { return this._dop; }
            set { this._dop = value; }
        }
    }
}
