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
    public class RecordingTests
    {
        /// <summary>
        /// Fixes 50 m apart going north, DOP 0.5, so that each fix makes a node.
        /// </summary>
        public static string Fixes(int count)
        {
            return Ui.TempFile(string.Join("\n", Enumerable.Range(0, count).Select(i =>
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} 18 10 0.5 7 40 30",
                    59 + i * 50 / SprintData.MetersPerDegree))));
        }

        public static MainForm OpenMainForm(string fixes)
        {
            Environment.SetEnvironmentVariable("MARATHON_GPS", fixes);
            SprintPersistanceService.Get().Clear();
            var form = new MainForm();
            form.Show();
            return form;
        }

        [Fact]
        public void StartRecordsTheFixesUntilStopAndTheScreenShowsThem()
        {
            using (var form = OpenMainForm(Fixes(8)))
            {
                Assert.Equal(MenuResources.NoSignal, form.Menu.MenuItems[0].Text);
                Ui.PumpUntil(() => form.GpsService.GetPosition(true) != null);
                form.Start();
                Assert.Equal(SprintState.Started, form.Sprint.State);
                Ui.PumpUntil(() => form.Sprint.NumberOfNodes >= 4);
                form.Stop();

                var sprint = form.Sprint;
                Assert.Equal(SprintState.Stopped, sprint.State);
                Assert.InRange(sprint.Distance, 100, 400);
                Assert.Equal((sprint.Last.Coordinates.Latitude - sprint.First.Coordinates.Latitude) * SprintData.MetersPerDegree, sprint.Distance, 0.5);
                Assert.True(sprint.TimeElapsed.TotalSeconds >= sprint.NumberOfNodes - 1);
                Assert.Equal("Start", form.Menu.MenuItems[0].Text);

                // Something other than the black background is drawn where the distance stands.
                var item = form.RenderService.Skin.Items[Marathon.Shared.Model.Enums.ItemType.Distance];
                Assert.Contains(Enumerable.Range(item.X, item.Width), x => form.Screen.GetPixel(x, item.Y + item.Height / 2).R > 128);
                form.ExitApp();
            }
        }
    
        [Fact]
        public void AShakeDuringASprintPlaysTheAnnouncement()
        {
            var sound = "/tmp/marathon-sound.raw";
            var before = File.Exists(sound) ? File.GetLastWriteTimeUtc(sound) : DateTime.MinValue;
            var settings = Marathon.Mobile.Global.Settings;
            settings.Announcements.TimeAndDistanceEnabled = true;
            settings.Sensors = new Marathon.Mobile.Model.SensorsSettings { AnnounceOnShake = true, Axis = Marathon.Mobile.Services.SensorServices.Axis.X, Force = 10, NrOfShakes = 3 };
            Environment.SetEnvironmentVariable("MARATHON_GSENSOR", Ui.TempFile("0 0 0\n15 0 0\n-15 0 0\n15 0 0\n"));
            try
            {
                using (var form = OpenMainForm(Fixes(10)))
                {
                    form.Start();
                    Ui.PumpUntil(() => File.Exists(sound) && File.GetLastWriteTimeUtc(sound) > before);
                    form.ExitApp();
                }
            }
            finally
            {
                settings.Sensors = Marathon.Mobile.Model.SensorsSettings.Default;
                settings.Announcements.TimeAndDistanceEnabled = false;
                Environment.SetEnvironmentVariable("MARATHON_GSENSOR", null);
            }
        }
    
        [Fact]
        public void AnUnfinishedSprintIsOfferedBackAtTheNextStart()
        {
            MainForm restarted = null;
            using (var form = OpenMainForm(Fixes(8)))
            {
                Ui.PumpUntil(() => form.GpsService.GetPosition(true) != null);
                form.Start();
                Ui.PumpUntil(() => form.Sprint.NumberOfNodes >= 3);
                var recorded = form.Sprint;
                form.ExitApp();

                // A new start of the program, after the first ended without saving.
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
                typeof(SprintPersistanceService).GetMethod("CloseStream", flags).Invoke(SprintPersistanceService.Get(), null);
                typeof(SprintPersistanceService).GetField("_instance", flags).SetValue(null, null);
                var asked = Ui.WithDialogs(() => restarted = new MainForm(), Ui.AnswerBoxes(DialogResult.Yes));
                restarted.Show();

                Assert.Contains(asked, m => m.Contains(MainResources.ApplicationForgotRunning));
                Assert.Equal(SprintState.Paused, restarted.Sprint.State);
                Assert.Equal(recorded.Id, restarted.Sprint.Id);
                Assert.Equal(recorded.NumberOfNodes, restarted.Sprint.NumberOfNodes);
                Assert.Equal(recorded.Distance, restarted.Sprint.Distance, 0.5);
                restarted.ExitApp();
            }
        }

        [Fact]
        public void DelayedStartCountsDownBeforeRecording()
        {
            using (var form = OpenMainForm(Fixes(12)))
            {
                var clicked = DateTime.Now;
                Ui.Click(form, MenuResources.DelayedStart);
                Assert.Equal(SprintState.Stopped, form.Sprint.State);
                Ui.PumpUntil(() => form.Sprint.State == SprintState.Started);
                Assert.True(DateTime.Now - clicked > TimeSpan.FromSeconds(4));
                form.ExitApp();
            }
        }
    }
}
