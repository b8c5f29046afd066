using System;
using System.Windows.Forms;

using Marathon.Mobile.Model;
using Marathon.Mobile.Services;
using SensorServices = Marathon.Mobile.Services.SensorServices;

namespace Marathon.Mobile.Presentation.UserInterface
{
    /// <summary>
    /// Form to configure sensors.
    /// </summary>
    public partial class SensorsForm : Form
    {
        public SensorsForm()
        {
            // The wait cursor covers construction and is only reset to the default in OnLoad.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            // Must run before SetControlValues, because a value can only be selected once it is in
            // the list.
            PopulateControls();
            SetControlValues();
            InitalizeLocalization();
            miSave.Click += miSave_Click;
            miCancel.Click += miCancel_Click;
        }

        /// <summary>
        /// Populate combo boxes
        /// </summary>
        void PopulateControls()
        {
            // Only 2 to 7 shakes are offered. A stored count outside this range leaves the box
            // with no selection, and Settings then keeps the stored count.
            cbxShakes.Items.Add(2);
            cbxShakes.Items.Add(3);
            cbxShakes.Items.Add(4);
            cbxShakes.Items.Add(5);
            cbxShakes.Items.Add(6);
            cbxShakes.Items.Add(7);

            cbxAxis.Items.Add(SensorServices.Axis.X);
            cbxAxis.Items.Add(SensorServices.Axis.Y);
            cbxAxis.Items.Add(SensorServices.Axis.Z);
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        /// <summary>
        /// Sets control value(s) to the values that are present in the settings.
        /// </summary>
        void SetControlValues()
        {
            SensorsSettings settings = Global.Settings.Sensors;

            cbxTriggerOnShake.Checked = settings.AnnounceOnShake;

            if (cbxShakes.Items.Contains(settings.NrOfShakes))
            {
                cbxShakes.SelectedItem = settings.NrOfShakes;
            }

            // The stored axis is selected directly. All three axis values are always listed.
            cbxAxis.SelectedItem = settings.Axis;

            // Clamps the stored force into the track bar range (3 to 25 in the designer), because
            // Value cannot be set outside it. A stored 30 becomes 25 and a stored 1 becomes 3.
            var force = Math.Min(tbForce.Maximum, settings.Force);
            force = Math.Max(tbForce.Minimum, force);
            tbForce.Value = force;
        }

        /// <summary>
        /// Initializes the localization.
        /// </summary>
        void InitalizeLocalization()
        {
            Text = MiscFormResources.Sensors;
            cbxTriggerOnShake.Text = MiscFormResources.Sensors_TriggerOnShake;
            lblAxis.Text = MiscFormResources.Sensors_Axis;
            lblNrOfShakes.Text = MiscFormResources.Sensors_NrOfShakes;
            lblForce.Text = MiscFormResources.Sensors_RequiredForce;
            
            miSave.Text = MenuResources.Save;
            miCancel.Text = MenuResources.Cancel;
        }

        /// <summary>
        /// Handles the Click event of the miCancel control.
        /// </summary>
        void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the miSave control.
        /// </summary>
        void miSave_Click(object sender, EventArgs e)
        {
            // Save closes with DialogResult.Yes, not OK, so a caller that compares against OK sees
            // it as not saved.
            DialogResult = System.Windows.Forms.DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        public SensorsSettings Settings
        {
            get
            {
                // Builds a new settings object from the controls on every read. Global.Settings is
                // left as it is.
                return new SensorsSettings
                {
                    NrOfShakes = cbxShakes.SelectedItem is int ? (int)cbxShakes.SelectedItem : Global.Settings.Sensors.NrOfShakes,
                    Force = tbForce.Value,
                    AnnounceOnShake = cbxTriggerOnShake.Checked,
                    Axis = (SensorServices.Axis)cbxAxis.SelectedItem
                };
            }
        }
    }
}
