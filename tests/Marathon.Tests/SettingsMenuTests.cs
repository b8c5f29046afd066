/*
 * Exercises the settings menu, the display choices and the skin editor through a live MainForm.
 * Each test sets values in a form, then checks Global.Settings, the saved Settings.xml, or the
 * files the form wrote. The static import of MenuTests brings in Use, Seed and SaveToTrack, so
 * dialogs are answered the same way there. Global.Settings is shared across tests, so several
 * tests put back what they changed at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Services.LogServices;
using Xunit;
using static Marathon.Tests.MenuTests;

namespace Marathon.Tests
{
    /// <summary>
    /// The settings menu, the display choices and the skin editor, each through its form.
    /// </summary>
    public class SettingsMenuTests : IDisposable
    {
        /// <summary>
        /// A new MainForm for each test, as in MenuTests.
        /// </summary>
        private readonly MainForm _main = RecordingTests.OpenMainForm(string.Empty);

        public void Dispose()
        {
            _main.ExitApp();
            _main.Dispose();
        }

        /// <summary>
        /// Reads the settings file from disk, so a check against it shows that the form's change
        /// was saved, not just held in memory.
        /// </summary>
        private static string SavedSettings
        {
            get { return File.ReadAllText(new XmlRepository().MapSettingsPath("Settings.xml")); }
        }

        [Fact]
        public void AnnouncementsKeepWhatTheFormSetsAndTestTheVoice()
        {
            var sound = "/tmp/marathon-sound.raw";
            var before = File.Exists(sound) ? File.GetLastWriteTimeUtc(sound) : DateTime.MinValue;
            Use(_main, MenuResources.Announcements, form =>
                {
                    // The test button plays the chosen voice, and the test waits for the sound
                    // file to be written before going on.
                    Ui.Field<Button>(form, "btnTest").PerformClick();
                    Ui.PumpUntil(() => File.Exists(sound) && File.GetLastWriteTimeUtc(sound) > before);
                    var speed = Ui.Field<Marathon.Mobile.Presentation.UserControls.AnnouncementControl>(form, "announceSpeed");
                    speed.Selected = true;
                    Assert.Equal("Anna", Convert.ToString(Ui.Field<ComboBox>(form, "cbxVoice").SelectedItem));
                    Ui.Click(form, MenuResources.Save);
                });
            Assert.True(Global.Settings.Announcements.SpeedEnabled);
            Assert.Contains("<SpeedEnabled>true</SpeedEnabled>", SavedSettings);
            // Announcement settings go back to their defaults for later tests.
            Global.Settings.Announcements = AnnouncementSettings.Default;
        }

        [Fact]
        public void GoalComparisonTakesAGenericGoalAndRefusesAnEmptyTime()
        {
            // With a distance but no minutes, OK raises the invalid-interval box, and the action
            // then cancels the form.
            var refused = Use(_main, MenuResources.GoalComparationForm, form =>
                {
                    Ui.Field<RadioButton>(form, "rbGeneric").Checked = true;
                    Ui.Field<TextBox>(form, "txtDistance").Text = "10";
                    Ui.Click(form, MenuResources.Ok);
                    Ui.Answer(form, DialogResult.Cancel);
                });
            Assert.Contains(refused, m => m.Contains(MiscFormResources.InvalidInterval));

            Use(_main, MenuResources.GoalComparationForm, form =>
                {
                    Ui.Field<RadioButton>(form, "rbGeneric").Checked = true;
                    Ui.Field<TextBox>(form, "txtDistance").Text = "10";
                    Ui.Field<TextBox>(form, "txtMinutes").Text = "50";
                    Ui.Click(form, MenuResources.Ok);
                });
            Assert.Equal(GoalComparationMode.Generic, Global.Settings.GoalComparation.Mode);
            // The 10 typed as the distance is stored as 10000, and the 50 minutes as a TimeSpan.
            Assert.Equal(10000, Global.Settings.GoalComparation.GenericDistance);
            Assert.Equal(TimeSpan.FromMinutes(50), Global.Settings.GoalComparation.GenericTime);
            // A fresh repository read shows that the mode reached the settings file.
            Assert.Equal(GoalComparationMode.Generic, new XmlRepository().GetSettings().GoalComparation.Mode);
            Global.Settings.GoalComparation = new GoalComparationSettings();
        }

        [Fact]
        public void CalibrationChangesTheTracksAndTheSprintsDistance()
        {
            // Five nodes 100 m apart: 400 m before calibration.
            var sprint = SprintData.Straight(5, 100, 30);
            var track = SaveToTrack(sprint, "Calibrated " + Guid.NewGuid(), 2);
            Seed(_main, sprint, track);

            Use(_main, MenuResources.Calibration, form =>
                {
                    Ui.Field<RadioButton>(form, "rbUseCustom").Checked = true;
                    // A modifier of 10 gives the value 1.1, so 400 m becomes 440 m. Ticking track
                    // default stores 1.1 on the track and updates the reference's distance too.
                    Ui.Field<TrackBar>(form, "tbModifier").Value = 10;
                    Ui.Field<CheckBox>(form, "cbxTrackDefault").Checked = true;
                    Ui.Click(form, MenuResources.Ok);
                });

            Assert.Equal(440, _main.Sprint.Distance, 0.5);
            var saved = new XmlRepository().GetTracks().Single(t => t.Id == track.Id);
            Assert.Equal(1.1, saved.CalibrationSettings.CalibrationValue, 6);
            Assert.Equal(440, saved.Sprints.Single().Distance, 0.5);

            // 90% for this sprint alone: a new sprint takes the track's 110%, and opening this one
            // again shows its 90%.
            Use(_main, MenuResources.Calibration, form =>
                {
                    Ui.Field<RadioButton>(form, "rbUseCustom").Checked = true;
                    // −10 gives 0.9, so reopening this sprint shows 400 × 0.9 = 360 m.
                    Ui.Field<TrackBar>(form, "tbModifier").Value = -10;
                    Ui.Click(form, MenuResources.Ok);
                });
            // New starts an empty sprint, which takes the track's 1.1.
            Ui.Click(_main, MenuResources.New);
            Assert.Equal(1.1, _main.Sprint.CalibrationModifier, 6);
            Use(_main, MenuResources.Open, form =>
                {
                    // The track holds only this sprint, so Items[0] is the sprint.
                    Ui.Field<ListView>(form, "lvSprint").Items[0].Selected = true;
                    Ui.Click(form, MenuResources.Ok);
                });
            Assert.Equal(sprint.Id, _main.Sprint.Id);
            Assert.Equal(360, _main.Sprint.Distance, 0.5);
        }

        [Fact]
        public void CalorieCalculationSetsTheWeight()
        {
            // A recorded sprint without a weight: the form offers the weight typed, even half typed.
            Seed(_main, SprintData.Straight(3, 100, 30));
            Use(_main, MenuResources.CalorieCalculation, form =>
                {
                    Ui.Field<CheckBox>(form, "cbxEnableCalorieCalculation").Checked = true;
                    // A lone '.' is typed first, as a number still being typed, before the full
                    // 70.
                    Ui.Field<TextBox>(form, "txtWeight").Text = ".";
                    Ui.Field<TextBox>(form, "txtWeight").Text = "70";
                    // Unit index 0 stores 70 as 70000 g, both in the settings and on the current
                    // sprint.
                    Ui.Field<ComboBox>(form, "cbxWeightUnit").SelectedIndex = 0;
                    Ui.Click(form, MenuResources.Ok);
                });
            Assert.True(Global.Settings.EnableCalorieCalculation);
            Assert.Equal(70000, Global.Settings.WeightInGrams, 1);
            Assert.Equal(70000, _main.Sprint.Weight, 1);
            Global.Settings.EnableCalorieCalculation = false;
        }

        [Fact]
        public void PowerManagementAndSensorsKeepTheirFlags()
        {
            Use(_main, MenuResources.PowerManagement, form =>
                {
                    Ui.Field<CheckBox>(form, "cbxKeepAlive").Checked = false;
                    Ui.Field<CheckBox>(form, "cbxPreventUnattended").Checked = true;
                    Ui.Click(form, MenuResources.Ok);
                });
            Assert.False(Global.Settings.KeepGpsAlive);
            Assert.True(Global.Settings.PreventUnattendedMode);

            // A count the list doesn't offer, from an edited settings file, is kept.
            Global.Settings.Sensors.NrOfShakes = 9;
            // Saving the sensors form with only the trigger ticked must leave the 9 in place.
            Use(_main, MenuResources.Sensors, form =>
                {
                    Ui.Field<CheckBox>(form, "cbxTriggerOnShake").Checked = true;
                    Ui.Click(form, MenuResources.Save);
                });
            Assert.True(Global.Settings.Sensors.AnnounceOnShake);
            Assert.Equal(9, Global.Settings.Sensors.NrOfShakes);
            // Sensors, keep-alive and unattended mode go back to the values the tests expect
            // elsewhere.
            Global.Settings.Sensors = SensorsSettings.Default;
            Global.Settings.KeepGpsAlive = true;
            Global.Settings.PreventUnattendedMode = false;
        }

        [Fact]
        public void DisplayChoicesChangeTheSettingsAndTheScreen()
        {
            // Three nodes 500 m apart give the speed chart something to draw.
            Seed(_main, SprintData.Straight(3, 500, 100));
            Ui.Click(_main, MenuResources.MilesPerHour);
            Assert.Equal(MeasureUnit.Miles, Global.Settings.MeasureUnit);
            // MenuItem searches the whole menu tree, so a nested unit item can be checked for its
            // tick.
            Assert.True(MenuItem(MenuResources.MilesPerHour).Checked);
            Ui.Click(_main, MenuResources.KiloMetersPerHour);
            Assert.Equal(MeasureUnit.Meters, Global.Settings.MeasureUnit);

            Ui.Click(_main, MenuResources.Speed);
            Ui.Click(_main, MenuResources.LinearChart);
            Assert.Equal(DiagramType.Speed, Global.Settings.DiagramType);
            Assert.Equal(ChartType.Linear, Global.Settings.ChartType);
            var diagram = _main.RenderService.Skin.Items[Marathon.Shared.Model.Enums.ItemType.Diagram];
            Ui.PumpUntil(() => Enumerable.Range(diagram.X, diagram.Width).Any(x =>
                _main.Screen.GetPixel(x, diagram.Y + diagram.Height - 2).R > 128));
            // The diagram goes back to the map after the speed chart is checked.
            Ui.Click(_main, MenuResources.Map);

            // Verbose logging asks first; answering No leaves the level unchanged.
            var refused = Ui.WithDialogs(() => Ui.Click(_main, MenuResources.LogLevelVerbose), Ui.AnswerBoxes(DialogResult.No));
            Assert.Contains(refused, m => m.Contains(MainResources.VerboseLoggingWarning));
            Assert.NotEqual(DeviceLogLevel.Verbose, Global.Settings.DeviceLogLevel);

            // Language items are labelled with each culture's native name. Choosing sv-SE sets the
            // language, and en-US is chosen again so later tests find the form in English.
            Ui.Click(_main, new System.Globalization.CultureInfo("sv-SE").NativeName);
            Assert.Equal("sv-SE", Global.Settings.Language);
            Ui.Click(_main, new System.Globalization.CultureInfo("en-US").NativeName);
        }

        private MenuItem MenuItem(string text)
        {
            // Flattens each top-level item with its submenus and returns the first item whose text
            // matches; First throws if none does.
            return _main.Menu.MenuItems.Cast<MenuItem>().SelectMany(Flatten).First(m => m.Text == text);
        }

        private static System.Collections.Generic.IEnumerable<MenuItem> Flatten(MenuItem item)
        {
            // Puts the item ahead of its children and recurses into each child, so the order is
            // depth-first pre-order.
            return new[] { item }.Concat(item.MenuItems.Cast<MenuItem>().SelectMany(Flatten));
        }

        [Fact]
        public void SkinEditorSavesACopyThatIsListedAgain()
        {
            // Skins for a 480 × 536 screen live here. A copy named Mine plus six hex digits of a
            // new Guid avoids clashing with earlier runs.
            var skins = Path.Combine(Global.ApplicationFolder, "Skins", "480x536");
            var name = "Mine" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A folder beside the screen sizes that names only a width is passed over.
            var other = Path.Combine(Global.ApplicationFolder, "Skins", "480");
            Directory.CreateDirectory(other);

            var refused = Use(_main, MenuResources.SkinEditor, form =>
                {
                    Ui.Field<RadioButton>(form, "rbEditCurrent").Checked = true;
                    // Editing the current skin is refused as the default skin. Editing a copy with
                    // no name is refused as well, and the selection form is then cancelled.
                    Ui.Click(form, MenuResources.Edit);
                    Ui.Field<RadioButton>(form, "rbEditCopy").Checked = true;
                    Ui.Click(form, MenuResources.Edit);
                    Ui.Answer(form, DialogResult.Cancel);
                });
            Assert.Contains(refused, m => m.Contains(MiscFormResources.SkinEditorCantEditDefaultSkin));
            Assert.Contains(refused, m => m.Contains(MiscFormResources.SkinEditorNoNameGiven));

            Use(_main, MenuResources.SkinEditor, form =>
                {
                    // Use passes every form the click opens to this action, so the forms are told
                    // apart by type. The action handles the selection form, then the item editor,
                    // and otherwise the skin editor itself.
                    if (form is Marathon.Mobile.Presentation.UserInterface.Skinning.SkinEditorSelection)
                    {
                        Ui.Field<RadioButton>(form, "rbEditCopy").Checked = true;
                        Ui.Field<TextBox>(form, "txtNewSkinName").Text = name;
                        Ui.Click(form, MenuResources.Edit);
                        // After Edit the new copy is listed among the skins, and the selection
                        // form is then closed with OK.
                        Assert.Contains(name, Ui.Field<ListBox>(form, "lbxSkins").Items.Cast<string>());
                        Ui.Answer(form, DialogResult.OK);
                    }
                    else if (form is Marathon.Mobile.Presentation.UserInterface.Skinning.SkinItemEditor)
                    {
                        Ui.Field<NumericUpDown>(form, "_numWidth").Value = 123;
                        Ui.Click(form, MenuResources.Ok);
                    }
                    else
                    {
                        // The first button tagged with a SkinItem opens that item's editor, where
                        // the width is set to 123; Save then writes the copy.
                        form.Controls.OfType<Button>().First(b => b.Tag is SkinItem).PerformClick();
                        Ui.Click(form, MenuResources.Save);
                    }
                });

            Assert.True(File.Exists(Path.Combine(skins, name, "Definition.xml")));
            Assert.True(File.Exists(Path.Combine(skins, name, "Background.png")));
            // Loading the copy back for a 480 × 536 screen shows the new width on its first item.
            Assert.Equal(123, new XmlRepository().GetSkin(name, new System.Drawing.Size(480, 536)).SkinItems[0].Width);
            // The new skin appears as a menu item, and clicking it makes it current. Default is
            // chosen again before the copy and the extra folder are deleted.
            Ui.Click(_main, name);
            Assert.Equal(name, Global.Settings.Skin);
            Ui.Click(_main, "Default");
            Directory.Delete(Path.Combine(skins, name), true);
            Directory.Delete(other);
        }
    }
}
