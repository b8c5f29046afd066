/*
 * Builds the tokens for a speed announcement from a sprint: average and current speed as numeric
 * instructions plus the speed unit, with the message template taken from the instruction settings.
 * The base class receives the sprint, interval and mode. GetTokens marks the token set invalid
 * when either speed parses as infinite.
 */
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Mobile.Repository;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public class SpeedService : AnnouncementServiceBase
    {
        #region fields

        private readonly Sprint _sprint;
        private readonly InstructionSettings _settings;

        #endregion fields

        #region constructors

        public SpeedService(Sprint sprint, int announcementInterval, AnnouncementMode mode, InstructionSettings settings)
            : base(sprint, announcementInterval, mode)
        {
            _sprint = sprint;
            _settings = settings;
        }
        #endregion constructors

        #region private properties

        protected override PlayTokenDictionary GetTokens()
        {
            var tokens = new PlayTokenDictionary();
            
            // Valid comes from AddSpeed's finiteness check, while the unit token is added either
            // way.
            tokens.Valid = AddSpeed(tokens);
            AddSpeedUnit(tokens, _sprint.AverageSpeed);

            return tokens;
        }

        private bool AddSpeed(System.Collections.Generic.IDictionary<string, IPlayInstruction> instructions)
        {
            var formatService = new FormatService(Global.Settings);

            // The chosen pattern is used both for rounding the speed text here and by each
            // NumericInstruction, so the spoken value follows the same format.
            var format = Global.Settings.Announcements.HighDecimalDetails ? "{0:###}" : "{0:##}";

            // Speeds are rounded by formatting to text and then parsed back under the current
            // culture, which reads the "∞" that a pace at a standstill is written as.
            var numberFormat = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
            numberFormat.PositiveInfinitySymbol = "∞";
            // Formatting and then parsing back gives avgSpeed the value exactly as its text shows
            // it, rather than the raw sprint value.
            var avgSpeed = System.Convert.ToDouble(string.Format(formatService.SpeedFormatProvider, format, _sprint.AverageSpeed), numberFormat);
            var actualSpeed = System.Convert.ToDouble(string.Format(formatService.SpeedFormatProvider, format, _sprint.CurrentSpeed), numberFormat);

            instructions.Add("[AverageSpeed]", new NumericInstruction(avgSpeed, format));
            instructions.Add("[CurrentSpeed]", new NumericInstruction(actualSpeed, format));

            // A standstill pace written as "∞" parses to infinity, and returning false then marks
            // the whole announcement invalid.
            return !double.IsInfinity(avgSpeed) && !double.IsInfinity(actualSpeed);
        }

        protected override string Message { get { return _settings.Speed; } }
        #endregion private properties
    }
}
