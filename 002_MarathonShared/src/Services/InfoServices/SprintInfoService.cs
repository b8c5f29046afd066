/*
 * Turns one Sprint into the display items of an info screen. GetItems builds a dictionary keyed by
 * ItemType; each entry pairs a description, computed at once, with a value getter passed as a
 * delegate. Each getter reads the sprint when called, adds the matching figure from
 * AdditionalValues where one exists, and formats the result through the injected speed or distance
 * provider. GetDescription and GetValue map an item type to its description type and back, and
 * GetDate gives the sprint's date as text.
 */
using System;
using System.Collections.Generic;
using Marathon.Shared.Model;
using Marathon.Shared.Model.Enums;
using Marathon.Shared.Resources;
using Marathon.Shared.Services.MetabolicCostServices;
using Marathon.Shared.Utilities;

namespace Marathon.Shared.Services.InfoServices
{
    public class SprintInfoService
    {
        /// <summary>
        /// string.Format asks each provider for an ICustomFormatter. Speed texts use _speedFormat,
        /// and distance and altitude texts use _distanceFormat.
        /// </summary>
        private readonly IFormatProvider _speedFormat;
        private readonly IFormatProvider _distanceFormat;

        /// <summary>
        /// The getters read this at call time, so a replacement or change made after GetItems shows
        /// up in any value computed afterwards.
        /// </summary>
        public SprintInfoAdditionalValues AdditionalValues { get; set; }

        private readonly Sprint _sprint;


        public SprintInfoService(
            IFormatProvider speedFormat,
            IFormatProvider distanceFormat,
            Sprint sprint)
        {
            this._speedFormat = speedFormat;
            this._distanceFormat = distanceFormat;
            this._sprint = sprint;
            // It starts as an empty instance, so the getters can add its members from the first
            // call onward.
            this.AdditionalValues = new SprintInfoAdditionalValues();
            
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public Dictionary<ItemType, ItemValue> GetItems()
        {
            // Dictionary.Add throws on a repeated key, so each ItemType may appear only once here.
            var items = new Dictionary<ItemType, ItemValue>();

            // The description method is called now, but the value getter is passed as a method
            // group and is not invoked here.
            items.Add(ItemType.AltitudeGained, new LazyItemValue(GetAltitudeGainedDescription(), GetAltitudeGainedValue));
            items.Add(ItemType.AltitudeLost, new LazyItemValue(GetAltitudeLostDescription(), GetAltitudeLostValue));
            items.Add(ItemType.AverageSpeed, new LazyItemValue(GetAverageSpeedDescription(), GetAverageSpeedValue));
            items.Add(ItemType.CurrentSpeed, new LazyItemValue(GetCurrentSpeedDescription(), GetCurrentSpeedValue));
            items.Add(ItemType.Distance, new LazyItemValue(GetDistanceDescription(), GetDistanceValue));
            items.Add(ItemType.TimeElapsed, new LazyItemValue(GetTimeElapsedDescription(), GetTimeElapsedValue));
            // Calories has no case in GetDescription or GetValue, so both of those map it to
            // Invalid.
            items.Add(ItemType.Calories, new LazyItemValue(GetCaloriesDescription(), GetCaloriesValue));

            return items;
        }

        private string GetCaloriesDescription()
        {
            return ItemDescriptions.CaloriesDescription;
        }

        public string GetDistanceDescription()
        {
            return ItemDescriptions.DistanceDescription;
        }

        public string GetCurrentSpeedDescription()
        {
            // An empty string is formatted with the "S" specifier through the speed provider.
            // Whatever text that formatter returns for it follows the description after a space.
            return string.Format(_speedFormat,
                                     "{0} {1:S}",
                                     ItemDescriptions.CurrentSpeedDescription,
                                     string.Empty);
        }

        private string GetAverageSpeedDescription()
        {
            return string.Format(_speedFormat,
                                     "{0} {1:S}",
                                     ItemDescriptions.AverageSpeedDescription,
                                     string.Empty);
        }

        public string GetAltitudeLostDescription()
        {
            return ItemDescriptions.AltitudeLostDescription;
        }

        public string GetAltitudeGainedDescription()
        {
            return ItemDescriptions.AltitudeGainedDescription;
        }

        public string GetTimeElapsedDescription()
        {
            return ItemDescriptions.TimeElapsedDescription;
        }

        public string GetAltitudeLostValue()
        {
            // The sprint's loss plus the additional loss is formatted with "###S" by the distance
            // provider.
            return string.Format(_distanceFormat,
                                     "{0:###S}",
                                     _sprint.AltitudeLost + AdditionalValues.AltitudeLost);
        }

        public string GetAltitudeGainedValue()
        {
            return string.Format(_distanceFormat,
                                     "{0:###S}",
                                     _sprint.AltitudeGained + AdditionalValues.AltitudeGained);
        }

        public string GetCaloriesValue()
        {
            // WattsToKCal divides by 4184. The "0" format then rounds to a whole number in the
            // current culture, without the injected providers.
            return MetabolicCostService.WattsToKCal(_sprint.WattsConsumed + AdditionalValues.WattsConsumed).ToString("0");
        }

        public string GetAverageSpeedValue()
        {
            // Formats with "###", without the "S" that GetAverageSpeedWithUnitValue adds.
            return GetAverageSpeedValue("{0:###}");
        }

        public string GetAverageSpeedWithUnitValue()
        {
            return GetAverageSpeedValue("{0:###S}");
        }

        private string GetAverageSpeedValue(string format)
        {
            // NaN or infinity from the sprint is shown as 0. A fixed speed set through
            // AdditionalValues replaces the sprint's average and is not checked this way.
            double averageSpeed = double.IsNaN(_sprint.AverageSpeed) || double.IsInfinity(_sprint.AverageSpeed)
                            ? 0
                            : _sprint.AverageSpeed;
            return string.Format(_speedFormat,
                                     format,
                                     AdditionalValues.AverageSpeedSet
                                         ? AdditionalValues.FixedAverageSpeed
                                         : averageSpeed);
        }

        /// <summary>
        /// Gets the current speed value.
        /// </summary>
        /// <returns>The current speed.</returns>
        private string GetCurrentSpeedValue()
        {
            // An empty sprint has no last node, so the speed stays 0.
            var last = _sprint.Last;
            double speed = 0;
            if (last != null)
            {
                double currentSpeed = _sprint.Last.AverageSpeed;
                // Any speed outside the Started state also shows as 0. Unlike the other values, no
                // additional figure is added here.
                speed = double.IsNaN(currentSpeed) || _sprint.State != SprintState.Started || double.IsInfinity(currentSpeed)
                                  ? 0
                                  : currentSpeed;
            }

            return string.Format(_speedFormat, "{0:###}", speed);
        }

        /// <summary>
        /// Gets the distance value.
        /// </summary>
        public string GetDistanceValue()
        {
            return string.Format(_distanceFormat,
                                     "{0:###S}",
                                     _sprint.Distance + AdditionalValues.Distance);
        }

        /// <summary>
        /// Gets the time elapsed value.
        /// </summary>
        public string GetTimeElapsedValue()
        {
            // Elapsed time is the sprint's own plus the additional time, formatted by
            // ToStringHhmmss.
            return (_sprint.TimeElapsed + AdditionalValues.TimeElapsed).ToStringHhmmss();
        }

        /// <summary>
        /// Translates
        /// </summary>
        public ItemType GetDescription(ItemType type)
        {
            // Only nine value types have a description counterpart. Every other type, including
            // Calories and the description types themselves, maps to Invalid.
            switch(type)
            {
                case ItemType.AltitudeGained:
                    return ItemType.AltitudeGainedDescription;
                case ItemType.AltitudeLost:
                    return ItemType.AltitudeLostDescription;
                case ItemType.AverageSpeed:
                    return ItemType.AverageSpeedDescription;
                case ItemType.CurrentSpeed:
                    return ItemType.CurrentSpeedDescription;
                case ItemType.Diagram:
                    return ItemType.DiagramDescription;
                case ItemType.Distance:
                    return ItemType.DistanceDescription;
                case ItemType.Dop:
                    return ItemType.DopDescription;
                case ItemType.NumberOfSatellites:
                    return ItemType.NumberOfSatellitesDescription;
                case ItemType.TimeElapsed:
                    return ItemType.TimeElapsedDescription;
                default:
                    return ItemType.Invalid;
            }
        }

        /// <summary>
        /// Translates
        /// </summary>
        public ItemType GetValue(ItemType type)
        {
            // This is the inverse of GetDescription. Any type that is not one of the nine
            // description types maps to Invalid.
            switch (type)
            {
                case ItemType.AltitudeGainedDescription:
                    return ItemType.AltitudeGained;
                case ItemType.AltitudeLostDescription:
                    return ItemType.AltitudeLost;
                case ItemType.AverageSpeedDescription:
                    return ItemType.AverageSpeed;
                case ItemType.CurrentSpeedDescription:
                    return ItemType.CurrentSpeed;
                case ItemType.DiagramDescription:
                    return ItemType.Diagram;
                case ItemType.DistanceDescription:
                    return ItemType.Distance;
                case ItemType.DopDescription:
                    return ItemType.Dop;
                case ItemType.NumberOfSatellitesDescription:
                    return ItemType.NumberOfSatellites;
                case ItemType.TimeElapsedDescription:
                    return ItemType.TimeElapsed;
                default:
                    return ItemType.Invalid;
            }
        }

        /// <summary>
        /// Gets the current date of the sprint for displaying purpose.
        /// </summary>
        /// <returns>The date.</returns>
        public string GetDate()
        {
            // The first node's time is converted to local time and printed with the culture's
            // short date pattern "d". A sprint with no first node shows today's date.
            if (_sprint.First != null)
            {
                return _sprint.First.Time.ToLocalTime().ToString("d");
            }

            return DateTime.Now.ToString("d");
        }
    }
}
