using System;
using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserInterface
{
    /// <summary>
    /// Represents the power management settings form.
    /// </summary>
    public partial class PowerManagementForm : Form
    {
#pragma warning disable 1591
        public PowerManagementForm()
        {
            // The wait cursor covers component setup and localization; OnLoad restores it once the
            // form is ready.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();
            // Localized texts replace the designer defaults, so this must run after
            // InitializeComponent.
            SetLocalization();
            SetControlValues();
        }

        private void SetControlValues()
        {
            cbxKeepAlive.Checked = Global.Settings.KeepGpsAlive;
            cbxScreenOn.Checked = Global.Settings.KeepScreenOn;
            cbxKeepSpeekerAlive.Checked = Global.Settings.KeepSpeakerAlive;
            cbxPreventUnattended.Checked = Global.Settings.PreventUnattendedMode;
        }

        private void SetLocalization()
        {
            cbxKeepAlive.Text = MiscFormResources.PowerManagement_KeepGpsAlive;
            cbxKeepSpeekerAlive.Text = MiscFormResources.PowerManagement_KeepSpeakerAlive;
            cbxScreenOn.Text = MiscFormResources.PowerManagement_KeepScreenOn;
            cbxPreventUnattended.Text = MiscFormResources.PowerManagement_PreventUnattendedMode;
            txtDescription.Text = string.Join("\r\n\r\n", new[]
            {
                MiscFormResources.PowerManagement_Description_KeepGpsOn,
                MiscFormResources.PowerManagement_Description_KeepSpeakerOn,
                MiscFormResources.PowerManagement_Description_KeepScreenOn,
                MiscFormResources.PowerManagement_Description_PreventUnattended
            });

            Text = MiscFormResources.PowerManagement_Title;

            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;
        }

        /// <summary>
        /// Overrides the <see cref="Form.OnLoad(System.EventArgs)"/> method.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        private void miCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void miOk_Click(object sender, System.EventArgs e)
        {
            // Turning the GPS keep-alive off needs confirmation, and No is the default button.
            // Answering No checks the box again and leaves the form open, because DialogResult
            // stays unset.
            if (!cbxKeepAlive.Checked &&
                MessageBox.Show(
                MiscFormResources.PowerManagement_ConfirmMessage, MiscFormResources.PowerManagement_ConfirmTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                cbxKeepAlive.Checked = true;

                return;
            }

            // Returns Yes rather than OK, so callers must test for DialogResult.Yes.
            DialogResult = DialogResult.Yes;
        }
#pragma warning restore 1591

        /// <summary>
        /// Gets whether or not to keep the GPS on in standby mode.
        /// </summary>
        public bool KeepAlive
        {
            // These properties read the check boxes directly, so read them after the dialog closes
            // and before it is disposed.
            get { return cbxKeepAlive.Checked; }
        }

        /// <summary>
        /// Gets whether or not to keep the screen on.
        /// </summary>
        public bool KeepScreenOn
        {
            get { return cbxScreenOn.Checked; }
        }

        /// <summary>
        /// Gets whether or not to keep the speaker on in standby mode.
        /// </summary>
        public bool KeepSpeakerAlive
        {
            get { return cbxKeepSpeekerAlive.Checked; }
        }

        /// <summary>
        /// Gets whether or not to prevent unattended mode (or "Sleep mode").
        /// </summary>
        public bool PreventUnattendedMode
        {
            get { return cbxPreventUnattended.Checked; }
        }
    }
}
