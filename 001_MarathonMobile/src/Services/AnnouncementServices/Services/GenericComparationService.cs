/*
 * Checks a running sprint against a target pace, a set distance covered in a set time, and reports
 * the gain or loss as whole seconds. A positive TimeDifference means the runner is ahead of that
 * pace.
 */
using System;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    public class GenericComparationService : AbstractComparationService
    {
        private readonly Sprint _sprint;
        private readonly double _distance;
        private readonly TimeSpan _time;

        public GenericComparationService(Sprint currentSprint, int announcementInterval, double distance, TimeSpan time, AnnouncementMode mode, InstructionSettings settings)
            : base(currentSprint, announcementInterval, mode, settings
            )
        {
            _sprint = currentSprint;
            _distance = distance;
            _time = time;
        }

        public override TimeSpan TimeDifference
        {
            get
            {
                // The target pace comes from the constructor arguments. For example, 10000 over
                // 3600 s gives about 2.78 m/s, and after 1800 s elapsed the runner should have
                // covered 5000.
                double averageSpeed = _distance / _time.TotalSeconds;
                double supposedDistanceCovered = averageSpeed * _sprint.TimeElapsed.TotalSeconds;
                double currentDistanceCovered = _sprint.Distance;

                // The cast truncates toward zero. A sprint at 5100.9 therefore gives 100, which
                // then becomes Floor(100 / 2.78 + 0.5) = 36 seconds ahead.
                int diffFrom = (int)(currentDistanceCovered - supposedDistanceCovered);

                // the rounded time gained/lost
                int seconds = (int)Math.Floor(diffFrom / averageSpeed + 0.5);
                return new TimeSpan(0, 0, seconds);
            }
        }

    }
}
