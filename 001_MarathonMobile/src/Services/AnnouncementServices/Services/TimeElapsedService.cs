/*
 * Builds the elapsed-time announcement for a sprint: GetTokens fills a new dictionary that maps
 * bracketed keys to numeric or sound-file instructions for the distance, its unit and the elapsed
 * time, and Message supplies the TimeElapsed text from the instruction settings.
 */
using System;
using System.Collections.Generic;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public class TimeElapsedService : AnnouncementServiceBase
    {
        private readonly Sprint _sprint;
        private readonly InstructionSettings _settings;

        public TimeElapsedService(Sprint sprint, int announcementInterval, AnnouncementMode mode,
                                  InstructionSettings settings)
            : base(sprint, announcementInterval, mode)
        {
            _sprint = sprint;
            _settings = settings;
        }

        protected override PlayTokenDictionary GetTokens()
        {
            var tokens = new PlayTokenDictionary();

            AddDistance(tokens);

            AddDistanceUnit(tokens, _sprint.Distance);

            AddTimeTokens(tokens);
            return tokens;
        }

        private void AddTimeTokens(IDictionary<string, IPlayInstruction> tokens)
        {
            TimeSpan elapsed = _sprint.TimeElapsed;

            // Hours is the hours component of the TimeSpan, not the total. Under one hour the
            // number token is left out, but the hours sound token below is still added.
            if (elapsed.Hours > 0)
            {
                tokens.Add("[Hours]", new NumericInstruction(elapsed.Hours, "{0:###}"));
            }
            tokens.Add("[HoursDescription]", new PlayFileInstruction("Hours.wav"));
            
            tokens.Add("[Minutes]", new NumericInstruction(elapsed.Minutes, "{0:###}"));
            tokens.Add("[MinutesDescription]", new PlayFileInstruction("Minutes.wav"));

            // Seconds are kept whenever less than a full minute has passed, even with
            // ExcludeSeconds on. At 0:00:45, TotalMinutes is 0.75, so both seconds tokens are
            // added.
            if (elapsed.TotalMinutes < 1 || !Global.Settings.Announcements.ExcludeSeconds)
            {
                tokens.Add("[Secounds]", new NumericInstruction(elapsed.Seconds, "{0:###}"));
                tokens.Add("[SecoundsDescription]", new PlayFileInstruction("Secounds.wav"));                
            }

        }

        private void AddDistance(IDictionary<string, IPlayInstruction> tokens)
        {
            var formatService = new FormatService(Global.Settings);
            string distanceFormat = Global.Settings.Announcements.HighDecimalDetails ? "{0:###}" : "{0:##}";

            // The distance is formatted with the settings' distance provider and parsed back to a
            // double, so the spoken number is the provider's rendering rather than the raw sprint
            // value.
            var formattedDistance = Convert.ToDouble(string.Format(formatService.DistanceFormatProvider, distanceFormat, _sprint.Distance));
            tokens.Add("[Distance]", new NumericInstruction(formattedDistance, distanceFormat));
        }

        protected override string Message
        {
            get { return _settings.TimeElapsed; }
        }
    }
}
