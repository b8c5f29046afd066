using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface;

namespace Marathon.Mobile.Utilities
{
	public class WeightHelper
	{
		/// <summary>
		/// Converts from [some weight unit] to grams.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="unit">The unit to convert from.</param>
		/// <returns></returns>
		public static double ToGrams(double value, WeightUnit unit)
		{
			// Any unit other than Kilogram is treated as pounds. 1 lb is 453.59237 g, so 2 lb
			// becomes 907.18474 g.
			switch (unit)
			{
				case WeightUnit.KiloGrams:
					return value*1000.0;

				default:
					return value*453.59237;
			}
		}

		/// <summary>
		/// Converts from grams to [some weight unit].
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="unit">The unit to convert to.</param>
		/// <returns></returns>
		public static double FromGrams(double value, WeightUnit unit)
		{
			switch (unit)
			{
				case WeightUnit.KiloGrams:
					return value*.001;

				default:
					// Grams are converted to kilograms first and then to pounds at 2.20462262 lb
					// per kg. For example, 1000 g gives 2.20462262 lb.
					return value*2.20462262*.001;
			}
		}

		/// <summary>
		/// Formats the weight for display. Accounts for appropriate unit formats and labels.
		/// </summary>
		/// <param name="weightInGrams">The weight in grams.</param>
		/// <param name="unit">The unit from the settings.</param>
		/// <returns></returns>
		public static string FormatWeight(double weightInGrams, WeightUnit unit)
		{
			// Always shows two decimals in the current culture, so 1500 g in kilograms prints as
			// "1.50".
			string value = FromGrams(weightInGrams, unit).ToString("0.00");
			return value + " " + ((unit == WeightUnit.KiloGrams)
				? MiscFormResources.WeightUnitKg
				: MiscFormResources.WeightUnitLbs);
		}
	}
}
