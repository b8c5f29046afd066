/*
 * Edits an interval announcement setup: an enable checkbox, sliders for warmup, workout and rest
 * minutes, and two sound drop-downs filled from AnnouncementForm.GetAvailableSounds. The
 * constructor builds the controls, fills the drop-downs and relabels each slider with its minute
 * count whenever it moves. SetControlValues loads a settings object into the controls and only
 * then subscribes the drop-downs to play the chosen sound, so the initial selection plays nothing.
 * Settings reads the current control values back into a new object.
 */
using System;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.AnnouncementServices;
using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserControls
{
    /// <summary>
    /// Represents a control that can update <see cref="IntervalAnnouncementSettings"/>.
    /// </summary>
    public partial class IntervalAnnouncementControl : UserControl
    {
#pragma warning disable 1591
        /// <summary>
        /// Order matters: the drop-downs need their items before anything selects them, and
        /// localization must follow InitializeComponent so it replaces the designer texts.
        /// </summary>
        public IntervalAnnouncementControl()
        {
            InitializeComponent();
            PopulateDropDowns();
            InitializeLocalization();
            
            tbRest.ValueChanged += UpdateDescriptions;
            tbWorkout.ValueChanged += UpdateDescriptions;
            tbWarmup.ValueChanged += UpdateDescriptions;

            // Called directly once so the labels show the starting values (warmup 0, workout 1,
            // rest 1 minutes) instead of the designer placeholders.
            UpdateDescriptions(this, EventArgs.Empty);
        }

        private void InitializeLocalization()
        {
            cbxInterval.Text = MiscFormResources.AnnouncementIntervalDescription;
        }

        /// <summary>
        /// Previews the newly chosen sound; both sound drop-downs share this handler, so the sender
        /// tells which one changed.
        /// </summary>
        private void ddlSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ddl = sender as ComboBox;
            if(ddl != null)
                AnnouncementServiceManager.PlayWindowsSound(Convert.ToString(ddl.SelectedItem));

        }

        /// <summary>
        /// Each resource string is a format pattern that receives the slider value as its only
        /// argument.
        /// </summary>
        private void UpdateDescriptions(object sender, EventArgs e)
        {
            lblWarmup.Text = string.Format(MiscFormResources.AnnouncementIntervalWarmup, tbWarmup.Value);
            lblWorkout.Text = string.Format(MiscFormResources.AnnouncementIntervalWorkout, tbWorkout.Value);
            lblRest.Text = string.Format(MiscFormResources.AnnouncementIntervalRest, tbRest.Value);
        }

        private void PopulateDropDowns()
        {
            PopulateSoundDropDown(ddlRestSound);
            PopulateSoundDropDown(ddlWorkoutSound);
        }

        /// <summary>
        /// Appends every available sound name, so each drop-down must be filled only once.
        /// </summary>
        private void PopulateSoundDropDown(ComboBox ddl)
        {
            foreach (var availableSound in AnnouncementForm.GetAvailableSounds())
            {
                ddl.Items.Add(availableSound);
            }
        }

        /// <summary>
        /// Sets the values of the controls to the specified <see cref="IntervalAnnouncementSettings"/>.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public void SetControlValues(IntervalAnnouncementSettings settings)
        {
            cbxInterval.Checked = settings.Enabled;
            // Out-of-range minutes are skipped, because a TrackBar throws on values outside
            // Minimum to Maximum; the slider keeps its previous value, e.g. WorkoutMins 0 is below
            // the workout minimum of 1 and is ignored.
            if(settings.RestMins >= tbRest.Minimum && settings.RestMins <= tbRest.Maximum)
                tbRest.Value = settings.RestMins;
            if(settings.WorkoutMins >= tbWorkout.Minimum && settings.WorkoutMins <= tbWorkout.Maximum)
                tbWorkout.Value = settings.WorkoutMins;
            if (settings.WarmupMins >= tbWarmup.Minimum && settings.WarmupMins <= tbWarmup.Maximum)
                tbWarmup.Value = settings.WarmupMins;
            // A stored name that isn't among the items selects nothing, leaving SelectedItem null
            // on the first load for the fallback below.
            ddlRestSound.SelectedItem = settings.RestSound;
            ddlWorkoutSound.SelectedItem = settings.WorkoutSound;

            // The fallback uses sounds[0], so the sound list must hold at least one entry.
            var sounds = AnnouncementForm.GetAvailableSounds();
            if(ddlRestSound.SelectedItem == null)
                ddlRestSound.SelectedItem = sounds[0];

            if (ddlWorkoutSound.SelectedItem == null)
                ddlWorkoutSound.SelectedItem = sounds[0];

            // Subscribing only after the selections are made keeps them from playing a sound.
            ddlRestSound.SelectedIndexChanged += ddlSound_SelectedIndexChanged;
            ddlWorkoutSound.SelectedIndexChanged += ddlSound_SelectedIndexChanged;
        }

        /// <summary>
        /// Gets the settings of the control.
        /// </summary>
        public IntervalAnnouncementSettings Settings
        {
            get
            {
                // Builds a new object on each read; Convert.ToString turns a null selection into
                // an empty string.
                return new IntervalAnnouncementSettings()
                           {
                               Enabled = cbxInterval.Checked,
                               RestMins = tbRest.Value,
                               RestSound = Convert.ToString(ddlRestSound.SelectedItem),
                               WorkoutMins = tbWorkout.Value,
                               WorkoutSound = Convert.ToString(ddlWorkoutSound.SelectedItem),
                               WarmupMins = tbWarmup.Value
                           };
            }
        }

        /// <summary>
        /// Sets whether or not the interval option is selected.
        /// </summary>
        public bool Selected
        {
            set { cbxInterval.Checked = value; }
        }
#pragma warning restore 1591
    }
}
