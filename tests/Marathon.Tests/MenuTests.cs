/*
 * Drives the main form's sprint menu items end to end: each test clicks an item on a live
 * MainForm, fills in the dialog it opens, then checks the form's current Sprint and Track and what
 * XmlRepository stored. Use hands each window the click opens either to the test's action or, for
 * message boxes, to a fixed answer, and returns the boxes' texts so that refusals can be asserted.
 * Seed puts a sprint and track in place through reflection. SaveToTrack writes a sprint to disk
 * and files a reference to it under a named track, so Open, Delete, Trim and Sprint info have
 * something to find.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Repository;
using Marathon.Shared.Model;
using Xunit;

namespace Marathon.Tests
{
    /// <summary>
    /// The main menu's sprint actions, each through the form it opens.
    /// </summary>
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// Used to store the calibrated track in the Save test and to read back what the menu
        /// actions wrote.
        /// </summary>
        private readonly XmlRepository _repository = new XmlRepository();
        /// <summary>
        /// xUnit builds a new MenuTests for each test, so each test gets its own MainForm, and
        /// Dispose closes it afterwards.
        /// </summary>
        private readonly MainForm _main = RecordingTests.OpenMainForm(string.Empty);

        public void Dispose()
        {
            // The form is exited through its own ExitApp before it is disposed, the same order the
            // tests use when they end a form themselves.
            _main.ExitApp();
            _main.Dispose();
        }

        public static void Seed(MainForm main, Sprint sprint, Track track = null)
        {
            // The properties are set through reflection, which reaches them even where no public
            // setter exists. With no track given, the form's current track is left alone, so a
            // test can seed a sprint and keep that track.
            typeof(MainForm).GetProperty("Sprint").SetValue(main, sprint);
            if (track != null)
                typeof(MainForm).GetProperty("Track").SetValue(main, track);
        }

        /// <summary>
        /// Clicks the main menu item, answers the dialog it opens with act, and every message box
        /// with answer; returns the message boxes' texts.
        /// </summary>
        public static string[] Use(MainForm main, string item, Action<Form> act, DialogResult answer = DialogResult.OK)
        {
            // Ui.Click runs inside Ui.WithDialogs, so the modal form the item opens, and any box
            // that form shows in turn, reaches the callback instead of blocking the test.
            return Ui.WithDialogs(() => Ui.Click(main, item), form =>
                {
                    // Message boxes are told apart from the item's own form. A test's action can
                    // therefore click a button that raises a box and then close its form, as the
                    // refused cases do.
                    if (Ui.IsMessageBox(form))
                        Ui.Answer(form, answer);
                    else
                        act(form);
                });
        }

        public static Track SaveToTrack(Sprint sprint, string trackName, int method, string note = "")
        {
            var repository = new XmlRepository();
            // Reusing a track found by name lets two calls put two sprints on one track, which the
            // Open test needs; otherwise a new track with a fresh Id is made.
            var track = repository.GetTracks().FirstOrDefault(t => t.Name == trackName) ?? new Track { Id = Guid.NewGuid(), Name = trackName };
            sprint.Saved = true;
            repository.SaveSprint(sprint);
            // Start, Finnish and RawDistance are taken from the sprint as it stands now.
            // TravelMethod is the number that Open's method filter matches: 1 and 2 in these
            // tests.
            track.Sprints.Add(new SprintReference
                {
                    Id = sprint.Id, Note = note, Start = sprint.First.Time, Finnish = sprint.Last.Time,
                    RawDistance = sprint.RawDistance, TravelMethod = method
                });
            // UpdateTrack serves both for a newly made track and for one found by name above.
            repository.UpdateTrack(track);
            return track;
        }

        [Fact]
        public void SaveWritesTheSprintUnderANewTrack()
        {
            // Five nodes 100 m apart make 4 × 100 = 400 m, the distance expected on the new track
            // below.
            var sprint = SprintData.Straight(5, 100, 30);
            // The current track, calibrated to 120%, stays selected in the disabled track list.
            var current = SaveToTrack(SprintData.Straight(2, 10, 5), "Road " + Guid.NewGuid(), 2);
            // With 1.2 set on the current track and saved again, any carry-over would show: the
            // new track must still list 400 m, not 400 × 1.2 = 480 m.
            current.CalibrationSettings = new CalibrationSettings(1.2, CalibrationEnum.Track);
            _repository.UpdateTrack(current);
            Seed(_main, sprint, current);
            var name = "Forest " + Guid.NewGuid();

            // Ticking new track without typing a name and pressing Save raises the name-required
            // box. The action then cancels the save form itself, and nothing is written.
            var refused = Use(_main, MenuResources.Save, form =>
                {
                    Ui.Field<CheckBox>(form, "chkNewTrack").Checked = true;
                    Ui.Click(form, MenuResources.Save);
                    Ui.Answer(form, DialogResult.Cancel);
                });
            // A box's text may hold more than the resource string, so each text is checked with
            // Contains.
            Assert.Contains(refused, m => m.Contains(MiscFormResources.TrackNameRequired));
            Assert.False(sprint.Saved);

            Use(_main, MenuResources.Save, form =>
                {
                    Ui.Field<CheckBox>(form, "chkNewTrack").Checked = true;
                    Ui.Field<TextBox>(form, "txtNewTrack").Text = name;
                    Ui.Field<TextBox>(form, "txtNote").Text = "windy";
                    Ui.Click(form, MenuResources.Save);
                });

            // The second pass names the track and adds a note. The checks cover the Saved flag,
            // the compressed sprint file, the single reference with its note and distance, and the
            // form's switch to the new track.
            Assert.True(sprint.Saved);
            Assert.True(File.Exists(_repository.MapSettingsPath("Sprint_" + sprint.Id + ".xml.gz")));
            var track = _repository.GetTracks().Single(t => t.Name == name);
            Assert.Equal("windy", track.Sprints.Single().Note);
            Assert.Equal(400, track.Sprints.Single().Distance, 0.5);
            // After saving, the main form's current track is the one just created, not the 120%
            // track seeded before.
            Assert.Equal(track.Id, _main.Track.Id);
        }

        [Fact]
        public void OpenListsSortsAndFiltersTheTracksSprints()
        {
            // Two sprints of three nodes, one with nodes 300 m apart and one with 100 m, go on one
            // track under travel methods 1 and 2. Both sorting and the method filter then have
            // something to separate.
            var name = "Hills " + Guid.NewGuid();
            var walk = SprintData.Straight(3, 300, 60);
            var run = SprintData.Straight(3, 100, 60);
            SaveToTrack(walk, name, 1);
            var track = SaveToTrack(run, name, 2);
            // An empty sprint is seeded, so only the track decides what Open lists.
            Seed(_main, new Sprint(), track);

            // Pressing OK with nothing selected raises the no-selection box; the action then
            // cancels the Open form.
            var refused = Use(_main, MenuResources.Open, form =>
                {
                    Ui.Click(form, MenuResources.Ok);
                    Ui.Answer(form, DialogResult.Cancel);
                });
            Assert.Contains(refused, m => m.Contains(MiscFormResources.ErrorNoSprintSelected));

            Use(_main, MenuResources.Open, form =>
                {
                    var list = Ui.Field<ListView>(form, "lvSprint");
                    Assert.Equal(2, list.Items.Count);
                    // OnColumnClick is protected, so it is called through reflection. It raises
                    // ColumnClick for column index 2 just as a header click would.
                    var click = typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    click.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                    Assert.Equal(run.Id.ToString(), list.Items[0].Text);
                    // A second click on the same column reverses the order, bringing the walk
                    // first.
                    click.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                    Assert.Equal(walk.Id.ToString(), list.Items[0].Text);

                    // Choosing method 2 leaves only the run in the list, which is then selected
                    // and opened.
                    Ui.Field<ComboBox>(form, "cbxMethod").SelectedValue = 2;
                    Assert.Equal(run.Id.ToString(), list.Items.Cast<ListViewItem>().Single().Text);
                    list.Items[0].Selected = true;
                    Ui.Click(form, MenuResources.Ok);
                });

            // The opened sprint replaces the empty one that was seeded. It has the run's Id and
            // its 3 nodes read back, and the track stays the same.
            Assert.Equal(run.Id, _main.Sprint.Id);
            Assert.Equal(3, _main.Sprint.NumberOfNodes);
            Assert.Equal(track.Id, _main.Track.Id);
        }

        [Fact]
        public void DeleteRemovesTheFileAndTheReference()
        {
            var sprint = SprintData.Straight(3, 100, 60);
            var track = SaveToTrack(sprint, "Delete " + Guid.NewGuid(), 2);
            Seed(_main, sprint);

            // Delete is handled through its confirmation box alone, answered Yes, so the action
            // has nothing to do.
            var asked = Use(_main, MenuResources.Delete, form => { }, DialogResult.Yes);

            Assert.Contains(asked, m => m.Contains(MainResources.ConfirmDelete));
            // Confirming removes both the compressed sprint file and the track's reference, and
            // leaves the main form with an empty sprint of 0 nodes.
            Assert.False(File.Exists(_repository.MapSettingsPath("Sprint_" + sprint.Id + ".xml.gz")));
            Assert.Empty(_repository.GetTracks().Single(t => t.Id == track.Id).Sprints);
            Assert.Equal(0, _main.Sprint.NumberOfNodes);
        }

        [Fact]
        public void TrackChoosesTheCurrentTrack()
        {
            var track = SaveToTrack(SprintData.Straight(2, 100, 60), "Track " + Guid.NewGuid(), 2);

            Use(_main, MenuResources.Track, form =>
                {
                    var list = Ui.Field<ListBox>(form, "lbxTrack");
                    // The list holds Track objects, and other tests' tracks are in it too, so the
                    // saved track is picked by its Id.
                    list.SelectedItem = list.Items.Cast<object>().Single(t => ((Track)t).Id == track.Id);
                    Ui.Click(form, MenuResources.Ok);
                });

            Assert.Equal(track.Id, _main.Track.Id);
            // Choosing a track also records it in Global.Settings as the last one used.
            Assert.Equal(track.Id, Global.Settings.LastUsedTrack);
        }

        [Fact]
        public void TrimCutsTheFirstAndLastNodes()
        {
            // Six nodes 100 m apart. Moving the start in by one and the end in by one leaves 4
            // nodes and 3 × 100 = 300 m.
            var sprint = SprintData.Straight(6, 100, 60);
            var track = SaveToTrack(sprint, "Trim " + Guid.NewGuid(), 2);
            Seed(_main, sprint, track);

            Use(_main, MenuResources.Trim, form =>
                {
                    Ui.Field<Button>(form, "btnStartPlus").PerformClick();
                    Ui.Field<Button>(form, "btnEndMinus").PerformClick();
                    Ui.Click(form, MenuResources.Ok);
                });

            Assert.Equal(4, _main.Sprint.NumberOfNodes);
            Assert.Equal(300, _main.Sprint.Distance, 0.5);
            // The trimmed sprint is written back: reading it from the repository gives 4 nodes
            // too.
            Assert.Equal(4, _repository.GetSprint(sprint.Id).NumberOfNodes);
            // File > Open lists it with the trimmed distance.
            var listed = 0.0;
            Use(_main, MenuResources.Open, form =>
                {
                    // Items[0] is the only sprint on this track. Its Tag holds the
                    // SprintReference, whose distance must follow the trim.
                    listed = ((SprintReference)Ui.Field<ListView>(form, "lvSprint").Items[0].Tag).Distance;
                    Ui.Answer(form, DialogResult.Cancel);
                });
            Assert.Equal(300, listed, 0.5);
        }

        [Fact]
        public void SprintInfoShowsTheValuesTrackAndNote()
        {
            // Eight nodes 150 m apart, 30 s between them. That gives 7 × 150 = 1050 m, shown as
            // 1.05 km. 150 m per 30 s is 5 m/s, or 18 km/h, over any 60 s window.
            var sprint = SprintData.Straight(8, 150, 30);
            var track = SaveToTrack(sprint, "Info " + Guid.NewGuid(), 2, "sunny");
            // Only the sprint is seeded; the track name and note shown below are found through the
            // reference that SaveToTrack filed.
            Seed(_main, sprint);
            string text = null;

            Use(_main, MenuResources.SprintInfo, form =>
                {
                    text = Ui.Field<TextBox>(form, "txtInfo").Text;
                    Ui.Answer(form, DialogResult.OK);
                });

            // The distance label comes from the shared ItemDescriptions resources and the other
            // labels from the form's resources, so the checks match the texts the info form itself
            // uses.
            Assert.Contains(ItemDescriptions("DistanceDescription") + ": 1.05 km", text);
            Assert.Contains(string.Format(MiscFormResources.MaxSpeedOverXSec, 60) + " 18 km/h", text);
            Assert.Contains(MiscFormResources.Track + ": " + track.Name, text);
            Assert.Contains(MiscFormResources.Notes + ": sunny", text);
        }

        private static string ItemDescriptions(string name)
        {
            // Looks the string up by its resource name through the ResourceManager.
            return Marathon.Shared.Resources.ItemDescriptions.ResourceManager.GetString(name);
        }

        [Fact]
        public void ExportWritesTheFormatChosenInTheFileDialog()
        {
            Seed(_main, SprintData.Straight(3, 100, 60));
            // A fresh folder under the temp path keeps the three exports apart from those of other
            // runs.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var files = new[] { "a.kml", "a.gpx", "a.csv" };
            for (int type = 0; type < files.Length; type++)
            {
                // The loop index is copied into a local, and the lambda captures that copy.
                var index = type;
                Use(_main, MenuResources.Export, form =>
                    {
                        // The export form's controls are found by their contents, not by name. The
                        // combo with three entries is the format list, indexed in the order kml,
                        // gpx, csv. The combo with empty text takes the file name.
                        var boxes = form.Controls.OfType<ComboBox>().ToArray();
                        boxes.First(b => b.Items.Count == 3).SelectedIndex = index;
                        boxes.First(b => b.Text == string.Empty).Text = Path.Combine(folder, files[index]);
                        form.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
            }
            Assert.Contains("<coordinates>", File.ReadAllText(Path.Combine(folder, "a.kml")));
            Assert.Contains("<trkpt", File.ReadAllText(Path.Combine(folder, "a.gpx")));
            // The three nodes give four lines in the CSV file.
            Assert.Equal(4, File.ReadAllLines(Path.Combine(folder, "a.csv")).Length);
        }

        [Fact]
        public void ViewOnGoogleSaysWhenGoogleMapsIsMissing()
        {
            Seed(_main, SprintData.Straight(2, 100, 60));
            // No form but the message box is answered. The box text and the KML file written to
            // the temp folder are both checked.
            var said = Use(_main, MenuResources.ViewOnGoogle, form => { });
            Assert.Contains(said, m => m.Contains(MiscFormResources.GoogleMapsNotInstalled));
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "Marathon.kml")));
        }

        [Fact]
        public void GpsStatusShowsTheSignalAndExitClosesTheGps()
        {
            // This test opens its own form fed 20 fixes, because it needs a GPS source with fixes.
            // The using block disposes that form.
            using (var main = RecordingTests.OpenMainForm(RecordingTests.Fixes(20)))
            {
                // Waiting for a first position before the status form opens lets the form report a
                // valid signal.
                Ui.PumpUntil(() => main.GpsService.GetPosition(true) != null);
                string signal = null;
                Use(main, MenuResources.GpsStatus, form =>
                    {
                        // The status form is pumped for 1.5 s so that its label can update before
                        // it is read.
                        Ui.Pump(1500);
                        signal = Ui.Field<Label>(form, "lblValidSignal").Text;
                        Ui.Answer(form, DialogResult.OK);
                    });
                Assert.Equal(MiscFormResources.ValidSignal, signal);

                // Exit both closes the GPS service and hides the main form.
                Ui.Click(main, MenuResources.Exit);
                Assert.False(main.GpsService.Opened);
                Assert.False(main.Visible);
            }
        }
    }
}
