/*
 * Turns one Sprint's measurements into display texts keyed by ItemType, using the FormatService
 * providers for speed and distance. GetItems builds the dictionary: each label is computed
 * straight away, while each value is wrapped in a LazyItemValue so the sprint is read only when
 * that value is first shown. GetDescription and GetValue convert between a value kind and its
 * Description kind in both directions, and return Invalid for anything without a pair.
 */
using System.Collections.Generic;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.InfoServices
{
    public class SprintInfoService
    {
        private readonly FormatService _formatService;
        private readonly Sprint _sprint;

        public SprintInfoService(FormatService formatService, Sprint sprint)
        {
            _formatService = formatService;
            _sprint = sprint;
        }

        /// <summary>
        /// Returns a new dictionary with six entries on each call; Diagram, Dop and
        /// NumberOfSatellites get no entry here, even though GetDescription and GetValue map them.
        /// </summary>
        public Dictionary<ItemType, ItemValue> GetItems()
        {
            var items = new Dictionary<ItemType, ItemValue>();
            // The method itself is passed, not its result, so each value shows the sprint as it is
            // when Value is first read and then stays fixed.
            items.Add(ItemType.AltitudeGained, new LazyItemValue(GetAltitudeGainedDescription(), GetAltitudeGainedValue));
            items.Add(ItemType.AltitudeLost, new LazyItemValue(GetAltitudeLostDescription(), GetAltitudeLostValue));
            items.Add(ItemType.AverageSpeed, new LazyItemValue(GetAverageSpeedDescription(), GetAverageSpeedValue));
            items.Add(ItemType.CurrentSpeed, new LazyItemValue(GetCurrentSpeedDescription(), GetCurrentSpeedValue));
            items.Add(ItemType.Distance, new LazyItemValue(GetDistanceDescription(), GetDistanceValue));
            items.Add(ItemType.TimeElapsed, new LazyItemValue(GetTimeElapsedDescription(), GetTimeElapsedValue));
            return items;
        }

        public string GetDistanceDescription()
        {
            return MainResources.DistanceDescription;
        }

        public string GetCurrentSpeedDescription()
        {
            // The empty second argument is formatted with S through SpeedFormatProvider, so the
            // label is followed by whatever that provider's formatter produces for S.
            return string.Format(_formatService.SpeedFormatProvider, "{0} {1:S}", MainResources.CurrentSpeedDescription, string.Empty);
        }

        private string GetAverageSpeedDescription()
        {
            return string.Format(_formatService.SpeedFormatProvider, "{0} {1:S}", MainResources.AverageSpeedDescription, string.Empty);
        }

        public string GetAltitudeLostDescription()
        {
            return MainResources.AltitudeLostDescription;
        }

        public string GetAltitudeGainedDescription()
        {
            return MainResources.AltitudeGainedDescription;
        }

        public string GetTimeElapsedDescription()
        {
            return MainResources.TimeElapsedDescription;
        }

        public string GetAltitudeLostValue()
        {
            return string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _sprint.AltitudeLost);
        }

        public string GetAltitudeGainedValue()
        {
            return string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _sprint.AltitudeGained);
        }

        public string GetAverageSpeedValue()
        {
            // A NaN or infinite average is replaced with 0, so the formatted text stays numeric.
            double speed = !double.IsNaN(_sprint.AverageSpeed) && !double.IsInfinity(_sprint.AverageSpeed)
                               ? _sprint.AverageSpeed
                               : 0;

            return string.Format(_formatService.SpeedFormatProvider, "{0:###}", speed);
        }

        private string GetCurrentSpeedValue()
        {
            // Current speed is the last node's average speed, but it reads 0 when there is no
            // node, when the sprint is marked Saved, or when the value is NaN or infinite.
            SprintNode sprintNode = _sprint.Last;
            double speed = 0;
            if (sprintNode != null)
            {
                double averageSpeed = _sprint.Last.AverageSpeed;
                speed = !double.IsNaN(averageSpeed) && !_sprint.Saved && !double.IsInfinity(averageSpeed)
                            ? averageSpeed
                            : 0;
            }

            return string.Format(_formatService.SpeedFormatProvider, "{0:###}", speed);
        }

        public string GetDistanceValue()
        {
            return string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _sprint.Distance);
        }

        /// <summary>
        /// TimeSpan.Hours holds only the hours part, 0 to 23, so a sprint of 25 h 3 min 4 s shows
        /// as 01:03:04; no FormatService provider is used here.
        /// </summary>
        public string GetTimeElapsedValue()
        {
            return string.Format("{0:00}:{1:00}:{2:00}", _sprint.TimeElapsed.Hours, _sprint.TimeElapsed.Minutes, _sprint.TimeElapsed.Seconds);
        }

        /// <summary>
        /// Maps a value kind to its paired Description kind, so Distance gives DistanceDescription;
        /// Description kinds and Invalid fall to the default and give Invalid.
        /// </summary>
        public ItemType GetDescription(ItemType type)
        {
            switch(type)
            {
                case ItemType.AltitudeGained:
                    return ItemType.AltitudeGainedDescription;
                case ItemType.AltitudeLost:
                    return ItemType.AltitudeLostDescription;
                case ItemType.Diagram:
                    return ItemType.DiagramDescription;
                case ItemType.Distance:
                    return ItemType.DistanceDescription;
                case ItemType.TimeElapsed:
                    return ItemType.TimeElapsedDescription;
                case ItemType.AverageSpeed:
                    return ItemType.AverageSpeedDescription;
                case ItemType.CurrentSpeed:
                    return ItemType.CurrentSpeedDescription;
                case ItemType.Dop:
                    return ItemType.DopDescription;
                case ItemType.NumberOfSatellites:
                    return ItemType.NumberOfSatellitesDescription;
                default:
                    return ItemType.Invalid;
            }
        }

        /// <summary>
        /// Reverses GetDescription: GetValue(GetDescription(t)) returns t for each of the nine
        /// paired value kinds, and any input that is not a Description kind gives Invalid.
        /// </summary>
        public ItemType GetValue(ItemType type)
        {
            switch(type)
            {
                case ItemType.AltitudeGainedDescription:
                    return ItemType.AltitudeGained;
                case ItemType.AltitudeLostDescription:
                    return ItemType.AltitudeLost;
                case ItemType.DiagramDescription:
                    return ItemType.Diagram;
                case ItemType.DistanceDescription:
                    return ItemType.Distance;
                case ItemType.TimeElapsedDescription:
                    return ItemType.TimeElapsed;
                case ItemType.AverageSpeedDescription:
                    return ItemType.AverageSpeed;
                case ItemType.CurrentSpeedDescription:
                    return ItemType.CurrentSpeed;
                case ItemType.DopDescription:
                    return ItemType.Dop;
                case ItemType.NumberOfSatellitesDescription:
                    return ItemType.NumberOfSatellites;
                default:
                    return ItemType.Invalid;
            }
        }
    }
}
