/*
 * Holds a snapshot of satellite reception taken from a GPS position, along with a readable rating
 * of its dilution of precision. FromGpsPosition copies the counts and the DOP using GpsService.
 * DopString picks a localized rating, or "n/a" when the data is not usable.
 */
namespace Marathon.Mobile.Services.GpsServices
{
    using Marathon.Mobile.ManagedGpsApi;
    using HardwareDevice = Marathon.Mobile.ManagedGpsApi.HardwareDevice;

    public class SatelliteStatus
    {
        public float DOP { get; set; }

        public string DopString
        {
            get
            {
                // With fewer than 3 satellites in view, or a DOP marked invalid, no rating is
                // given.
                if (SatellitesInView < 3 || !ValidDop)
                {
                    return "n/a";
                }

                return GetDopDescription(DOP);
            }
        }

        public bool ValidDop { get; set; }

        public int SatellitesInView { get; set; }

        public int Satellites { get; set; }

        public static SatelliteStatus FromGpsPosition(HardwareDevice.GpsPosition pos)
        {
            // A null position gives a null status instead of an exception.
            if (pos == null)
            {
                return null;
            }

            return new SatelliteStatus
            {
                DOP = GpsService.GetDop(pos),
                SatellitesInView = pos.SatellitesInViewCount,
                ValidDop = GpsService.ValidDop(pos),
                Satellites = pos.SatelliteCount
            };
        }

        /// <summary>
        /// The ranges are checked in order and their bounds overlap, so a value on a boundary takes
        /// the earlier, worse rating. For example, 8.0 is Fair and 7.0 is Moderate.
        /// </summary>
        public static string GetDopDescription(float dop)
        {
            if (dop <= 20.0f && dop >= 8.0f)
            {
                return GpsLocalization.DopFair;
            }

            if (dop <= 8.0f && dop >= 7.0f)
            {
                return GpsLocalization.DopModerate;
            }

            if (dop <= 7.0f && dop >= 4.0f)
            {
                return GpsLocalization.DopGood;
            }

            if (dop <= 4.0f && dop >= 1.0f)
            {
                return GpsLocalization.DopExcellent;
            }

            if (dop <= 1.0f)
            {
                return GpsLocalization.DopIdeal;
            }

            // Values above 20, and NaN since every comparison fails, fall through to Poor.
            return GpsLocalization.DopPoor;
        }
    }
}
