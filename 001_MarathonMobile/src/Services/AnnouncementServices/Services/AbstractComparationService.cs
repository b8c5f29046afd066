/*
 * Builds the tokens for a spoken time comparison. The magnitude of the abstract TimeDifference is
 * split into hours, minutes and seconds, each with a description file, and its sign selects an
 * Ahead or Behind file. GetTokens marks the token set invalid when the difference is
 * TimeSpan.MaxValue, and the template comes from the settings' CompareSprint text.
 */
using System;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Mobile.Model;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public abstract class AbstractComparationService : AnnouncementServiceBase
    {
        private readonly InstructionSettings _settings;
        
        /// <summary>
        /// TimeDifference with sign... E.g. Ahead/behind.
        /// 
        /// Returns <see cref="TimeSpan.MaxValue"/> if calculation is invalid
        /// </summary>
        public abstract TimeSpan TimeDifference { get; }

        protected AbstractComparationService(Sprint sprint, int announcementInterval, AnnouncementMode mode, InstructionSettings settings)
            : base(sprint, announcementInterval, mode)
        {
            _settings = settings;
        }

        protected override PlayTokenDictionary GetTokens()
        {
            var tokens = new PlayTokenDictionary();
            tokens.Valid = AddTokens(tokens);

            return tokens;
        }

        private bool AddTokens(System.Collections.Generic.IDictionary<string, IPlayInstruction> tokens)
        {
            var difference = TimeDifference;

            if (difference == TimeSpan.MaxValue)
                return false;

            // The magnitude decides which parts are present, and the sign is spoken only through
            // [Ahead/Behind]; span.Hours is the hours component, so whole days are not spoken.
            var differenceValue = difference.Ticks > 0 ? difference.Ticks : difference.Ticks*-1;
            var span = new TimeSpan(differenceValue);

            if (span.Hours > 0)
                tokens.Add("[Hours]", new NumericInstruction(difference.Hours, "{0:###}"));

            // Descriptions are added even without their number, because the base class drops a
            // [XDescription] whose [X] entry is missing.
            tokens.Add("[HoursDescription]", new PlayFileInstruction("Hours.wav"));

            bool hasMinutes = false;
            if (span.Minutes > 0)
            {
                tokens.Add("[Minutes]", new NumericInstruction(difference.Minutes, "{0:###}"));
                hasMinutes = true;
            }

            tokens.Add("[MinutesDescription]", new PlayFileInstruction("Minutes.wav"));

            // Seconds are always spoken when there are no minutes, and otherwise only if the
            // settings do not exclude them.
            if (!hasMinutes || !Global.Settings.Announcements.ExcludeSeconds)
            {
                tokens.Add("[Secounds]", new NumericInstruction(difference.Seconds, "{0:###}"));
                tokens.Add("[SecoundsDescription]", new PlayFileInstruction("Secounds.wav"));
            }

            // A zero difference counts as Behind.
            if (difference.Ticks > 0)
                tokens.Add("[Ahead/Behind]", new PlayFileInstruction("Ahead.wav"));
            else
                tokens.Add("[Ahead/Behind]", new PlayFileInstruction("Behind.wav"));

            return true;
        }

        protected override string Message
        {
            get { return _settings.CompareSprint; }
        }
    }
}
