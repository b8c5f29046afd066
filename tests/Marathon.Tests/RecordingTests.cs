/*
 * Records sprints from a simulated GPS and checks the program's start-up and recovery paths. Fixes
 * writes a file of fixes heading north. OpenMainForm points the MARATHON_GPS environment variable
 * at that file and clears the shared SprintPersistanceService before building a MainForm. Restart
 * closes that service's stream and drops its singleton through reflection, so the next MainForm
 * builds a fresh service and reads State.tmp as on a real new start. Tests drive the form through
 * Start, Stop, Resume and ExitApp, pumping messages until the expected state arrives.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.PersistanceServices;
using Marathon.Shared.Model;
using Xunit;

namespace Marathon.Tests
{
    /// <summary>
    /// Its helpers are public static, so MenuTests and SettingsMenuTests open their forms the same
    /// way.
    /// </summary>
    public class RecordingTests
    {
        /// <summary>
        /// Fixes 50 m apart going north, DOP 0.5, so that each fix makes a node.
        /// </summary>
        public static string Fixes(int count)
        {
            // Each line's latitude rises by 50 m, turned into degrees through
            // SprintData.MetersPerDegree; every other field is the same on each line. The
            // invariant culture keeps '.' as the decimal mark whatever the machine's culture.
            return Ui.TempFile(string.Join("\n", Enumerable.Range(0, count).Select(i =>
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} 18 10 0.5 7 40 30",
                    59 + i * 50 / SprintData.MetersPerDegree))));
        }

        public static MainForm OpenMainForm(string fixes)
        {
            // Set before the form is created, so the form built next is the one that sees it.
            Environment.SetEnvironmentVariable("MARATHON_GPS", fixes);
            // The persistence service is one shared instance. Clearing it first keeps a sprint
            // recorded by an earlier test from reaching this form.
            SprintPersistanceService.Get().Clear();
            var form = new MainForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// A new start of the program after the last one ended without saving: State.tmp is read
        /// anew, and every question is answered Yes.
        /// </summary>
        private static MainForm Restart(out string[] asked)
        {
            MainForm form = null;
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
            // The same flags reach both the private instance method CloseStream and the private
            // static field _instance. The stream is closed before the instance is dropped, so the
            // old service does not keep it open. Setting _instance to null makes Get build a new
            // service.
            typeof(SprintPersistanceService).GetMethod("CloseStream", flags).Invoke(SprintPersistanceService.Get(), null);
            typeof(SprintPersistanceService).GetField("_instance", flags).SetValue(null, null);
            // The form is built inside WithDialogs because the restore question is asked while it
            // is being constructed. Each box is answered Yes, and their texts come back through
            // asked; form is set inside the lambda, so it is non-null here.
            asked = Ui.WithDialogs(() => form = new MainForm(), Ui.AnswerBoxes(DialogResult.Yes));
            form.Show();
            return form;
        }

        [Fact]
        public void TheFirstStartStoresTheTrialsInstallDateAndLaterStartsKeepIt()
        {
            // Reads the trial's install date straight from the registry value under the current
            // user's key.
            Func<object> installDate = () => Microsoft.Win32.Registry.CurrentUser
                .OpenSubKey(@"Software\ZALDANO Software Marathon").GetValue("FD3732CD-0B10-46e8-8FBA-AA1E69144DB6");
            for (int start = 0; start < 2; start++)
            {
                // On the first pass nothing is taken as stored. On the second, the value left by
                // the first start is kept to compare with what the next start leaves.
                var stored = start == 0 ? null : installDate();
                using (var form = OpenMainForm(string.Empty))
                {
                    Ui.Pump(200);
                    Assert.True(form.Visible);
                    form.ExitApp();
                }
                // The value holds ticks; turned back into a DateTime, it must fall within the last
                // hour.
                var date = new DateTime(Convert.ToInt64(installDate()));
                Assert.InRange(date, DateTime.Now.AddHours(-1), DateTime.Now);
                if (stored != null)
                    Assert.Equal(stored, installDate());
            }
        }

        [Fact]
        public void StartRecordsTheFixesUntilStopAndTheScreenShowsThem()
        {
            using (var form = OpenMainForm(Fixes(8)))
            {
                // Before any fix arrives the first menu item reads no signal; once the sprint is
                // stopped it reads Start again.
                Assert.Equal(MenuResources.NoSignal, form.Menu.MenuItems[0].Text);
                Ui.PumpUntil(() => form.GpsService.GetPosition(true) != null);
                form.Start();
                Assert.Equal(SprintState.Started, form.Sprint.State);
                // Four nodes at 50 m steps span 150 m. More nodes may arrive before Stop, hence
                // the range of 100 to 400 m below.
                Ui.PumpUntil(() => form.Sprint.NumberOfNodes >= 4);
                form.Stop();

                var sprint = form.Sprint;
                Assert.Equal(SprintState.Stopped, sprint.State);
                Assert.InRange(sprint.Distance, 100, 400);
                // The fixes run due north, so the distance is the latitude span in metres times
                // the calibration modifier.
                Assert.Equal((sprint.Last.Coordinates.Latitude - sprint.First.Coordinates.Latitude) * SprintData.MetersPerDegree * sprint.CalibrationModifier, sprint.Distance, 0.5);
                // Elapsed time counts at least one second for each of the NumberOfNodes − 1 steps.
                Assert.True(sprint.TimeElapsed.TotalSeconds >= sprint.NumberOfNodes - 1);
                Assert.Equal("Start", form.Menu.MenuItems[0].Text);

                // Something other than the black background is drawn where the distance stands.
                var item = form.RenderService.Skin.Items[Marathon.Shared.Model.Enums.ItemType.Distance];
                Assert.Contains(Enumerable.Range(item.X, item.Width), x => form.Screen.GetPixel(x, item.Y + item.Height / 2).R > 128);
                Ui.Click(form, MenuResources.Exit);
            }

            // A sprint stopped before Exit is not offered back.
            string[] asked;
            // With no question asked, the restarted form holds an empty sprint of 0 nodes.
            using (var restarted = Restart(out asked))
            {
                Assert.Empty(asked);
                Assert.Equal(0, restarted.Sprint.NumberOfNodes);
                restarted.ExitApp();
            }
        }
    
        [Fact]
        public void AShakeDuringASprintPlaysTheAnnouncement()
        {
            // A write to this file later than the time taken here counts as the announcement being
            // heard.
            var sound = "/tmp/marathon-sound.raw";
            var before = File.Exists(sound) ? File.GetLastWriteTimeUtc(sound) : DateTime.MinValue;
            var settings = Marathon.Mobile.Global.Settings;
            settings.Announcements.TimeAndDistanceEnabled = true;
            // A goal sprint that was deleted since it was chosen leaves the other announcements on.
            settings.Announcements.GoalEnabled = true;
            // The goal points at a reference with a new random Id, so no stored sprint matches it.
            settings.GoalComparation = new Marathon.Mobile.Model.GoalComparationSettings
                {
                    Mode = Marathon.Mobile.Model.Enums.GoalComparationMode.PreviousResult,
                    SprintReference = new Marathon.Mobile.Model.SprintReference { Id = Guid.NewGuid() }
                };
            // The current fix sound is kept so that the finally block can put it back.
            var fixSound = settings.Announcements.GpsFixSound;
            settings.Announcements.GpsFixSound = null; // Only the announcement is heard.
            // Three shakes on the X axis with force 10 trigger the announcement; the ±15 readings
            // below go past that force.
            settings.Sensors = new Marathon.Mobile.Model.SensorsSettings { AnnounceOnShake = true, Axis = Marathon.Mobile.Services.SensorServices.Axis.X, Force = 10, NrOfShakes = 3 };
            // A shake before Start, which is not announced, and one 2.5 s later, during the sprint.
            var shake = "15 0 0\n-15 0 0\n15 0 0\n";
            // The sensor file holds the three-line shake, 22 still lines, then the same shake
            // again.
            Environment.SetEnvironmentVariable("MARATHON_GSENSOR", Ui.TempFile(shake + string.Concat(Enumerable.Repeat("0 0 0\n", 22)) + shake));
            try
            {
                using (var form = OpenMainForm(Fixes(10)))
                {
                    // Pumping 1 s before Start and 1 s after lets the first shake pass with no
                    // sound. Only then does the test wait for the sound the second shake brings.
                    Ui.Pump(1000);
                    form.Start();
                    Ui.Pump(1000);
                    Assert.False(File.Exists(sound) && File.GetLastWriteTimeUtc(sound) > before);
                    Ui.PumpUntil(() => File.Exists(sound) && File.GetLastWriteTimeUtc(sound) > before);
                    form.ExitApp();
                }
            }
            finally
            {
                // Global.Settings is static and shared across tests, so each setting changed above
                // is put back even when an assertion fails.
                settings.Sensors = Marathon.Mobile.Model.SensorsSettings.Default;
                settings.Announcements.TimeAndDistanceEnabled = false;
                settings.Announcements.GoalEnabled = false;
                settings.GoalComparation = new Marathon.Mobile.Model.GoalComparationSettings();
                settings.Announcements.GpsFixSound = fixSound;
                // Clearing the variable keeps later forms from reading the shake file.
                Environment.SetEnvironmentVariable("MARATHON_GSENSOR", null);
            }
        }
    
        [Fact]
        public void AnUnfinishedSprintIsOfferedBackAtTheNextStart()
        {
            using (var form = OpenMainForm(Fixes(8)))
            {
                Ui.PumpUntil(() => form.GpsService.GetPosition(true) != null);
                form.Start();
                // Exiting while still Started, with at least three nodes, leaves the sprint
                // unfinished for the restart to find.
                Ui.PumpUntil(() => form.Sprint.NumberOfNodes >= 3);
                var recorded = form.Sprint;
                form.ExitApp();

                string[] asked;
                var restarted = Restart(out asked);
                // The restart asks whether to bring the sprint back. Answered Yes, it restores the
                // sprint Paused, with the same Id, node count and distance.
                Assert.Contains(asked, m => m.Contains(MainResources.ApplicationForgotRunning));
                Assert.Equal(SprintState.Paused, restarted.Sprint.State);
                Assert.Equal(recorded.Id, restarted.Sprint.Id);
                Assert.Equal(recorded.NumberOfNodes, restarted.Sprint.NumberOfNodes);
                Assert.Equal(recorded.Distance, restarted.Sprint.Distance, 0.5);
                // The first node's time is kept to show that the second restore still begins where
                // the first recording did.
                var first = restarted.Sprint.First.Time;
                // The map shows the restored track (a line north, in the middle row) at once.
                var map = restarted.RenderService.Skin.Items[Marathon.Shared.Model.Enums.ItemType.Diagram];
                Ui.PumpUntil(() => Enumerable.Range(map.X, map.Width).Any(x => restarted.Screen.GetPixel(x, map.Y + map.Height / 2).R > 128), 5);

                // A second crash after Resume keeps what came before the first.
                restarted.Resume();
                // Resume adds at least two nodes to the restored sprint before the second ExitApp.
                Ui.PumpUntil(() => restarted.Sprint.NumberOfNodes >= recorded.NumberOfNodes + 2);
                restarted.ExitApp();
                // The count is read after ExitApp, so it covers every node the sprint got before
                // exit.
                var count = restarted.Sprint.NumberOfNodes;
                using (var again = Restart(out asked))
                {
                    Assert.Equal(recorded.Id, again.Sprint.Id);
                    Assert.Equal(count, again.Sprint.NumberOfNodes);
                    // Same Id, same count and the same first node time: the second restore holds
                    // both the first recording and what was added after Resume.
                    Assert.Equal(first, again.Sprint.First.Time);
                    again.ExitApp();
                }
            }
        }

        [Fact]
        public void DelayedStartCountsDownBeforeRecording()
        {
            using (var form = OpenMainForm(Fixes(12)))
            {
                var clicked = DateTime.Now;
                Ui.Click(form, MenuResources.DelayedStart);
                // Right after the click the sprint is still Stopped; it turns Started only after
                // the countdown, more than 4 s later.
                Assert.Equal(SprintState.Stopped, form.Sprint.State);
                Ui.PumpUntil(() => form.Sprint.State == SprintState.Started);
                Assert.True(DateTime.Now - clicked > TimeSpan.FromSeconds(4));
                form.ExitApp();
            }
        }
    }
}
