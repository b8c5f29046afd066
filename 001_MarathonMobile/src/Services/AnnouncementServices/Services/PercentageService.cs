using System;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    /// <summary>
    /// Announces progress as a whole percentage of the planned distance every PercentageInterval
    /// percent. It can also play a halfway sound and make one more announcement past 100.
    /// </summary>
    public class PercentageService : AnnouncementServiceBase
    {
        #region Fields
        /// <summary>
        /// The sprint
        /// </summary>
        private readonly Sprint _sprint;

        /// <summary>
        /// The distance
        /// </summary>
        private readonly double _distance;

        /// <summary>
        /// The instruction settings
        /// </summary>
        private readonly InstructionSettings _instructionSettings;

        /// <summary>
        /// The settings
        /// </summary>
        private readonly PercentageAnnouncementSettings _settings;

        /// <summary>
        /// The last percent announcement
        /// </summary>
        private int _lastPercentAnnouncement;

        /// <summary>
        /// Tells whether or not the message has been played on half way
        /// </summary>
        private bool _halfWayPlayed;

        /// <summary>
        /// Tells whether or not the message has been played on 100%
        /// </summary>
        private bool _playedOnHundred = false;

        #endregion
        #region Instance Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="PercentageService"/> class.
        /// </summary>
        /// <param name="sprint">The sprint.</param>
        /// <param name="distance">The distance.</param>
        /// <param name="instructionSettings"></param>
        /// <param name="settings"> </param>
        public PercentageService(Sprint sprint, double distance, InstructionSettings instructionSettings, PercentageAnnouncementSettings settings)
            : base(sprint, 0, AnnouncementMode.Custom)
        {
            // Set fields
            _sprint = sprint;
            _distance = distance;
            _instructionSettings = instructionSettings;
            _settings = settings;
            _lastPercentAnnouncement = 0;
        }

        /// <summary>
        /// Gets the value of the tokens that should be announced.
        /// </summary>
        /// <returns>
        /// A range of predefined tokens and their value. 
        /// </returns>
        protected override PlayTokenDictionary GetTokens()
        {
            var tokens = new PlayTokenDictionary();

            if(ShouldPlayHalfWaySound())
            {
                // The flag is set here, not in AnnouncementReady, so readiness stays true from the
                // halfway check until the tokens are built.
                _halfWayPlayed = true;

                if (!string.IsNullOrEmpty(_settings.HalfWaySound))
                {
                    tokens.Add("[Beep]", new WindowsSoundInstruction(_settings.HalfWaySound));
                }
            }

            int percentage = GetCurrentPercentage();

            //only announce while the percentage lies between 0 and 100
            tokens.Valid = percentage >= 0 && percentage <= 100; //if valid play the message

            //once the percentage has gone past 100, announce a single time more
            if (!tokens.Valid && !_playedOnHundred && percentage >= 0)
            {
                // Negative percentages are never made valid. The single extra announcement is used
                // up on the first reading above 100.
                tokens.Valid = true;
                _playedOnHundred = true;
            }

            tokens.Add("[Percentage]", new NumericInstruction(percentage, "{0:#}"));

            return tokens;
        }

        /// <summary>
        /// Gets the message containing instructions
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        protected override string Message
        {
            get { return _instructionSettings.Percentage; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the announcement is ready.
        /// </summary>
        /// <value>
        /// <c>true</c> if [announcement ready]; otherwise, <c>false</c>.
        /// </value>
        public override bool AnnouncementReady
        {
            get
            {
                var percentage = GetCurrentPercentage();

                // Reading this property moves _lastPercentAnnouncement forward. The test is
                // strict: with interval 10 and last 0, 10% does not fire but 11% does. Last then
                // becomes 11/10*10 = 10, so the next one fires at 21%.
                if (percentage > _settings.PercentageInterval + _lastPercentAnnouncement) //if passed the
                                                                                 //percentage interval,
                                                                                 //announce
                {
                    _lastPercentAnnouncement = (percentage / _settings.PercentageInterval) * _settings.PercentageInterval;
                    return true;
                }

                // Halfway can make an announcement ready even when no interval has been passed.
                if(ShouldPlayHalfWaySound())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Determines whether [should play half way sound].
        /// </summary>
        /// <returns></returns>
        private bool ShouldPlayHalfWaySound()
        {
            return _settings.PlayOnHalfWay && !_halfWayPlayed && GetCurrentPercentage() >= 50;
        }

        /// <summary>
        /// Gets the current percentage.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentPercentage()
        {
            // Rounded down, so 2.5 of 10 gives 25. The sprint distance must use the same unit as
            // _distance.
            return (int)Math.Floor(_sprint.Distance / _distance * 100);
        }
        #endregion
    }
}
