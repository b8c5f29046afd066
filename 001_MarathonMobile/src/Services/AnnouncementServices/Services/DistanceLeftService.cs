/*
 * Builds the spoken "distance left" announcement for a sprint against a fixed target distance.
 * GetTokens fills a token dictionary with the rounded remaining distance and its unit. The
 * dictionary is marked valid only while distance remains, and the message text comes from
 * InstructionSettings.DistanceLeft.
 */
namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    using System;
    using System.Collections.Generic;

    using Marathon.Mobile.Model;
    using Marathon.Mobile.Services.AnnouncementServices.Instructions;
    using Marathon.Mobile.Services.FormatServices;
    using Marathon.Shared.Model;

    public class DistanceLeftService : AnnouncementServiceBase
    {
        private readonly Sprint _sprint;

        private readonly InstructionSettings _settings;

        private readonly double _totalDistance;

        public DistanceLeftService(Sprint sprint, int announcementInterval, double distance, AnnouncementMode mode, InstructionSettings settings)
            : base(sprint, announcementInterval, mode)
        {
            _sprint = sprint;
            _settings = settings;
            _totalDistance = distance;
        }

        protected override PlayTokenDictionary GetTokens()
        {
            var result = new PlayTokenDictionary();

            // The token dictionary is marked Valid only when distance is left, as AddTokens
            // returns.
            result.Valid = AddTokens(result);

            return result;
        }

        private bool AddTokens(IDictionary<string, IPlayInstruction> tokens)
        {
            // A new FormatService is made on each call, so it reflects the current
            // Global.Settings.
            var formatService = new FormatService(Global.Settings);

            var distanceLeft = _totalDistance - _sprint.Distance;

            var decimalFormatString = Global.Settings.Announcements.HighDecimalDetails ? "{0:###}" : "{0:##}";

            // The value is rounded by formatting it with the distance format provider and parsing
            // the text back. Because of that, the spoken number matches the chosen detail pattern.
            var distanceLeftRounded = Convert.ToDouble(string.Format(formatService.DistanceFormatProvider, decimalFormatString, distanceLeft));

            tokens.Add("[DistanceLeft]", new NumericInstruction(distanceLeftRounded, decimalFormatString));

            // The unit is chosen from the unrounded distance left.
            AddDistanceUnit(tokens, distanceLeft);

            // Example: a target of 10000 with 10500 covered gives -500, so the announcement is
            // marked not valid.
            return distanceLeft > 0;
        }

        protected override string Message
        {
            get { return _settings.DistanceLeft; }
        }
    }
}
