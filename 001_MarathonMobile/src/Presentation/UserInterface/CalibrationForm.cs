/*
 * Lets the user choose where a sprint's calibration comes from (a custom value, the track default
 * or the application default) and adjust a percentage on a track bar. The constructor loads the
 * saved setting from the calibration service into the controls. Each radio change then updates the
 * checkboxes, reloads the bar from the chosen source and rewrites the status label. After the
 * dialog closes with OK or Cancel, callers read CalibrationSetting, SetAsTrackDefault and
 * SetAsApplicationDefault.
 */
using System;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public partial class CalibrationForm : Form
    {
        private readonly CalibrationService _calibrationService;
        private readonly Sprint _currentSprint;
        private readonly Mobile.Model.Track _currentTrack;
        /// <summary>
        /// DisableControls can force this checkbox on and lock it when the track default is
        /// selected, so the caller sees true in that case.
        /// </summary>
        public bool SetAsTrackDefault { 
            get { return cbxTrackDefault.Checked; } 
        }
        public bool SetAsApplicationDefault
        {
            get { return cbxAppDefault.Checked; }
        }
        private readonly FormatService _formatService;
        /// <summary>
        /// The getter checks the custom radio first, then the track radio, and reports Application
        /// if neither is checked. The setter clears all three radios first so that exactly one ends
        /// up checked. Any value other than Custom or Track selects the application radio.
        /// </summary>
        private CalibrationEnum CalibrateWith
        {
            get
            {
                if (rbUseCustom.Checked) return CalibrationEnum.Custom;
                if (rbUseTrackDefault.Checked) return CalibrationEnum.Track;
                return CalibrationEnum.Application;
            }
            set
            {
                rbUseCustom.Checked = false;
                rbUseAppDefault.Checked = false;
                rbUseTrackDefault.Checked = false;

                if (value == CalibrationEnum.Custom)
                {
                    rbUseCustom.Checked = true;
                }
                else if (value == CalibrationEnum.Track)
                {
                    rbUseTrackDefault.Checked = true;
                }
                else
                {
                    rbUseAppDefault.Checked = true;
                }
            }
        }
        /// <summary>
        /// Maps the track-bar offset to a multiplier. For example, a bar value of 5 gives 1.05. The
        /// bar range of -10 to 25 covers 0.90 to 1.25.
        /// </summary>
        private double CalibrationPercentage
        {
            get { return 1 + (tbModifier.Value / 100.0); }
            // Convert.ToInt32 rounds rather than truncates. For 1.07, the expression (1.07 - 1) *
            // 100 comes out slightly above 7 and yields 7, and a result just under 7 would also
            // round to 7.
            set { tbModifier.Value = Convert.ToInt32((value - 1) * 100); }
        }

        public CalibrationSettings CalibrationSetting
        {
            // A new CalibrationSettings is built from the current control state on every read.
            get { return new CalibrationSettings(CalibrationPercentage, CalibrateWith); }
            private set
            {
                CalibrationPercentage = value.CalibrationValue;
                CalibrateWith = value.CalibrateWith;
            }
        }
        /// <summary>
        /// Event handlers are wired before InitializeControlValues. Because of this, the radio
        /// change made while loading the saved setting runs the same refresh path that user clicks
        /// do.
        /// </summary>
        public CalibrationForm(CalibrationService calibrationService, Sprint currentSprint, Mobile.Model.Track currentTrack)
        {
            // The wait cursor stays up through control creation and loading and is reset in
            // OnLoad.
            Cursor.Current = Cursors.WaitCursor;
            _calibrationService = calibrationService;
            _currentSprint = currentSprint;
            _currentTrack = currentTrack;
            InitializeComponent();
            InitializeLocalization();
            _formatService = new FormatService(Global.Settings);
            miOk.Click += miOk_Click;
            miCancel.Click += miCancel_Click;
            rbUseCustom.CheckedChanged += rb_CheckedChanged;
            rbUseTrackDefault.CheckedChanged += rb_CheckedChanged;
            rbUseAppDefault.CheckedChanged += rb_CheckedChanged;
            tbModifier.ValueChanged += tbModifier_ValueChanged;

            InitializeControlValues();
            // Called explicitly so the label is filled even if loading changed no radio state.
            UpdateTrackBarDescription();
        }
        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }
        private void InitializeControlValues()
        {
            // With no sprint, Guid.Empty is passed as the id.
            Guid id = Guid.Empty;
            if (_currentSprint != null) id = _currentSprint.Id;

            CalibrationSetting = _calibrationService.Get(id, _currentTrack, false);
        }
        /// <summary>
        /// Shows the percentage and the sprint distance scaled by it. For example, a raw distance
        /// of 5000 with a bar value of 4 gives 104 and 5200. With no sprint, the distance is 0.
        /// </summary>
        private void UpdateTrackBarDescription()
        {
            int actualPercentage = 100 + tbModifier.Value;
            double calibratedSprintDistance = 0;
            if (_currentSprint != null)
                calibratedSprintDistance = _currentSprint.RawDistance * actualPercentage / 100.0;
            string formattedDistance = string.Format(_formatService.DistanceFormatProvider, "{0:###S}",
                                                     calibratedSprintDistance);
            string calibrationStatus;
            switch (CalibrateWith)
            {
                case CalibrationEnum.Custom:
                    calibrationStatus = MiscFormResources.CalibrationStatusSprint;
                    break;
                case CalibrationEnum.Track:
                    calibrationStatus = MiscFormResources.CalibrationStatusTrack;
                    break;
                default:
                    calibrationStatus = MiscFormResources.CalibrationStatusApplication;
                    break;
            }
            // The chosen resource string receives the percentage as argument 0 and the formatted
            // distance as argument 1.
            lblSprintCalibrationStatus.Text = string.Format(calibrationStatus, actualPercentage, formattedDistance);
        }
        private void tbModifier_ValueChanged(object sender, EventArgs e)
        {
            UpdateTrackBarDescription();
        }
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            DisableControls();
            SetTrackBarValue();
            UpdateTrackBarDescription();
        }
        /// <summary>
        /// Loads the bar from the selected source. The custom source uses the service's current
        /// setting value.
        /// </summary>
        private void SetTrackBarValue()
        {
            if (rbUseTrackDefault.Checked)
            {
                CalibrationPercentage = GetTrackFromSprintOrCurrentTrack().CalibrationSettings.CalibrationValue;
            }
            else if (rbUseAppDefault.Checked)
            {
                CalibrationPercentage = Global.Settings.CalibrationValue;
            }
            else
            {
                CalibrationPercentage = _calibrationService.GetCurrentSettingValue();
            }
        }
        private void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void miOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Keeps the checkboxes consistent with the chosen source. The track source forces "set as
        /// track default" on and locks it. The application source forces "set as app default" on
        /// and locks it, and clears the track checkbox. The custom source leaves both unchecked and
        /// enabled where allowed. The track radio is disabled when no track can be found.
        /// </summary>
        private void DisableControls()
        {
            if (GetTrackFromSprintOrCurrentTrack() == null) rbUseTrackDefault.Enabled = false;

            if (rbUseTrackDefault.Checked)
            {
                cbxTrackDefault.Checked = false;
                cbxTrackDefault.Enabled = false;
                cbxTrackDefault.Checked = true;
                cbxTrackDefault.Enabled = false;
            }
            else
            {
                cbxAppDefault.Enabled = true;
                // Prevents ticking the track-default checkbox when no track is available.
                cbxTrackDefault.Enabled = rbUseTrackDefault.Enabled;
                cbxTrackDefault.Checked = false;
            }
            if (rbUseAppDefault.Checked)
            {
                cbxTrackDefault.Checked = false;
                cbxTrackDefault.Enabled = false;
                cbxAppDefault.Checked = true;
                cbxAppDefault.Enabled = false;
            }
            else
            {
                // Without this guard, the track checkbox locked in the first branch would be
                // re-enabled.
                if (!rbUseTrackDefault.Checked)
                {
                    cbxTrackDefault.Enabled = rbUseTrackDefault.Enabled;
                }
                cbxAppDefault.Checked = false;
                cbxAppDefault.Enabled = true;
            }
        }
        private void InitializeLocalization()
        {
            Text = MiscFormResources.CalibrationTitle;
            rbUseCustom.Text = MiscFormResources.UseCustomSprintCalibration;
            rbUseTrackDefault.Text = MiscFormResources.UseTrackDefault;
            rbUseAppDefault.Text = MiscFormResources.UseAppDefault;
            cbxAppDefault.Text = MiscFormResources.SetAsAppDefault;
            cbxTrackDefault.Text = MiscFormResources.SetAsTrackDefault;
            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;
        }
        /// <summary>
        /// Looks up the sprint's track through a new XmlRepository. It falls back to _currentTrack
        /// when there is no sprint or the lookup gives null, and returns null if both are absent.
        /// </summary>
        private Mobile.Model.Track GetTrackFromSprintOrCurrentTrack()
        {
            var repo = new XmlRepository();
            Mobile.Model.Track track = _currentSprint != null ? repo.GetTrack(_currentSprint.Id) : null;
            return track ?? _currentTrack;
        }
    }
}
