/*
 * Base for services that decide when to announce and what to say. GetInstructions splits the
 * Message template on spaces and maps each word, in order, to a wav file, a pause or a token
 * instruction from the subclass's GetTokens, then drops descriptions whose value token is absent.
 * Timing uses a count of announcements already made: the constructor seeds it from the sprint's
 * progress, and each true read of AnnouncementReady advances it by one interval, in minutes or
 * distance depending on Mode. Subclasses add unit tokens through AddDistanceUnit and AddSpeedUnit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Shared.Model;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.FormatServices;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public abstract class AnnouncementServiceBase
    {
        private readonly Sprint _sprint;
        /// <summary>
        /// Announcements already counted; the next one is due at (count + 1) *
        /// AnnouncementInterval.
        /// </summary>
        private int _numberOfAnnouncements;

        /// <summary>
        /// GetTokens returns a IDictionary where TValue is an instruction that is executeable.
        /// </summary>
        /// <returns>IDictionary key is the unique identifier string that can be replaced in the Message property.</returns>
        protected abstract PlayTokenDictionary GetTokens();

        /// <summary>
        /// This is the unparesed string with token identifiers for programming voice. 
        /// Example: [Hours] song.wav [Hours:Mp3]
        /// 
        /// The key can be used in GetTokens to retrive a token value instruction that should 
        /// be executed when the specific token identifier is found in Message.
        /// </summary>
        protected abstract string Message { get; }
        protected AnnouncementServiceBase(Sprint sprint, int announcementInterval, AnnouncementMode mode)
        {
            AnnouncementInterval = announcementInterval;
            Mode = mode;
            _sprint = sprint;
            // Runs last, after the interval, mode and sprint it reads have been set.
            InitializeAnnouncements();
        }

        public PlayInstructionEnumerable GetInstructions()
        {
            var instructions = new List<KeyValuePair<string, IPlayInstruction>>();
            var tokens = GetTokens();

            // Words are split on single spaces, so a word matching none of the three parsers,
            // including empty words from double spaces, adds nothing. Each word is tried by all
            // three parsers, so a word matching more than one adds one entry per match.
            foreach (var part in Message.Split(' '))
            {
                ParsePlainWavPart(part, instructions);
                ParsePausePart(part, instructions);
                ParseChildPart(part, instructions, tokens);
            }
            
            // Example: the template "[Hours] [HoursDescription] [Minutes] [MinutesDescription]"
            // with no [Hours] token keeps only the minutes number and Minutes.wav.
            RemoveEmptyDescriptions(instructions);
            
            return new PlayInstructionEnumerable
            {
                PlayInstructions = instructions.Select(x=>x.Value).ToArray(), 
                Valid = tokens.Valid
            };
        }

        private void RemoveEmptyDescriptions(List<KeyValuePair<string, IPlayInstruction>> instructions)
        {
            // Captures the name before "Description", so "[HoursDescription]" pairs with
            // "[Hours]".
            var regex = new Regex(@"^\[(.*)Description\]$");
            var descriptions = instructions.Where(x=>regex.Match(x.Key).Success)
                .Select(x => new {
                                     Description = string.Format("[{0}]", regex.Match(x.Key).Result("$1")), 
                                     Key = x.Key
                })
                .ToArray();

            foreach (var o in descriptions)
            {
                // Checked against the entries actually placed in the list, not against the token
                // dictionary.
                if(!instructions.Any(x=>x.Key == o.Description))
                    instructions.RemoveAll(x=>x.Key == o.Key);
            }
        }

        private void ParseChildPart(string part, ICollection<KeyValuePair<string, IPlayInstruction>> instructions, IDictionary<string, IPlayInstruction> childTokens)
        {
            if (childTokens.ContainsKey(part))
            {
                instructions.Add(new KeyValuePair<string, IPlayInstruction>(part, childTokens[part]));
            }
        }

        private void ParsePausePart(string part, ICollection<KeyValuePair<string, IPlayInstruction>> instructions)
        {
            // Accepts "[Pause500]" or "[Pause:500]" with 1 to 6 digits of milliseconds, so at most
            // 999999.
            var pauseRegex = new Regex(@"^\[Pause:?(\d{1,6})\]$");
            var pauseMatch = pauseRegex.Match(part);
            if (pauseMatch.Success)
            {
                var milliSeconds = Convert.ToInt32(pauseMatch.Result("$1"));
                instructions.Add(new KeyValuePair<string, IPlayInstruction>(part, new PauseInstruction(milliSeconds)));
            }
        }

        private void ParsePlainWavPart(string part, ICollection<KeyValuePair<string, IPlayInstruction>> instructions)
        {
            // The test is case-sensitive, and the whole word is used as the file name.
            if(part.EndsWith(".wav"))
                instructions.Add(new KeyValuePair<string, IPlayInstruction>(part, new PlayFileInstruction(part)));
        }

        protected void AddDistanceUnit(IDictionary<string, IPlayInstruction> tokens, double distance)
        {
            var format = new FormatService(Global.Settings);
            // The text that the distance provider produces for the S format is compared with unit
            // abbreviations; any other text adds no [DistanceUnit] token.
            var unit = string.Format(format.DistanceFormatProvider, "{0:S}", distance);

            if(unit == "km")
                tokens.Add("[DistanceUnit]", new PlayFileInstruction("Kilometers.wav"));
            else if (unit == "m")
                tokens.Add("[DistanceUnit]", new PlayFileInstruction("Meters.wav"));
            else if (unit == "mi")
                tokens.Add("[DistanceUnit]", new PlayFileInstruction("Miles.wav"));
            else if (unit == "ft")
                tokens.Add("[DistanceUnit]", new PlayFileInstruction("Feet.wav"));
        }

        protected void AddSpeedUnit(IDictionary<string, IPlayInstruction> tokens, double speed)
        {
            var format = new FormatService(Global.Settings);
            // Same lookup for speed; each unit is spoken as three files, for example min/km as
            // Minutes, Per, Kilometers.
            var unit = string.Format(format.SpeedFormatProvider, "{0:S}", speed);

            if(unit == "km/h")
                tokens.Add("[SpeedUnit]", new SequenceFileInstruction("Kilometers.wav", "Per.wav", "Hours.wav"));
            else if (unit == "m/s")
                tokens.Add("[SpeedUnit]", new SequenceFileInstruction("Meters.wav", "Per.wav", "Secounds.wav"));
            else if (unit == "min/km")
                tokens.Add("[SpeedUnit]", new SequenceFileInstruction("Minutes.wav", "Per.wav", "Kilometers.wav"));
            else if (unit == "mi/h")
                tokens.Add("[SpeedUnit]", new SequenceFileInstruction("Miles.wav", "Per.wav", "Hours.wav"));
            else if (unit == "min/mi")
                tokens.Add("[SpeedUnit]", new SequenceFileInstruction("Minutes.wav", "Per.wav", "Miles.wav"));
        }

        protected int AnnouncementInterval { get; private set; }
        protected AnnouncementMode Mode { get; private set; }

        private void InitializeAnnouncements()
        {
            // With a zero interval the count stays 0.
            if (AnnouncementInterval == 0)
                return;

            if (Mode == AnnouncementMode.Time)
            {
                // Example: interval 5 and 17 whole minutes elapsed give 3, so the first
                // announcement from this instance comes at 20 minutes rather than replaying 5, 10
                // and 15.
                var time = (int)_sprint.TimeElapsed.TotalMinutes;
                _numberOfAnnouncements = time / AnnouncementInterval;
            }
            else
            {
                // Distance mode divides the sprint distance by the interval and truncates.
                _numberOfAnnouncements = (int)(_sprint.Distance / AnnouncementInterval);
            }
        }

        /// <summary>
        /// Determine if an announcement can be forsed.
        /// E.g. Dont comparate if no previous run is existing.
        /// </summary>
        public virtual bool CanBeForced { get { return true;} }

        /// <summary>
        /// Reading this property changes state: each true result advances the count by one, so it
        /// must be read once per check. If several intervals passed, successive reads each return
        /// true until the count catches up.
        /// </summary>
        public virtual bool AnnouncementReady
        {
            get 
            {
                if(Mode == AnnouncementMode.Custom)
                    throw new ApplicationException("When Announcement mode is set to custom the AnnouncementReady property must be overriden.");

                // Example: interval 1000 and count 2 put the next announcement at 3000; time mode
                // fires at or after it, but distance mode waits until the distance exceeds 3000.
                var nextAnnouncement = (_numberOfAnnouncements + 1) * AnnouncementInterval;

                if (Mode == AnnouncementMode.Time)
                {
                    var time = (int)_sprint.TimeElapsed.TotalMinutes;

                    if (time >= nextAnnouncement)
                    {
                        _numberOfAnnouncements++;
                        return true;    
                    }
                }
                else
                {
                    if (_sprint.Distance > nextAnnouncement)
                    {
                        _numberOfAnnouncements++;
                        return true;   
                    }
                }

                return false;
            }
        }
    }
}
