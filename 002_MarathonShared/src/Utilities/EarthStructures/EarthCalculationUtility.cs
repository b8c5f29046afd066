using System;

namespace Marathon.Shared.Utilities.EarthStructures
{
    /// <summary>
    /// Distances on a spherical earth with a mean radius of 6371 km.
    /// </summary>
    public static class EarthCalculationUtility
    {
        public const double EarthRadiusInMeters = 6371000.0;

        private static double ToRadians(double value, LatitudeUnitType unit)
        {
            return unit == LatitudeUnitType.Degree ? value * Math.PI / 180.0 : value;
        }

        /// <summary>
        /// The great-circle (haversine) distance, combined with the altitude difference.
        /// </summary>
        public static double DistanceInMeters(EarthCoordinate first, EarthCoordinate second, LatitudeUnitType unit)
        {
            double lat1 = ToRadians(first.Latitude, unit);
            double lat2 = ToRadians(second.Latitude, unit);
            double dLat = lat2 - lat1;
            double dLon = ToRadians(second.Longitude, unit) - ToRadians(first.Longitude, unit);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double horizontal = EarthRadiusInMeters * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double vertical = second.Altitude - first.Altitude;
            return Math.Sqrt(horizontal * horizontal + vertical * vertical);
        }

        /// <summary>
        /// The north-south distance between two latitudes.
        /// </summary>
        public static double LatitudeToMeters(double latitude1, double latitude2, LatitudeUnitType unit)
        {
            return Math.Abs(ToRadians(latitude2, unit) - ToRadians(latitude1, unit)) * EarthRadiusInMeters;
        }

        /// <summary>
        /// The east-west distance between two longitudes along the given latitude.
        /// </summary>
        public static double LongitudeToMeters(double longitude1, double longitude2, double latitude, LatitudeUnitType unit)
        {
            return Math.Abs(ToRadians(longitude2, unit) - ToRadians(longitude1, unit)) * EarthRadiusInMeters * Math.Cos(ToRadians(latitude, unit));
        }
    }
}
