using System;
using Marathon.Shared.Model;

namespace Marathon.Shared.Services.MetabolicCostServices
{
    /// <summary>
    /// Estimates metabolic power from body weight, carried load and a terrain factor given at
    /// construction.
    /// </summary>
    public class MetabolicCostService
    {
        private readonly double _bodyWeight;
        private readonly double _equipmentWeight;
        private readonly double _terrainFactor;

        /// <summary>
        /// Initializes the metabolic cost service with specific values.
        /// </summary>
        /// <param name="bodyWeight">The body weight</param>
        /// <param name="equipmentWeight">The weight of the burden</param>
        /// <param name="terrainFactor">The terrain factor</param>
        public MetabolicCostService(double bodyWeight, double equipmentWeight, double terrainFactor)
        {
            this._bodyWeight = bodyWeight;
            this._equipmentWeight = equipmentWeight;
            this._terrainFactor = terrainFactor;
        }

        /// <summary>
        /// Calculates the KCal information for the sprint.
        /// </summary>
        /// <param name="sprint">The sprint</param>
        public double CalculateKCal(Sprint sprint)
        {
            return WattsToKCal(CalculateWatts(sprint));
        }

        /// <summary>
        /// Calculates the watts for the sprint.
        /// </summary>
        public double CalculateWatts(Sprint sprint)
        {
            double calories = 0;
            foreach (SprintNode node in sprint)
            {
                calories += CalculateWatts(node);
            }
            return calories;
        }

        /// <summary>
        /// Calculates the watts for the current node.
        /// </summary>
        /// <param name="node">The node</param>
		public double CalculateWatts(SprintNode node)
        {
			// Power is multiplied by the node's duration in seconds, so the result is energy in
			// joules despite the name.
			return CalculateWatts(GetGrade(node.AltitudeChange, node.Distance), node.Speed) * (node.Timespan.TotalMilliseconds / 1000);
        }

    	private static double GetGrade(double altitudeChange, double distance)
    	{
    		// Zero distance gives NaN or infinity here; that case is treated as level ground.
    		var result = altitudeChange/distance;
    		if (double.IsNaN(result) || double.IsInfinity(result)) return 0;
    		return result;
    	}

    	public double CalculateWatts(double grade, double speed)
    	{
            // A NaN or infinite speed contributes no power instead of spreading NaN through the
            // sprint total.
            if(double.IsNaN(speed) || double.IsInfinity(speed)) return 0;

			double restingEnergyCost = 1.5 * _bodyWeight;
			// The load term is zero when no load is carried, and a zero body weight makes it NaN.
			double energyCostOfMovingHorizontally = 2 * (_bodyWeight + _equipmentWeight)*Math.Pow(_equipmentWeight / _bodyWeight, 2);
			double energyCostWhileMovingHorizontally = _terrainFactor * (_bodyWeight + _equipmentWeight) * (1.5 * Math.Pow(speed, 2) + 0.35 * grade * speed);
			double metabolicPower = restingEnergyCost + energyCostOfMovingHorizontally + energyCostWhileMovingHorizontally;

			// Adjusts the summed power by the load; with a load of 100 the factor (1 - 0.01 * 100)
			// is zero, so the total passes through unchanged.
			return metabolicPower - 0.5 * (1 - 0.01 * _equipmentWeight) * (metabolicPower - 15 * _equipmentWeight - 850);
		}

        /// <summary>
        /// Divides by 4184 joules per kilocalorie, so callers must pass joules such as the sum from
        /// CalculateWatts(Sprint); for example, 418400 gives 100.
        /// </summary>
        public static double WattsToKCal(double watts)
        {
            // 1 watt = 0.0002398 kilocalorie(small)/second
            return watts/4184;
        }
    }
}
