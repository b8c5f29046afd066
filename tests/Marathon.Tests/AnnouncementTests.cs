/*
 * Checks the announcement services against the shipped voice's templates, how often an
 * announcement becomes ready, how numbers are spoken and when a shake is detected. Each service's
 * instructions are flattened to file names, and the names are joined with the ".wav" endings
 * removed, so expected announcements read as plain words. One test changes the shared
 * Global.Settings and resets it before going on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Marathon.Mobile;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Mobile.Services.AnnouncementServices.Services;
using Marathon.Mobile.Services.SensorServices;
using Marathon.Shared.Model;
using Sensors;
using Xunit;

namespace Marathon.Tests
{
    public class AnnouncementTests
    {
        /// <summary>
        /// The templates of the voice that ships.
        /// </summary>
        private static InstructionSettings Voice
        {
            get { return new XmlRepository().LoadFile<InstructionSettings>(Global.ApplicationFolder + "Voices/en-US/Anna/Instructions.xml"); }
        }

        private static string Files(IEnumerable<IPlayInstruction> instructions)
        {
            return string.Join(" ", instructions.SelectMany(Flatten)).Replace(".wav", string.Empty);
        }

        /// <summary>
        /// Numeric instructions expand recursively into their parts, Windows sounds become "beep",
        /// and any other instruction type becomes "pause".
        /// </summary>
        private static IEnumerable<string> Flatten(IPlayInstruction instruction)
        {
            if (instruction is NumericInstruction) return ((NumericInstruction)instruction).Instructions.SelectMany(Flatten);
            if (instruction is SequenceFileInstruction) return ((SequenceFileInstruction)instruction).Files;
            if (instruction is PlayFileInstruction) return new[] { ((PlayFileInstruction)instruction).Filename };
            if (instruction is WindowsSoundInstruction) return new[] { "beep" };
            return new[] { "pause" };
        }

        /// <summary>
        /// An instruction set that is not valid gives the word "invalid", so refusals can be
        /// compared as strings like any announcement.
        /// </summary>
        private static string Announce(AnnouncementServiceBase service)
        {
            var instructions = service.GetInstructions();
            return instructions.Valid ? Files(instructions.PlayInstructions) : "invalid";
        }

        /// <summary>
        /// 1234 m in 325 s.
        /// </summary>
        private static Sprint Run()
        {
            return SprintData.Straight(2, 1234, 325);
        }

        [Fact]
        public void EachServiceSpeaksItsTemplateForAKnownSprint()
        {
            // 1234 m is spoken as 1.2 km, and 325 s is 5 min 25 s, spoken as "20 5".
            Assert.Equal("1 Point 2 Kilometers pause 5 Minutes 20 5 Secounds",
                Announce(new TimeElapsedService(Run(), 5, AnnouncementMode.Time, Voice)));
            // 1000 m in 300 s is 3.6 × 1000 / 300 = 12 km/h.
            Assert.Equal("12 Kilometers Per Hours pause 12 Kilometers Per Hours",
                Announce(new SpeedService(SprintData.Straight(2, 1000, 300), 5, AnnouncementMode.Time, Voice)));
            // 5000 − 1234 = 3766 m left, spoken as 3.8 km; with a 1000 m goal, which the run has
            // already passed, nothing valid is left to say.
            Assert.Equal("3 Point 8 Kilometers Left",
                Announce(new DistanceLeftService(Run(), 5, 5000, AnnouncementMode.Time, Voice)));
            Assert.Equal("invalid", Announce(new DistanceLeftService(Run(), 5, 1000, AnnouncementMode.Time, Voice)));
            // 1234 / 5000 is 24.68 %, spoken as 24.
            Assert.Equal("20 4 Percent",
                Announce(new PercentageService(Run(), 5000, Voice, PercentageAnnouncementSettings.Default)));
            // At the given 10000 m in 3000 s, 1234 m would take 370.2 s, about 45 s more than the
            // 325 s run.
            Assert.Equal("40 5 Secounds Ahead",
                Announce(new GenericComparationService(Run(), 5, 10000, TimeSpan.FromSeconds(3000), AnnouncementMode.Time, Voice)));
            Assert.Equal("4 Minutes 30 5 Secounds Ahead",
                Announce(new PreviousResultComparationService(Run(), 5, SprintData.Straight(5, 500, 200), 1, AnnouncementMode.Time, Voice)));
            // This case differs from the one above only in the first argument of the earlier
            // sprint, and it gives no valid announcement.
            Assert.Equal("invalid",
                Announce(new PreviousResultComparationService(Run(), 5, SprintData.Straight(2, 500, 200), 1, AnnouncementMode.Time, Voice)));

            // Standing still, the pace in min/km is infinite: nothing to say, and no failure.
            Global.Settings.InvertTimeAndDistanceUnits = true;
            try
            {
                Assert.Equal("invalid", Announce(new SpeedService(SprintData.Straight(2, 0, 300), 5, AnnouncementMode.Time, Voice)));
            }
            finally
            {
                // Global.Settings is shared, so the units are reset even when the assertion fails.
                Global.Settings.InvertTimeAndDistanceUnits = false;
            }

            var interval = new IntervalService(Run(), Voice);
            // Both calls go to one service instance, whose answer changes from the first call to
            // the second, so their order matters.
            Assert.Equal("beep Go", Announce(interval));
            Assert.Equal("beep Stop 1", Announce(interval));
        }

        [Fact]
        public void AnnouncementsAreReadyOnceAtEachIntervalBoundary()
        {
            var sprint = SprintData.Straight(2, 100, 59);
            var byTime = new TimeElapsedService(sprint, 1, AnnouncementMode.Time, Voice);
            Assert.False(byTime.AnnouncementReady);
            sprint.AddPoint(SprintData.Node(200, 60));
            // Adding the 60 s point makes one announcement ready, and reading it uses it up, so
            // the next read is false.
            Assert.True(byTime.AnnouncementReady);
            Assert.False(byTime.AnnouncementReady);

            var walk = SprintData.Straight(2, 1000, 600);
            var byDistance = new TimeElapsedService(walk, 1000, AnnouncementMode.Distance, Voice);
            // At exactly 1000 m with a 1000 m interval nothing is ready yet; 1001 m is past the
            // boundary.
            Assert.False(byDistance.AnnouncementReady);
            walk.AddPoint(SprintData.Node(1001, 601));
            Assert.True(byDistance.AnnouncementReady);
        }

        [Fact]
        public void NumbersAreSpokenFromTheirDigitFiles()
        {
            Assert.Equal("0", Files(new[] { new NumericInstruction(0) }));
            Assert.Equal("14", Files(new[] { new NumericInstruction(14) }));
            // 1234 is spoken in parts: thousands, hundreds, tens, then ones.
            Assert.Equal("1 Thousand 2 Hundred 30 4", Files(new[] { new NumericInstruction(1234) }));
            Assert.Equal("5 Point 2 5", Files(new[] { new NumericInstruction(5.25, "{0:###}") }));
        }

        [Fact]
        public void ShakeNeedsTheSignChangesWithinItsTime()
        {
            var shake = new Shake(3, Axis.X, 10, TimeSpan.FromMilliseconds(300));
            // The −5 reading is below the bound of 10 and does not count. Only 15, −15, 15
            // complete the shake.
            Assert.False(shake.AddCoordinate(new GVector(15, 0, 0)));
            Assert.False(shake.AddCoordinate(new GVector(-5, 0, 0)));
            Assert.False(shake.AddCoordinate(new GVector(-15, 0, 0)));
            Assert.True(shake.AddCoordinate(new GVector(15, 0, 0)));

            Assert.False(shake.AddCoordinate(new GVector(15, 0, 0)));
            Assert.False(shake.AddCoordinate(new GVector(-15, 0, 0)));
            // The 400 ms wait is longer than the 300 ms window, so the readings begun before it do
            // not combine with the one after it.
            Thread.Sleep(400);
            Assert.False(shake.AddCoordinate(new GVector(15, 0, 0)));
        }
    }
}
