/*
 * Compares the current sprint with a previous one: it finds when the previous sprint first reached
 * the current distance, scales that time by a multiplier and subtracts the current elapsed time,
 * so a positive result means the current run is ahead.
 */
using System;
using Marathon.Mobile.Model;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public class PreviousResultComparationService : AbstractComparationService
    {
        /// <summary>
        /// Kept here because the base class holds its copy of the sprint privately.
        /// </summary>
        private readonly Sprint _sprint;
        private readonly Sprint _previousSprint;
        private readonly double _multiplier;

        public PreviousResultComparationService(Sprint currentSprint, int announcementInterval, Sprint previousSprint, double multiplier, AnnouncementMode mode, Instructions.InstructionSettings settings)
            : base(currentSprint, announcementInterval, mode, settings)
        {
            _sprint = currentSprint;
            _previousSprint = previousSprint;
            _multiplier = multiplier;
        }

        public override TimeSpan TimeDifference
        {
            get
            {
                var currentDistance = _sprint.Distance;
                var currentTimeElapsed = _sprint.TimeElapsed;

                double previousDistance = 0;
                long previousTimeElapsed = 0;

                // Node distances and times are summed cumulatively, and the total at the first
                // node reaching the current distance is used without interpolation.
                foreach (var previousNode in _previousSprint)
                {
                    previousDistance += previousNode.Distance;
                    previousTimeElapsed += previousNode.Timespan.Ticks;

                    if (previousDistance >= currentDistance)
                        break;
                }

                // MaxValue marks the comparison invalid, for example when the previous sprint is
                // shorter than the current distance.
                if (previousDistance == 0 || previousDistance < currentDistance)
                    return TimeSpan.MaxValue;

                // Adding 0.5 before the cast rounds a positive scaled tick count to the nearest
                // tick.
                var estimatedPreviousTime = (long)((previousTimeElapsed * _multiplier) + 0.5);

                // Example: previous reaches 1010 at 4:50, current is at 1000 after 5:00,
                // multiplier 1, giving -10 seconds, which is spoken as Behind.
                return new TimeSpan(estimatedPreviousTime) - currentTimeElapsed;
            }
        }
    }
}
