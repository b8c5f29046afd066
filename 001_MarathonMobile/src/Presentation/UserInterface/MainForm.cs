/*
 * Drives the program from one form: it creates the services, restores or starts a sprint, and
 * feeds GPS fixes into the sprint while it records. Recording moves between Stopped, Started and
 * Paused through SetState, which also switches GPS recording, the redraw timer and the
 * announcements, and relabels the left soft key. Painting goes through an off-screen bitmap: the
 * render service draws the skin into it, and OnPaint copies only the clipped region to the screen.
 * The menu is rebuilt after each setting it shows checked changes, and the GPS is opened only in
 * OnLoad.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface.Skinning;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.AnnouncementServices;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon.Mobile.Services.ExportServices;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Mobile.Services.GpsServices;
using Marathon.Mobile.Services.GraphicsService;
using Marathon.Mobile.Services.GraphicServices;
using Marathon.Mobile.Services.PersistanceServices;
using Marathon.Mobile.Services.SensorServices;
using Marathon.Mobile.Services.StateServices;
using Marathon.Mobile.Services.StateServices.PInvoke;
using Marathon.Mobile.Services.TrialServices;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Model;
using Marathon.Shared.Services.FormatServices;
using Marathon.Shared.Services.LogServices;
using PowerState = Marathon.Mobile.Services.StateServices.PInvoke.PowerState;

namespace Marathon.Mobile.Presentation.UserInterface
{
    /// <summary>
    /// The main screen: the skin with the running sprint's values and diagram, the recording
    /// commands and the menu that opens every other form.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Culture names offered in the Language menu; each is shown by its native name and stored
        /// in the settings exactly as written here.
        /// </summary>
        private static readonly string[] Languages =
            { "en-US", "sv-SE", "it-IT", "fr-FR", "de-DE", "nl-NL", "es-ES", "el-GR", "ko-KR", "hu-HU", "pt-BR", "cs-CZ", "ru-RU", "uk-UA" };

        private readonly XmlRepository _repository = new XmlRepository();
        private readonly CalibrationService _calibrationService = new CalibrationService();
        private readonly AnnouncementServiceManager _announcements = new AnnouncementServiceManager();
        private readonly SensorService _sensorService = new SensorService();
        private readonly NotificationService _notificationService = new NotificationService();
        /// <summary>
        /// Ticks once a second while a sprint is started, redrawing the values between GPS fixes.
        /// </summary>
        private readonly Timer _redrawTimer = new Timer { Interval = 1000 };
        private readonly MainMenu _menu = new MainMenu();
        private readonly MenuItem _miStart = new MenuItem();
        private readonly MenuItem _miMenu = new MenuItem();
        /// <summary>
        /// Off-screen bitmap the skin draws into; ReloadSkin replaces it together with its Graphics
        /// and render service, disposing the old pair first.
        /// </summary>
        private Bitmap _buffer;
        private Graphics _bufferGraphics;
        private RenderService _renderService;
        /// <summary>
        /// Set by Resume and cleared by the next fix, which is added with Ignore set.
        /// </summary>
        private bool _resumed;
        /// <summary>
        /// The last signal state the GPS service reported; it decides whether the Start command may
        /// start a stopped sprint and which text the soft key shows.
        /// </summary>
        private bool _validSignal;
        /// <summary>
        /// Makes ExitApp run once, since both the Exit item and OnClosed call it; OnLoad also reads
        /// it to close the form before showing it.
        /// </summary>
        private bool _exiting;

        public MainForm()
        {
            // The culture is set before the menu and skin are built, so their resource texts come
            // out in the saved language.
            Global.SetCurrentCulture(Global.Settings.Language);
            Trial.SetLanguage(Global.CurrentCulture);

            Text = Global.AppName;
            ClientSize = new Size(480, 536);
            Menu = _menu;
            _menu.MenuItems.Add(_miStart);
            _menu.MenuItems.Add(_miMenu);
            // A stopped sprint starts only with a valid fix; pausing and resuming work without
            // one.
            _miStart.Click += (s, e) =>
                {
                    if (_validSignal || Sprint.State != SprintState.Stopped)
                        StartPauseResume();
                };
            // The form sees keys before any focused control does, so OnKeyDown catches the action
            // key.
            KeyPreview = true;

            GpsService = new GpsService(this);
            GpsService.GpsLocationEvent += GpsService_GpsLocationEvent;
            GpsService.GpsValidStatusChangeEvent += GpsService_GpsValidStatusChangeEvent;
            _notificationService.PowerStatusChanged += NotificationService_PowerStatusChanged;
            // A shake announces only while a sprint records, as the action key does.
            _sensorService.AnnouncementTrigger += (s, e) => { if (_announcements.Started) _announcements.PlayAll(s, e); };
            _redrawTimer.Tick += (s, e) => RedrawValues();

            // Track stays null when no track has the saved id; TrackName and SetTrack handle a
            // null track.
            Track = _repository.GetTracks().FirstOrDefault(x => x.Id == Global.Settings.LastUsedTrack);
            // A declined or empty restore falls back to a new sprint, so Sprint is set before
            // BuildMenu, whose UpdateCommands reads its state.
            if (!RestoreUnfinishedSprint())
                NewSprint();
            BuildMenu();
            // ReloadSkin creates the buffer and render service; until then RedrawAll does nothing.
            ReloadSkin();

            _notificationService.Start();
            // The sensor service is started only when SensorService reports an active sensor;
            // Sensors_Click restarts it on the same test.
            if (SensorService.AnySensorIsActive())
                _sensorService.Start();
            Trial.Execute(this);
        }

        public GpsService GpsService { get; private set; }

        public Sprint Sprint { get; private set; }

        public Track Track { get; private set; }

        public RenderService RenderService
        {
            get { return _renderService; }
        }

        /// <summary>
        /// The screen as last drawn by the skin.
        /// </summary>
        public Bitmap Screen
        {
            get { return _buffer; }
        }

        /// <summary>
        /// Built anew on each read from the position the GPS service returns, so each redraw takes
        /// the latest satellite data.
        /// </summary>
        public SatelliteStatus SatelliteStatus
        {
            get { return SatelliteStatus.FromGpsPosition(GpsService.GetPosition(false)); }
        }

        #region Recording

        /// <summary>
        /// Matches the soft key's label: Started pauses, Paused resumes, and Stopped calls Start,
        /// which runs its own checks.
        /// </summary>
        public void StartPauseResume()
        {
            switch (Sprint.State)
            {
                case SprintState.Started:
                    Pause();
                    break;
                case SprintState.Paused:
                    Resume();
                    break;
                default:
                    Start();
                    break;
            }
        }

        public void Start()
        {
            if (Sprint.State != SprintState.Stopped) return;
            // A sprint with nodes may be replaced only after ConfirmDiscard; a saved one passes
            // without a question, an unsaved one asks.
            if (Sprint.NumberOfNodes > 0 && !ConfirmDiscard()) return;
            // An empty stopped sprint is reused with its calibration and weight; one with nodes is
            // replaced by a new sprint.
            if (Sprint.NumberOfNodes > 0)
                NewSprint();

            // The sprint is saved to the persistence service before any of its nodes, the same
            // order RestoreUnfinishedSprint uses when it writes a restored sprint back.
            SprintPersistanceService.Get().Save(Sprint);
            SetState(SprintState.Started);
        }

        public void Pause()
        {
            // Only a started sprint pauses; a stopped or paused one is left as it is.
            if (Sprint.State == SprintState.Started)
                SetState(SprintState.Paused);
        }

        public void Resume()
        {
            if (Sprint.State != SprintState.Paused) return;
            // The first node after a pause is ignored, so the paused time and distance don't count.
            _resumed = true;
            SetState(SprintState.Started);
        }

        public void Stop()
        {
            // Stopping a stopped sprint does nothing; a paused sprint can be stopped directly,
            // without resuming.
            if (Sprint.State == SprintState.Stopped) return;
            SetState(SprintState.Stopped);
            // Only a sprint that records or is paused is offered back at the next start.
            SprintPersistanceService.Get().Clear();
            RedrawAll();
        }

        /// <summary>
        /// The GPS records, the announcements speak and the values are redrawn only while started.
        /// </summary>
        private void SetState(SprintState state)
        {
            // The state is set first, since the GPS handler and UpdateCommands read it.
            Sprint.State = state;
            var started = state == SprintState.Started;
            GpsService.RecordData = started;
            _redrawTimer.Enabled = started;
            if (started)
                _announcements.StartServices(Sprint, Track);
            else
                _announcements.StopServices();
            UpdateCommands();
        }

        public void DelayedStart()
        {
            if (Sprint.State != SprintState.Stopped) return;
            // Start is handed over as the callback and keeps its own checks, so a sprint that is
            // no longer stopped when Start runs is not restarted.
            _announcements.Countdown(this, Start);
        }

        private void GpsService_GpsLocationEvent(object sender, AverageLocationEventArgs e)
        {
            // Fixes are dropped unless started, so a paused or stopped sprint gets no nodes.
            if (Sprint.State != SprintState.Started) return;

            // For example, after Pause at 10:00 and Resume at 10:05, the first fix after 10:05 is
            // added with Ignore set and resets the flag, and the following fix is added normally.
            var node = new SprintNode(e.Position) { Ignore = _resumed };
            _resumed = false;
            Sprint.AddPoint(node);
            // Each node is saved right after it is added, so RestoreUnfinishedSprint can rebuild
            // the sprint up to the last fix.
            SprintPersistanceService.Get().Save(node);
            RedrawValues();
            // The diagram is redrawn per fix; the timer redraws only the values.
            if (_renderService != null)
                _renderService.RedrawDiagram(Sprint);
        }

        private void GpsService_GpsValidStatusChangeEvent(object sender, GpsValidStatusChange e)
        {
            // The flag is stored before UpdateCommands, which reads it to choose between Start and
            // No signal.
            _validSignal = e.Valid;
            UpdateCommands();
            // The fix sound plays only when the event marks a valid first fix.
            if (e.Valid && e.FirstFix)
                AnnouncementServiceManager.PlayWindowsSound(Global.Settings.Announcements.GpsFixSound);
            if (_renderService != null)
                _renderService.ForceReadrawSateliteData();
        }

        private void NotificationService_PowerStatusChanged(object sender, PowerEventArgs e)
        {
            // The bitwise test checks the UNATTENDED bit among the other power flags; the warning
            // shows only while recording and when the GPS service returns no position.
            if ((e.PowerState & PowerState.UNATTENDED) == PowerState.UNATTENDED &&
                Sprint.State == SprintState.Started && GpsService.GetPosition(true) == null)
            {
                // BeginInvoke posts the message box to the form's thread and lets the handler
                // return at once.
                BeginInvoke((Action)(() => MessageBox.Show(MainResources.SignalLostInUnattendedMode, MainResources.MessageBoxWarningTitle)));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The action key announces the sprint's values at once.
            if (e.KeyCode == Keys.Enter && _announcements.Started)
                _announcements.PlayAll(this, EventArgs.Empty);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Offers the sprint that State.tmp holds back, when the program ended while recording.
        /// </summary>
        private bool RestoreUnfinishedSprint()
        {
            // Loaded into a scratch sprint, so a declined restore leaves Sprint untouched;
            // NewSprint then clears the persisted data.
            var restored = new Sprint();
            SprintPersistanceService.Get().LoadInto(restored);
            // No saved nodes means nothing to offer, and the question is skipped.
            if (restored.NumberOfNodes == 0 ||
                MessageBox.Show(MainResources.ApplicationForgotRunning, MainResources.MessageBoxConfirmTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return false;

            // The restored sprint is rebuilt from its first to its last node, then calibrated and
            // set to Paused, so recording continues through Resume and the gap is handled as after
            // any pause.
            var sprint = Sprint.GetPartialSprint(restored.First, restored.Last);
            Calibrate(sprint);
            sprint.State = SprintState.Paused;
            // Written back to State.tmp, as a running sprint is, so a second crash loses nothing.
            SprintPersistanceService.Get().Save(sprint);
            foreach (var node in sprint)
                SprintPersistanceService.Get().Save(node);
            SetSprint(sprint);
            return true;
        }

        #endregion

        #region Sprint actions

        private void NewSprint()
        {
            // A new sprint gets the current calibration, and the saved weight only when calorie
            // calculation is enabled; InitMetabolicCalc runs after the weight is set, as in
            // CalorieCalculation_Click.
            var sprint = new Sprint();
            Calibrate(sprint);
            if (Global.Settings.EnableCalorieCalculation)
                sprint.Weight = Global.Settings.WeightInGrams;
            sprint.InitMetabolicCalc();
            // Clearing the persisted data keeps a previous unfinished sprint from being offered
            // again.
            SprintPersistanceService.Get().Clear();
            SetSprint(sprint);
        }

        /// <summary>
        /// A new, restored or opened sprint starts from its own calibration (run, track,
        /// application), not from the last sprint's choice.
        /// </summary>
        private void Calibrate(Sprint sprint)
        {
            _calibrationService.ClearSelection();
            sprint.CalibrationModifier = _calibrationService.Get(sprint.Id, Track, true).CalibrationValue;
        }

        /// <summary>
        /// Every path that replaces Sprint goes through here, so the soft key and the whole screen
        /// always follow the new sprint.
        /// </summary>
        private void SetSprint(Sprint sprint)
        {
            Sprint = sprint;
            UpdateCommands();
            RedrawAll();
        }

        private bool ConfirmDiscard()
        {
            // Saved or empty sprints are dropped without asking; otherwise No is the default
            // button, so a hasty confirm keeps the data.
            return Sprint.Saved || Sprint.NumberOfNodes == 0 ||
                   MessageBox.Show(MainResources.ConfirmNewSprintWhenUnsaved, MainResources.MessageBoxConfirmTitle,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// Returns false, after telling the user, while a sprint is started or paused; the file and
        /// edit actions check it before anything else.
        /// </summary>
        private bool IsStopped()
        {
            if (Sprint.State == SprintState.Stopped) return true;
            MessageBox.Show(MainResources.NewSprintWarning, MainResources.MessageBoxWarningTitle);
            return false;
        }

        private void NewSprint_Click(object sender, EventArgs e)
        {
            if (IsStopped() && ConfirmDiscard())
                NewSprint();
        }

        private void Open_Click(object sender, EventArgs e)
        {
            // Both checks run before the dialog, so the list opens only when the current sprint
            // may be replaced.
            if (!IsStopped() || !ConfirmDiscard()) return;
            using (var form = new SprintForm(Track, Sprint))
            {
                if (form.ShowDialog() != DialogResult.OK) return;
                Sprint sprint;
                // Reading SelectedSprint may throw RepositoryException; that and a null result
                // both end in the not-found message.
                try
                {
                    sprint = form.SelectedSprint;
                }
                catch (RepositoryException)
                {
                    sprint = null;
                }
                if (sprint == null)
                {
                    MessageBox.Show(MainResources.SprintNotFound, MainResources.MessageBoxErrorTitle);
                    return;
                }
                // The track chosen in the form wins; otherwise the repository is asked for the
                // track by the sprint's id.
                SetTrack(form.SelectedTrack ?? _repository.GetTrack(sprint.Id));
                // Calibrated after SetTrack, because Calibrate passes Track to the calibration
                // service.
                Calibrate(sprint);
                SetSprint(sprint);
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Saving needs a stopped sprint with nodes; otherwise nothing happens.
            if (!IsStopped() || Sprint.NumberOfNodes == 0) return;
            using (var form = new SaveForm(Sprint, Track, _calibrationService, null, null))
            {
                if (form.ShowDialog() != DialogResult.Yes) return;
                // After a confirmed save the sprint is marked saved, the persisted data is
                // cleared, and Track is reloaded from the repository by the sprint's id.
                Sprint.Saved = true;
                SprintPersistanceService.Get().Clear();
                SetTrack(_repository.GetTrack(Sprint.Id));
                RedrawAll();
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            if (!IsStopped()) return;
            if (MessageBox.Show(MainResources.ConfirmDelete, MainResources.MessageBoxConfirmTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            _repository.DeleteSprint(Sprint);
            NewSprint();
        }

        private void Track_Click(object sender, EventArgs e)
        {
            using (var form = new TrackForm(Track))
            {
                if (form.ShowDialog() == DialogResult.Yes)
                    SetTrack(form.SelectedTrack);
            }
        }

        private void SetTrack(Track track)
        {
            Track = track;
            // A null track leaves the last used track in the settings as it was.
            if (track != null)
                Global.Settings.LastUsedTrack = track.Id;
        }

        private void Trim_Click(object sender, EventArgs e)
        {
            // Trimming needs at least two nodes.
            if (!IsStopped() || Sprint.NumberOfNodes < 2) return;
            using (var form = new TrimSprintForm(Sprint))
            {
                // A null ModifiedSprint is treated like a cancel.
                if (form.ShowDialog() != DialogResult.Yes || form.ModifiedSprint == null) return;
                var trimmed = form.ModifiedSprint;
                // An unsaved trimmed sprint only replaces the current one in memory; a saved one
                // is also written to the repository together with its track entry.
                if (trimmed.Saved)
                {
                    _repository.SaveSprint(trimmed);
                    // Its entry in Tracks.xml takes the trimmed figures, as SaveForm builds them.
                    var tracks = _repository.GetTracks();
                    // The sprint references of all tracks are searched by id; when none matches,
                    // the tracks are not written.
                    var reference = tracks.SelectMany(t => t.Sprints).FirstOrDefault(r => r.Id == trimmed.Id);
                    if (reference != null)
                    {
                        reference.Start = trimmed.First.Time;
                        reference.Finnish = trimmed.Last.Time;
                        reference.Paused = trimmed.TimePaused;
                        reference.RawDistance = trimmed.RawDistance;
                        _repository.SaveTracks(tracks);
                    }
                }
                SetSprint(trimmed);
            }
        }

        private void SprintInfo_Click(object sender, EventArgs e)
        {
            using (var form = new SprintInfoForm(Sprint, Track))
                form.ShowDialog();
        }

        /// <summary>
        /// Exports under the track name, which is empty when no track is set.
        /// </summary>
        private void Export_Click(object sender, EventArgs e)
        {
            new ExportService().Export(Sprint, TrackName);
        }

        private void ViewOnGoogle_Click(object sender, EventArgs e)
        {
            // The KML goes to a fixed file in the temp folder, so each view overwrites the
            // previous one.
            var file = Path.Combine(Path.GetTempPath(), "Marathon.kml");
            ExportService.SaveKml(Sprint, TrackName, file);
            // When the maps application can't be run, the user is told it is not installed.
            if (!ExportService.RunGoogleMaps(file))
                MessageBox.Show(MiscFormResources.GoogleMapsNotInstalled, MainResources.MessageBoxInformationTitle);
        }

        private void Upload_Click(object sender, EventArgs e)
        {
            if (!IsStopped() || Sprint.NumberOfNodes == 0) return;
            // The data connection question, with Yes as the default, must be accepted before the
            // upload form opens.
            if (MessageBox.Show(MainResources.DataConnectionMessage, MainResources.DataConnectionTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return;
            // The device's friendly name goes to the upload form; a null state gives an empty
            // string.
            var state = GpsService.GetDeviceState();
            using (var form = new UploadForm(Sprint, Track, state != null ? state.FriendlyName : string.Empty, _calibrationService))
            {
                if (form.ShowDialog() != DialogResult.Yes) return;
                // When the upload form asks to delete the sprint, it is removed and replaced by a
                // new one, as in Delete_Click.
                if (form.DeleteSprint)
                {
                    _repository.DeleteSprint(Sprint);
                    NewSprint();
                }
            }
        }

        private string TrackName
        {
            get { return Track != null ? Track.Name : string.Empty; }
        }

        #endregion

        #region Settings

        private void Announcements_Click(object sender, EventArgs e)
        {
            using (var form = new AnnouncementForm())
            {
                // The announcement form can open the goal form through this handler, which stores
                // the goal settings on its own.
                form.ShowGoalTimeForm += GoalComparation_Click;
                if (form.ShowDialog() == DialogResult.Yes)
                    Global.Settings.Announcements = form.Settings;
            }
        }

        private void GoalComparation_Click(object sender, EventArgs e)
        {
            using (var form = new GoalComparationForm(Track))
            {
                if (form.ShowDialog() == DialogResult.Yes)
                    Global.Settings.GoalComparation = form.ComparationSettings;
            }
        }

        private void Calibration_Click(object sender, EventArgs e)
        {
            using (var form = new CalibrationForm(_calibrationService, Sprint, Track))
            {
                if (form.ShowDialog() != DialogResult.OK) return;
                _calibrationService.UpdateSettingsFromForm(form.SetAsTrackDefault, form.SetAsApplicationDefault,
                    form.CalibrationSetting, Sprint, Track);
                // The sprint takes the chosen value whether or not it is also stored as a default.
                Sprint.CalibrationModifier = form.CalibrationSetting.CalibrationValue;
                // Track is reloaded so a value stored as the track default shows; when the id is
                // no longer found, the old object is kept.
                if (Track != null)
                    Track = _repository.GetTracks().FirstOrDefault(x => x.Id == Track.Id) ?? Track;
                RedrawAll();
            }
        }

        private void CalorieCalculation_Click(object sender, EventArgs e)
        {
            using (var form = new CalorieCalculationForm(Sprint))
            {
                if (form.ShowDialog() != DialogResult.Yes) return;
                Global.Settings.WeightInGrams = form.WeightInGrams;
                Global.Settings.WeightUnit = form.WeightUnit;
                Global.Settings.EnableCalorieCalculation = form.EnableCalorieCalculation;
                // A sprint with nodes keeps its weight unless a reset is requested; with
                // calculation disabled the weight becomes 0.
                if (form.ResetWeightOnSprint || Sprint.NumberOfNodes == 0)
                {
                    Sprint.Weight = form.EnableCalorieCalculation ? form.WeightInGrams : 0;
                    Sprint.InitMetabolicCalc();
                }
                RedrawAll();
            }
        }

        private void PowerManagement_Click(object sender, EventArgs e)
        {
            using (var form = new PowerManagementForm())
            {
                if (form.ShowDialog() != DialogResult.Yes) return;
                Global.Settings.KeepGpsAlive = form.KeepAlive;
                Global.Settings.KeepScreenOn = form.KeepScreenOn;
                Global.Settings.KeepSpeakerAlive = form.KeepSpeakerAlive;
                Global.Settings.PreventUnattendedMode = form.PreventUnattendedMode;
                // The idle service is started again only while the GPS is open, so it runs with
                // the new settings.
                if (GpsService.Opened)
                    IdleService.Start();
            }
        }

        private void Sensors_Click(object sender, EventArgs e)
        {
            using (var form = new SensorsForm())
            {
                if (form.ShowDialog() != DialogResult.Yes) return;
                Global.Settings.Sensors = form.Settings;
                // Stopped and started again, so the service runs with the new sensor settings; it
                // stays stopped when no sensor is active.
                _sensorService.Stop();
                if (SensorService.AnySensorIsActive())
                    _sensorService.Start();
            }
        }

        private void SetLanguage(string language)
        {
            Global.SetCurrentCulture(language);
            // The menu is rebuilt for its texts and check marks, then the screen is redrawn in the
            // new culture.
            BuildMenu();
            RedrawAll();
        }

        private void SetUnit(MeasureUnit measureUnit, TimeUnit timeUnit, DistanceUnit distanceUnit, bool invert)
        {
            Global.Settings.MeasureUnit = measureUnit;
            Global.Settings.TimeUnit = timeUnit;
            Global.Settings.MetricDistanceUnit = distanceUnit;
            Global.Settings.InvertTimeAndDistanceUnits = invert;
            BuildMenu();
            RedrawAll();
        }

        private void SetDiagram(DiagramType diagramType, ChartType chartType)
        {
            Global.Settings.DiagramType = diagramType;
            Global.Settings.ChartType = chartType;
            BuildMenu();
            RedrawAll();
        }

        private void SetSkin(string skin)
        {
            // The skin is chosen for the current client size; the menu is rebuilt to move the
            // check mark before the skin reloads.
            SkinService.SetCurrentSkin(skin, ClientSize);
            BuildMenu();
            ReloadSkin();
        }

        private void SkinEditor_Click(object sender, EventArgs e)
        {
            using (var form = new SkinEditorSelection())
                form.ShowDialog();
            // The menu and skin are rebuilt after the editor closes, whatever the dialog returned.
            BuildMenu();
            ReloadSkin();
        }

        private void SetLogLevel(DeviceLogLevel level)
        {
            // Verbose logging needs confirmation, with No as the default; the other levels are set
            // directly, and only the menu is rebuilt, since nothing drawn depends on the level.
            if (level == DeviceLogLevel.Verbose &&
                MessageBox.Show(MainResources.VerboseLoggingWarning, MainResources.MessageBoxWarningTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            Global.Settings.DeviceLogLevel = level;
            BuildMenu();
        }

        #endregion

        #region Menu

        /// <summary>
        /// The left soft key: Start once there is a valid fix, else why there is none.
        /// </summary>
        private void UpdateCommands()
        {
            var state = GpsService.GetDeviceState();
            // For example, stopped with no valid signal and a device state of On gives No signal;
            // a null state or Unknown gives No device.
            _miStart.Text = Sprint.State == SprintState.Started ? MenuResources.Pause
                          : Sprint.State == SprintState.Paused ? MenuResources.Resume
                          : _validSignal ? MenuResources.Start
                          : state == null || state.DeviceState == GpsServiceState.Unknown ? MenuResources.NoDevice
                          : MenuResources.NoSignal;
        }

        private static MenuItem Item(string text, EventHandler click)
        {
            return new MenuItem(text, click);
        }

        private static MenuItem Choice(string text, bool selected, Action choose)
        {
            // The check mark is fixed when the menu is built, which is why each setter that a
            // choice calls rebuilds the menu.
            return new MenuItem(text, (s, e) => choose()) { Checked = selected };
        }

        private void BuildMenu()
        {
            var settings = Global.Settings;
            UpdateCommands();
            _miMenu.Text = MenuResources.Menu;
            // Cleared before filling, so a rebuild starts from an empty menu.
            _miMenu.MenuItems.Clear();

            var metric = settings.MeasureUnit == MeasureUnit.Meters;
            // Each unit is checked from the settings: metric and not inverted with distance unit
            // Auto checks km/h, with None and seconds checks m/s, and any inverted metric setting
            // checks min/km.
            var units = new MenuItem(MenuResources.Unit, new[]
                {
                    Choice(MenuResources.KiloMetersPerHour, metric && !settings.InvertTimeAndDistanceUnits && (settings.MetricDistanceUnit == DistanceUnit.Auto || settings.MetricDistanceUnit == DistanceUnit.Kilo && settings.TimeUnit == TimeUnit.Hour)
                        , () => SetUnit(MeasureUnit.Meters, TimeUnit.Hour, DistanceUnit.Kilo, false)),
                    Choice(MenuResources.MetersPerSecond, metric && !settings.InvertTimeAndDistanceUnits && settings.MetricDistanceUnit == DistanceUnit.None && settings.TimeUnit == TimeUnit.Secound,
                        () => SetUnit(MeasureUnit.Meters, TimeUnit.Secound, DistanceUnit.None, false)),
                    Choice(MenuResources.MinutesPerKilometer, metric && settings.InvertTimeAndDistanceUnits,
                        () => SetUnit(MeasureUnit.Meters, TimeUnit.Minute, DistanceUnit.Kilo, true)),
                    Choice(MenuResources.MilesPerHour, !metric && !settings.InvertTimeAndDistanceUnits,
                        () => SetUnit(MeasureUnit.Miles, TimeUnit.Hour, DistanceUnit.Auto, false)),
                    Choice(MenuResources.MinutesPerMile, !metric && settings.InvertTimeAndDistanceUnits,
                        () => SetUnit(MeasureUnit.Miles, TimeUnit.Minute, DistanceUnit.Auto, true))
                });
            var diagram = new[] { DiagramType.Map, DiagramType.Speed, DiagramType.Altitude, DiagramType.None };
            var diagramText = new[] { MenuResources.Map, MenuResources.Speed, MenuResources.Altitude, MenuResources.None };
            // The two arrays are matched by index; a diagram choice keeps the current chart type
            // and a chart choice keeps the current diagram type.
            var view = new MenuItem(MenuResources.View, diagram.Select((d, i) =>
                Choice(diagramText[i], settings.DiagramType == d, () => SetDiagram(d, settings.ChartType))).ToArray());
            view.MenuItems.Add(new MenuItem(MenuResources.ChartType, new[]
                {
                    Choice(MenuResources.BarChart, settings.ChartType == ChartType.Bar, () => SetDiagram(settings.DiagramType, ChartType.Bar)),
                    Choice(MenuResources.LinearChart, settings.ChartType == ChartType.Linear, () => SetDiagram(settings.DiagramType, ChartType.Linear))
                }));
            view.MenuItems.Add(units);
            // The status form gets the GPS service itself.
            view.MenuItems.Add(Item(MenuResources.GpsStatus, (s, e) =>
                {
                    using (var form = new SatelliteStatusForm(GpsService))
                        form.ShowDialog();
                }));

            var skins = new MenuItem(MenuResources.Skin);
            // A failed skin lookup is logged, and the Skin submenu keeps whatever was added before
            // the failure.
            try
            {
                var selected = SkinService.GetSelectedSkin(ClientSize);
                foreach (var skin in SkinService.ListSkins(SkinService.GetBestFittingSkinSize(ClientSize)))
                {
                    // A local copy gives each closure its own skin name.
                    var name = skin;
                    skins.MenuItems.Add(Choice(name, name == selected, () => SetSkin(name)));
                }
            }
            catch (SkinLoadException ex)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Error, ex.Message);
            }

            // Levels and texts are matched by index.
            var logLevels = new[] { DeviceLogLevel.Error, DeviceLogLevel.Normal, DeviceLogLevel.Verbose };
            var logText = new[] { MenuResources.LogLevelError, MenuResources.LogLevelNormal, MenuResources.LogLevelVerbose };

            _miMenu.MenuItems.AddRange(new[]
                {
                    new MenuItem(MenuResources.Actions, new[]
                        {
                            Item(MenuResources.Stop, (s, e) => Stop()),
                            Item(MenuResources.DelayedStart, (s, e) => DelayedStart())
                        }),
                    new MenuItem(MenuResources.File, new[]
                        {
                            Item(MenuResources.New, NewSprint_Click),
                            Item(MenuResources.Open, Open_Click),
                            Item(MenuResources.Save, Save_Click),
                            Item(MenuResources.Delete, Delete_Click),
                            Item(MenuResources.Export, Export_Click),
                            Item(MenuResources.ViewOnGoogle, ViewOnGoogle_Click),
                            Item(MenuResources.Upload, Upload_Click)
                        }),
                    new MenuItem(MenuResources.Edit, new[]
                        {
                            Item(MenuResources.Track, Track_Click),
                            Item(MenuResources.Trim, Trim_Click),
                            Item(MenuResources.SprintInfo, SprintInfo_Click)
                        }),
                    view,
                    new MenuItem(MenuResources.Settings, new[]
                        {
                            Item(MenuResources.Announcements, Announcements_Click),
                            Item(MenuResources.GoalComparationForm, GoalComparation_Click),
                            Item(MenuResources.Calibration, Calibration_Click),
                            Item(MenuResources.CalorieCalculation, CalorieCalculation_Click),
                            Item(MenuResources.PowerManagement, PowerManagement_Click),
                            Item(MenuResources.Sensors, Sensors_Click),
                            new MenuItem(MenuResources.Language, Languages.Select(l =>
                                Choice(new CultureInfo(l).NativeName, settings.Language == l, () => SetLanguage(l))).ToArray()),
                            skins,
                            Item(MenuResources.SkinEditor, SkinEditor_Click),
                            new MenuItem(MenuResources.DiagnosticLogging, logLevels.Select((l, i) =>
                                Choice(logText[i], settings.DeviceLogLevel == l, () => SetLogLevel(l))).ToArray())
                        }),
                    Item(MenuResources.About, (s, e) =>
                        {
                            using (var form = new AboutForm())
                                form.ShowDialog();
                        }),
                    Item(MenuResources.Exit, (s, e) =>
                        {
                            // Exit from the menu clears the persisted sprint, so none is offered
                            // at the next start; closing the form by other means goes through
                            // ExitApp only and leaves it.
                            SprintPersistanceService.Get().Clear();
                            ExitApp();
                        })
                });
        }

        #endregion

        #region Painting

        public void ReloadSkin()
        {
            // The old render service is unhooked before it is replaced, so late invalidations from
            // it no longer reach this form.
            if (_renderService != null)
                _renderService.Invalidate -= RenderService_Invalidate;
            // The old Graphics is disposed before its bitmap.
            if (_bufferGraphics != null)
                _bufferGraphics.Dispose();
            if (_buffer != null)
                _buffer.Dispose();

            // The buffer takes the client size at reload time, and SetSkin and SkinEditor_Click
            // reload through here.
            _buffer = new Bitmap(ClientSize.Width, ClientSize.Height);
            _bufferGraphics = Graphics.FromImage(_buffer);
            _renderService = new RenderService(_bufferGraphics);
            _renderService.Invalidate += RenderService_Invalidate;
            try
            {
                var size = SkinService.GetBestFittingSkinSize(ClientSize);
                _renderService.Skin = SkinService.GetSkin(size, SkinService.GetSelectedSkin(ClientSize), _bufferGraphics);
            }
            catch (SkinLoadException ex)
            {
                // A skin that fails to load is reported, and the new render service stays without
                // a skin.
                MessageBox.Show(ex.Message, MainResources.MessageBoxErrorTitle);
            }
            RedrawAll();
        }

        private void RedrawAll()
        {
            // Before ReloadSkin no render service exists, and nothing is drawn.
            if (_renderService == null) return;
            // The diagram first, so that a cleared one is drawn over by the background.
            _renderService.RedrawDiagram(Sprint);
            _renderService.RedrawAll(Sprint, SatelliteStatus);
            Invalidate();
        }

        private void RedrawValues()
        {
            // Only the dynamic items are redrawn, not the diagram, which the GPS handler redraws
            // per fix.
            _renderService.RedrawDynamicSkinItems(Sprint, SatelliteStatus);
            Invalidate();
        }

        private void RenderService_Invalidate(object sender, GenericEventArgs<SkinItem> e)
        {
            // The area is taken from the event's skin item now, for use when the posted redraw
            // runs.
            var area = new Rectangle(e.Content.X, e.Content.Y, e.Content.Width, e.Content.Height);
            // The redraw is posted to the form's thread; before the handle exists or after
            // disposal it is dropped.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((Action)(() =>
                    {
                        _renderService.RedrawArea(Sprint, SatelliteStatus, area);
                        Invalidate(area);
                    }));
        }

        /// <summary>
        /// Left empty, so the background is not erased before OnPaint copies the buffer over it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the clipped rectangle is copied, from the same place in the buffer as on
            // screen.
            if (_buffer != null)
                e.Graphics.DrawImage(_buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            base.OnPaint(e);
        }

        #endregion

        /// <summary>
        /// Closes the GPS, stops every service and ends the program; the settings are already
        /// saved with each change.
        /// </summary>
        public void ExitApp()
        {
            if (_exiting) return;
            _exiting = true;
            _redrawTimer.Stop();
            _announcements.StopServices();
            _sensorService.Stop();
            _notificationService.Stop();
            // The GPS is closed last; when ExitApp runs before the handle exists, Close is skipped
            // and OnLoad closes the form on seeing _exiting.
            GpsService.Close();
            if (IsHandleCreated)
                Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // An expired trial ends the program before it is shown.
            if (_exiting)
                Close();
            else
            {
                GpsService.Open(); // Its events come through the form's handle, which now exists.
                UpdateCommands();
                RedrawAll(); // The diagram drawn before the handle existed could not be shown.
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // After the Exit item has already run ExitApp, _exiting makes this call return at
            // once.
            ExitApp();
            base.OnClosed(e);
        }
    }
}
