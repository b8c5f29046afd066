/*
 * Holds a latitude, longitude and altitude in degrees and provides a heading between two points.
 * Equality compares all three values exactly, and the hash XORs the same three, so equal
 * coordinates hash alike. Two string forms exist: a spaced one using the current culture, and a
 * culture-specific one with no separators.
 */
using System;
using System.Globalization;

namespace Marathon.Shared.Utilities.EarthStructures
{
	public class EarthCoordinate : IEquatable<EarthCoordinate>
	{
		public EarthCoordinate()
		{
		}

		public EarthCoordinate(double latitude, double longitude, double altitude)
		{
			this.Latitude = latitude;
			this.Longitude = longitude;
			this.Altitude = altitude;
		}

		/// <summary>
		/// When includeAltitude is false, Altitude keeps its default of 0.
		/// </summary>
		public EarthCoordinate(EarthCoordinate other, bool includeAltitude)
		{
			this.Latitude = other.Latitude;
			this.Longitude = other.Longitude;
			if (includeAltitude)
				this.Altitude = other.Altitude;
		}

		public bool Equals(EarthCoordinate other)
		{
			return other != null && Latitude == other.Latitude && Longitude == other.Longitude && Altitude == other.Altitude;
		}

		public override int GetHashCode()
		{
			return Latitude.GetHashCode() ^ Longitude.GetHashCode() ^ Altitude.GetHashCode();
		}

		public override string ToString()
		{
			return Latitude + " " + Longitude + " " + Altitude;
		}

		public string ToString(CultureInfo culture)
		{
			// No separators appear between the values, unlike the parameterless ToString.
			return Latitude.ToString(culture) + Longitude.ToString(culture) + Altitude.ToString(culture);
		}

		public static double Heading(EarthCoordinate first, EarthCoordinate second)
		{
			if (first == null || second == null)
				return double.NaN;

			// Converts the latitude and longitude differences to meters so the angle is computed
			// on a local flat grid.
			double vComponent = EarthCalculationUtility.LatitudeToMeters(first.Latitude, second.Latitude, LatitudeUnitType.Degree);
			double uComponent = EarthCalculationUtility.LongitudeToMeters(first.Longitude, second.Longitude, second.Latitude, LatitudeUnitType.Degree);
			// Atan gives -90 to 90 degrees, and a zero u component gives ±90. The following modulo
			// maps a result such as -30 to 330.
			double angle = Math.Atan(vComponent / uComponent);
			// convert to degrees
			double angleInDegrees = ((angle * (180 / Math.PI)) + 360) % 360;

			// P1 is Less than P0: SIGN(Val) = -1
			bool longitudeDifferenceIsNegative = first.Longitude - second.Longitude > 0;
			// The signs of the raw coordinate differences select a quadrant. The quadrant adds an
			// offset of 0, 90, 180 or 270 to the angle.
			bool latitudeDifferenceIsNegative = first.Latitude - second.Latitude > 0;
			if (longitudeDifferenceIsNegative && latitudeDifferenceIsNegative)
			{
				return angleInDegrees;
			}
			else if (longitudeDifferenceIsNegative && !latitudeDifferenceIsNegative)
			{
				return angleInDegrees + 90;
			}
			else if (!longitudeDifferenceIsNegative && !latitudeDifferenceIsNegative)
			{
				return angleInDegrees + 180;
			}
			else
				return angleInDegrees + 270;
		}

		private double _latitude;
		public double Latitude
		{
			get { return _latitude; }
			set { _latitude = value; }
		}

		private double _longitude;
		public double Longitude
		{
			get { return _longitude; }
			set { _longitude = value; }
		}

		private double _altitude;
		public double Altitude
		{
			get { return _altitude; }
			set { _altitude = value; }
		}
	}
}
