/*
 * Lets the user edit the announcement settings. The dropdowns are filled from the announcement
 * service manager, from the .wav files in \Windows and from a fixed list of modes, and the
 * controls are then loaded from Global.Settings.Announcements. The constructor order matters.
 * Languages are filled before voices because the voice list depends on the selected language, and
 * both lists are filled before SetControlValues so that stored selections can be found. Event
 * handlers are attached last, so loading the values does not trigger a mode change or a voice
 * reload. The Settings property builds a new AnnouncementSettings from the current control state,
 * and Save or Cancel close the form with DialogResult.Yes or DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services.AnnouncementServices;
using Marathon.Mobile.Presentation.UserControls;

namespace Marathon.Mobile.Presentation.UserInterface
{
    using Resources = Marathon.Mobile.Presentation.UserInterface;

    public partial class AnnouncementForm : Form 
    {
        private readonly AnnouncementServiceManager _manager;

        public AnnouncementForm()
        {
            // The wait cursor stays on while the dropdowns are filled and is reset to the default
            // in OnLoad.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            // The manager must exist before the language, voice and test calls below, which all go
            // through it.
            _manager = new AnnouncementServiceManager();
            InitializeLanguagesDropdown();
            PopulateVoiceDropdown();
            PopulateModeDropdown();
            PopulateGpsFixSoundDropDown();
            SetControlValues();
            InitalizeLocalization();
            // Handlers are attached only after the values are set, so assigning SelectedItem or
            // SelectedValue during setup does not reload the voices or push the mode to the
            // controls again.
            cbxLanguage.SelectedIndexChanged += cbxLanguage_SelectedIndexChanged;
            cbxMode.SelectedIndexChanged += cbxMode_SelectedIndexChanged;
            miSave.Click += miSave_Click;
            miCancel.Click += miCancel_Click;
            btnToggle.Click += btnToggle_Click;
            btnConfigureGoalTime.Click += btnConfigureGoalTime_Click;
        }

        /// <summary>
        /// Invokes event to open goaltimer form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnConfigureGoalTime_Click(object sender, EventArgs e)
        {
            // If no handler is subscribed, the click does nothing; opening the goal-time form is
            // left to whoever subscribes.
            if (ShowGoalTimeForm != null)
            {
                ShowGoalTimeForm(this, EventArgs.Empty);
            }
        }

        void cbxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeAnnouncementMode();
        }

        /// <summary>
        /// Event for showing of Goaltimer form
        /// </summary>
        public event EventHandler ShowGoalTimeForm;
        

        private void ChangeAnnouncementMode()
        {
            // SelectedValue is the AnnouncementMode enum because ValueMember is bound to the
            // "Value" of each KeyValuePair in PopulateModeDropdown.
            AnnouncementMode mode = (AnnouncementMode)cbxMode.SelectedValue;

            // Only the form's direct child controls that are AnnouncementControl instances get the
            // new mode; a control placed inside one of the panels would not be reached.
            foreach (Control c in Controls)
            {
                AnnouncementControl ctl = c as AnnouncementControl;
                if(ctl != null)
                {
                    ctl.ChangeAnnouncementMode(mode);
                }
            }
        }

        private void PopulateModeDropdown()
        {
            cbxMode.Items.Clear();
            // The localized Key text is shown, and the enum Value is what SelectedValue returns to
            // SetControlValues, Settings and ChangeAnnouncementMode.
            cbxMode.DisplayMember = "Key";
            cbxMode.ValueMember = "Value";
            cbxMode.DataSource = new []
                {
                    new KeyValuePair<string, AnnouncementMode>(Resources.MiscFormResources.Time, AnnouncementMode.Time),
                    new KeyValuePair<string, AnnouncementMode>(Resources.MiscFormResources.Distance, AnnouncementMode.Distance)
                };
        }

        private void btnToggle_Click(object sender, EventArgs e)
        {
            // The button's current text serves as the toggle state. If it equals the Select All
            // resource, all six announcement controls are selected and the text flips to Select
            // None; any other text takes the deselect branch.
            if (btnToggle.Text == Resources.MiscFormResources.AnnouncementForm_SelectAll)
            {
                btnToggle.Text = Resources.MiscFormResources.AnnouncementForm_SelectNone;
                announceComparation.Selected = true;
                announceLeft.Selected = true;
                announceSpeed.Selected = true;
                announceTimeAndDistance.Selected = true;
                announcePercentage.Selected = true;
                announceInterval.Selected = true;
            }
            else
            {
                btnToggle.Text = Resources.MiscFormResources.AnnouncementForm_SelectAll;
                announceComparation.Selected = false;
                announceLeft.Selected = false;
                announceSpeed.Selected = false;
                announceTimeAndDistance.Selected = false;
                announceInterval.Selected = false;
                announcePercentage.Selected = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        void cbxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateVoiceDropdown();
        }

        private void InitializeLanguagesDropdown()
        {
            // The languages come from the manager in the order it returns them.
            foreach (string language in _manager.GetLanguages())
            {
                cbxLanguage.Items.Add(language);
            }

            // The preference order is the saved language, then the current culture, then "en-US".
            // If none of these is in the list, nothing is selected and the voice dropdown stays
            // empty.
            if (cbxLanguage.Items.Contains(Global.Settings.Announcements.Language))
            {
                cbxLanguage.SelectedItem = Global.Settings.Announcements.Language;
            }
            else if (cbxLanguage.Items.Contains(Global.CurrentCulture))
            {
                cbxLanguage.SelectedItem = Global.CurrentCulture;
            }
            else if (cbxLanguage.Items.Contains("en-US"))
            {
                cbxLanguage.SelectedItem = "en-US";
            }
        }

        private void PopulateVoiceDropdown()
        {
            // Without a selected language the existing voice list is left unchanged.
            if (cbxLanguage.SelectedItem != null)
            {
                IEnumerable<string> voices = _manager.GetVoices(cbxLanguage.SelectedItem.ToString());

                // A message is shown when no voices are found, but the list is still cleared
                // below, so stale voices from the previous language do not remain.
                if (voices.Count() == 0)
                {
                    MessageBox.Show(Resources.MiscFormResources.NoVoicesFound);
                }

                cbxVoice.Items.Clear();
                foreach (string voice in voices)
                {
                    cbxVoice.Items.Add(voice);
                }

                if (cbxVoice.Items.Count > 0)
                {
                    // The first voice is a default choice; SetControlValues replaces it with the
                    // saved voice when that voice is in the list.
                    cbxVoice.SelectedIndex = 0;
                }
            }
        }

        private void SetControlValues()
        {
            var settings = Global.Settings.Announcements;

            // The mode is set on the dropdown and also on each control directly, because the mode
            // handler is not attached yet.
            cbxMode.SelectedValue = settings.Mode;
            announceComparation.ChangeAnnouncementMode(settings.Mode);
            announceComparation.Selected = settings.GoalEnabled;
            announceComparation.Value = settings.GoalInterval;
            announceLeft.ChangeAnnouncementMode(settings.Mode);
            announceLeft.Selected = settings.LeftEnabled;
            announceLeft.Value = settings.LeftInterval;
            announceSpeed.ChangeAnnouncementMode(settings.Mode);
            announceSpeed.Selected = settings.SpeedEnabled;
            announceSpeed.Value = settings.SpeedInterval;
            announceTimeAndDistance.ChangeAnnouncementMode(settings.Mode);
            announceTimeAndDistance.Selected = settings.TimeAndDistanceEnabled;
            announceTimeAndDistance.Value = settings.TimeAndDistanceInterval;

            // If our preferred fix sound is available, select it and enable playing it.

            var fixSound = Global.Settings.Announcements.GpsFixSound;
            // The GPS-fix checkbox is ticked only when the stored sound name matches one of the
            // .wav files found. Otherwise the checkbox stays unchecked and no sound is selected.
            if (cbPlayOnFix.Items.Contains(fixSound))
            {
                cbPlayOnFix.SelectedItem = fixSound;
                cbxPlayOnFix.Checked = true;
            }

            if (cbxVoice.Items.Contains(Global.Settings.Announcements.Voice))
            {
                cbxVoice.SelectedItem = Global.Settings.Announcements.Voice;
            }

            cbxExcludeSeconds.Checked = Global.Settings.Announcements.ExcludeSeconds;
            cbxIncreaseDecimalDetails.Checked = Global.Settings.Announcements.HighDecimalDetails;

            // When no interval or percentage settings are stored, the controls are loaded with the
            // defaults from each settings class.
            announceInterval.SetControlValues(settings.Interval ?? IntervalAnnouncementSettings.Default);
            announcePercentage.SetControlValues(settings.Percentage ?? PercentageAnnouncementSettings.Default);

            cbxVoice.Focus();
        }

        private void InitalizeLocalization()
        {
            Text = Resources.MiscFormResources.AnnouncementFormTitle;
            announceLeft.CheckBoxText = Resources.MiscFormResources.AnnouncementLeft;
            announceComparation.CheckBoxText = Resources.MiscFormResources.AnnouncementGoalComparation;
            announceSpeed.CheckBoxText = Resources.MiscFormResources.AnnouncementSpeed;
            announceTimeAndDistance.CheckBoxText = Resources.MiscFormResources.AnnouncementTimeAndDistance;
            lblBasedOn.Text = Resources.MiscFormResources.AnnouncementBasedOn;
            btnConfigureGoalTime.Text = Resources.MiscFormResources.AnnouncementConfDistTimeGoal;
            btnToggle.Text = Resources.MiscFormResources.AnnouncementForm_SelectAll;
            // The toggle's starting text reflects the loaded values. For example, if the goal,
            // left, speed and time-and-distance announcements are all enabled, the button shows
            // Select None.
            if (AllSelected())
            {
                btnToggle.Text = Resources.MiscFormResources.AnnouncementForm_SelectNone;
            }
            btnTest.Text = Resources.MiscFormResources.TestVoiceButton;
            lblVoice.Text = Resources.MiscFormResources.Voice;
            lblLanguage.Text = Resources.MiscFormResources.Language;
            cbxPlayOnFix.Text = Resources.MiscFormResources.PlayOnFix;
            cbxExcludeSeconds.Text = Resources.MiscFormResources.AnnouncementFormExcludeSeconds;
            cbxIncreaseDecimalDetails.Text = Resources.MiscFormResources.AnnouncementFormIncreaseDecimalDetails;
            miSave.Text = Resources.MenuResources.Save;
            miCancel.Text = Resources.MenuResources.Cancel;
        }

        private bool AllSelected()
        {
            // Only these four controls are combined with &=. The percentage and interval controls
            // do not affect the result, although the toggle sets all six.
            bool sel = announceComparation.Selected;
            sel &= announceLeft.Selected;
            sel &= announceSpeed.Selected;
            sel &= announceTimeAndDistance.Selected;
            return sel;
        }

        private void PopulateGpsFixSoundDropDown()
        {
            var sounds = GetAvailableSounds();

            foreach(var sound in sounds)
            {
                cbPlayOnFix.Items.Add(sound);
            }
        }

        /**
         * Reads all filenames in the \Windows directory and returns a list of all .wav filenames without extension.
         *
         * @return	Returns an array of all .wav filenames in the \Windows directory.
         */
        public static string[] GetAvailableSounds() {
            // Locate sounds.
            var filenames = System.IO.Directory.GetFiles("\\Windows", "*.wav");

            // Each full path is replaced in place by its bare name, so "\Windows\alarm1.wav"
            // becomes "alarm1", which is the form compared against GpsFixSound.
            for (var i = 0; i < filenames.Length; i++)
            {
                filenames[i] = System.IO.Path.GetFileNameWithoutExtension(filenames[i]);
            }

            return filenames;
        }

        void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void miSave_Click(object sender, EventArgs e)
        {
            // The evaluation short-circuits. The form saves without asking if the interval
            // announcement is off or if at most one announcement is enabled. Otherwise a Yes/No
            // question is shown, and the form saves unless the answer is No. For example, interval
            // plus speed gives a count of 2, so the question appears.
            if (!announceInterval.Settings.Enabled || GetNumberOfEnabledAnnouncements() <= 1 || MessageBox.Show(Resources.MiscFormResources.IntervalOtherAnnouncements, Resources.MiscFormResources.Information, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.No)
            {
                DialogResult = DialogResult.Yes;
                Close();
            }
        }

        private int GetNumberOfEnabledAnnouncements()
        {
            int numEnabledAnnouncements = 0;

            // Settings builds a new object on each read, so it is read once here. The count
            // includes the interval announcement itself, so a count of 1 means the interval
            // announcement is the only one enabled.
            var settings = Settings;
            numEnabledAnnouncements += settings.GoalEnabled ? 1 : 0;
            numEnabledAnnouncements += settings.LeftEnabled ? 1 : 0;
            numEnabledAnnouncements += settings.SpeedEnabled ? 1 : 0;
            numEnabledAnnouncements += settings.TimeAndDistanceEnabled ? 1 : 0;
            numEnabledAnnouncements += settings.Percentage.Enabled ? 1 : 0;
            numEnabledAnnouncements += settings.Interval.Enabled ? 1 : 0;

            return numEnabledAnnouncements;
        }

        /// <summary>
        /// Gets the Settings
        /// </summary>
        public AnnouncementSettings Settings
        {
            get
            {
                // The object is built from the current control state, not from the saved global
                // settings, so it reflects unsaved edits.
                var settings = new AnnouncementSettings();

                settings.GoalEnabled = announceComparation.Selected;
                settings.GoalInterval = announceComparation.Value;
                settings.LeftEnabled = announceLeft.Selected;
                settings.LeftInterval = announceLeft.Value;
                settings.SpeedEnabled = announceSpeed.Selected;
                settings.SpeedInterval = announceSpeed.Value;
                settings.TimeAndDistanceEnabled = announceTimeAndDistance.Selected;
                settings.TimeAndDistanceInterval = announceTimeAndDistance.Value;
                settings.Mode = (AnnouncementMode)cbxMode.SelectedValue;
                // Convert.ToString turns a null selection into an empty string rather than
                // throwing.
                settings.Voice = Convert.ToString(cbxVoice.SelectedItem);
                settings.Language = Convert.ToString(cbxLanguage.SelectedItem);
                settings.ExcludeSeconds = cbxExcludeSeconds.Checked;
                settings.HighDecimalDetails = cbxIncreaseDecimalDetails.Checked;
                // An empty string is stored when play-on-fix is unchecked, even if a sound is
                // selected in the dropdown.
                settings.GpsFixSound = cbxPlayOnFix.Checked
                    ? Convert.ToString(cbPlayOnFix.SelectedItem)
                    : string.Empty;
                settings.Interval = announceInterval.Settings;
                settings.Percentage = announcePercentage.Settings;

                return settings;
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // The test uses the language and voice currently selected, which may not have been
            // saved yet.
            _manager.PlayTestMessage(Convert.ToString(cbxLanguage.SelectedItem), Convert.ToString(cbxVoice.SelectedItem));
        }
    }
}
