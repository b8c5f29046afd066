/*
 * Runs the main form on fixes from a file or from a saved sprint and checks which fixes the GPS
 * service accepts, reports and averages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.GpsServices;
using Xunit;

namespace Marathon.Tests
{
    public class GpsTests
    {
        [Fact]
        public void TheReceiverGivesValidAveragedFixesAndRefusesBadOnes()
        {
            // The first fix only sets the time, so it is refused; DOP 9 and an 11 km jump are refused.
            var fixes = Ui.TempFile("59.0000 18 10 0.5\n59.0001 18 10 0.5\n59.0002 18 10 9\n59.0003 18 10 0.5\n59.1000 18 10 0.5\n59.0004 18 10 0.5\n");
            using (var form = RecordingTests.OpenMainForm(fixes))
            {
                var gps = form.GpsService;
                var changes = new List<string>();
                var positions = new List<double>();
                gps.GpsValidStatusChangeEvent += (s, e) => changes.Add(e.Valid + "/" + e.FirstFix);
                gps.GpsLocationEvent += (s, e) => positions.Add(e.Position.Latitude);
                gps.RecordData = true;

                Ui.PumpUntil(() => changes.Count == 6);
                Ui.Pump(300);

                // Each entry is "valid/first fix". Only the first accepted fix is marked as first,
                // and each refused fix turns the status back to invalid.
                Assert.Equal(new[] { "False/False", "True/True", "False/False", "True/False", "False/False", "True/False" }, changes);
                // The refused fixes at 59.0000, 59.0002 and 59.1000 never give a position.
                Assert.Equal(new[] { 59.0001, 59.0003, 59.0004 }, positions.Select(p => Math.Round(p, 4)));
                Assert.Equal(0.5f, GpsService.GetDop(gps.GetPosition(true)));
                form.ExitApp();
            }
        }

        [Fact]
        public void TheMockedDeviceReplaysASavedSprint()
        {
            // Each node gets DOP 0.5 so that no replayed fix is refused for its DOP, as the DOP 9
            // fix is in the test above.
            var sprint = SprintData.Straight(5, 30, 1);
            foreach (var node in sprint)
                node.DOP = 0.5f;
            var repository = new XmlRepository();
            repository.SaveSprint(sprint);
            using (var form = RecordingTests.OpenMainForm(string.Empty))
            {
                var positions = new List<double>();
                form.GpsService.GpsLocationEvent += (s, e) => positions.Add(e.Position.Latitude);
                form.GpsService.RecordData = true;
                form.GpsService.UseMockDevice(repository.MapSettingsPath("Sprint_" + sprint.Id + ".xml.gz"));

                Ui.PumpUntil(() => positions.Count == 4);

                // Four of the five nodes come out, starting with the second.
                Assert.Equal(sprint.Skip(1).Select(n => n.Coordinates.Latitude), positions);
                form.ExitApp();
            }
        }
    }
}
