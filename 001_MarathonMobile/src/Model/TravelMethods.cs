/*
 * Builds the list of travel methods to choose from, each pairing a numeric id with its localized
 * name from TravelMethodResources; ids 1 to 7 are consecutive and Other uses 99.
 */
using System.Collections.Generic;

namespace Marathon.Mobile.Model
{
    public class TravelMethods
    {
        public static IList<TravelMethod> Get()
        {
            // A new list is built on every call, so a caller can change the returned list without
            // affecting later calls.
            var travelMethods = new List<TravelMethod>();

            travelMethods.Add(new TravelMethod(1, TravelMethodResources.Walk));
            travelMethods.Add(new TravelMethod(2, TravelMethodResources.Run));
            travelMethods.Add(new TravelMethod(3, TravelMethodResources.Bike));
            travelMethods.Add(new TravelMethod(4, TravelMethodResources.Rollerblades));
            travelMethods.Add(new TravelMethod(5, TravelMethodResources.Skateboard));
            travelMethods.Add(new TravelMethod(6, TravelMethodResources.Ski));
            travelMethods.Add(new TravelMethod(7, TravelMethodResources.MotorVehicle));
            travelMethods.Add(new TravelMethod(99, TravelMethodResources.Other));

            return travelMethods;
        }
    }
}
