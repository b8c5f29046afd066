/*
 * Updates a running average when one value is added or removed, without storing the values.
 */
namespace Marathon.Shared.Utilities
{
    public static class CalculationHelper
    {
        public static double AddToAverage(double current, int currentCount, double newValue)
        {
            // The sum is rebuilt as average times count in decimal. For example, average 10 over 2
            // values plus 13 gives (20+13)/3 = 11.
            decimal newSum = (decimal) current*currentCount;

            return (double) (newSum + (decimal) newValue)/(currentCount + 1);
        }

        public static double SubstractFromAverage(double current, int currentCount, double newValue)
        {
            // Removing the only value yields 0. Otherwise, count 3 and average 11 minus 13 gives
            // (33-13)/2 = 10.
            if (currentCount == 1)
                return 0;

            decimal newSum = (decimal) current*currentCount;

            return (double) (newSum - (decimal) newValue)/(currentCount - 1);
        }
    }
}
