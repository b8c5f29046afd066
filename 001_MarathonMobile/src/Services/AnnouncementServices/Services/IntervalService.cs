/*
 * Plays interval-training cues. After the warmup it alternates a start cue once a rest period has
 * passed and a stop cue once a workout period has passed, with lengths taken from the global
 * interval settings. AnnouncementReady checks whether the current phase has run its length and,
 * when it has, records the time. GetTokens builds the sound tokens for that phase and then
 * switches to the other phase. The phase, the last announcement time and the interval count are
 * kept between calls.
 */
namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    using System;
    using Marathon.Mobile.Model;
    using Marathon.Mobile.Services.AnnouncementServices.Instructions;
    using Marathon.Shared.Model;

    internal class IntervalService : AnnouncementServiceBase
    {
        /// <summary>
        /// The first cue after the warmup is a start cue.
        /// </summary>
        private IntervalAnnouncementType _nextAnnouncementType = IntervalAnnouncementType.Start;
        private readonly Sprint _sprint;
        private readonly InstructionSettings _settings;
        /// <summary>
        /// Starts as DateTime.MinValue, so the first check after the warmup is ready at once.
        /// </summary>
        private DateTime _lastAnnouncement;
        /// <summary>
        /// Counts stop cues; it is incremented before use, so the first stop announces 1.
        /// </summary>
        private int _intervalNumber;

        public IntervalService(Sprint sprint, InstructionSettings settings)
            : base(sprint, 0, AnnouncementMode.Custom)
        {
            _sprint = sprint;
            _settings = settings;
        }

        protected override PlayTokenDictionary GetTokens()
        {
            var dictionary = new PlayTokenDictionary();

            string beep;
            // A start cue gets the workout sound and Go.wav; a stop cue gets the rest sound,
            // Stop.wav and the interval number.
            if (_nextAnnouncementType == IntervalAnnouncementType.Start)
            {
                beep = IntervalAnnouncementSettings.WorkoutSound;
                dictionary.Add("[Start/Stop]", new PlayFileInstruction("Go.wav"));
            }
            else
            {
                beep = IntervalAnnouncementSettings.RestSound;
                dictionary.Add("[Start/Stop]", new PlayFileInstruction("Stop.wav"));
                dictionary.Add("[IntervalNr]", new NumericInstruction(++_intervalNumber));
            }

            dictionary.Add("[Beep]", new WindowsSoundInstruction(beep));
            // The phase flips only here, so AnnouncementReady then times the other period.
            _nextAnnouncementType = (_nextAnnouncementType == IntervalAnnouncementType.Start ? IntervalAnnouncementType.Stop : IntervalAnnouncementType.Start);

            return dictionary;
        }

        public override bool CanBeForced
        {
            get { return false; }
        }

        public override bool AnnouncementReady
        {
            get
            {
                // Example with warmup 10, workout 5 and rest 2 minutes: nothing before minute 10,
                // a start cue right after it, a stop cue more than 5 minutes later, then a start
                // cue more than 2 minutes after that.
                if (_sprint.TimeElapsed.TotalMinutes < IntervalAnnouncementSettings.WarmupMins)
                    return false;

                // Time for announcemnt?
                if (_nextAnnouncementType == IntervalAnnouncementType.Start && DateTime.Now - _lastAnnouncement > new TimeSpan(0, IntervalAnnouncementSettings.RestMins, 0))
                {
                    // Reading this property has a side effect: a true result restarts the period
                    // timer even if no announcement follows.
                    _lastAnnouncement = DateTime.Now;
                    return true;
                }

                if (_nextAnnouncementType == IntervalAnnouncementType.Stop && DateTime.Now - _lastAnnouncement > new TimeSpan(0, IntervalAnnouncementSettings.WorkoutMins, 0))
                {
                    _lastAnnouncement = DateTime.Now;
                    return true;
                }

                return false;
            }
        }

        protected override string Message
        {
            get { return _settings.Interval; }
        }

        private IntervalAnnouncementSettings IntervalAnnouncementSettings
        {
            get { return Global.Settings.Announcements.Interval; }

        }

        private enum IntervalAnnouncementType
        {
            Start,
            Stop
        }
    }
}
