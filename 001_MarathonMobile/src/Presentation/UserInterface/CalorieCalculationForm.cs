using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public partial class CalorieCalculationForm : Form
    {
        #region Fields

        /// <summary>
        /// The sprint
        /// </summary>
        private readonly Sprint _sprint;

        #endregion

        #region Instance Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="CalorieCalculationForm"/> class.
        /// </summary>
        public CalorieCalculationForm(Sprint sprint)
        {
            // Stored first, because SetWeightLabel reads the sprint weight.
            _sprint = sprint;

            // Show wait cursor.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();
            InitializeLocalization();

            cbxEnableCalorieCalculation.Checked = Global.Settings.EnableCalorieCalculation;
            // The unit list and weight text must both be filled before SetWeightLabel runs below.
            // It reads the selected unit and parses the weight text.
            InitUnitDropDown();
            InitWeightValue();

            // The current-result panel is shown only when the sprint has recorded nodes.
            pnlCurrentResult.Visible = _sprint.NumberOfNodes > 0;
            if (_sprint.NumberOfNodes > 0)
            {
                SetWeightLabel();

                //if there is a selected result and has no weight, prefill the resetcheckbox
                if (_sprint.Weight == 0)
                {
                    // A zero sprint weight preselects reset, so the current weight is offered in
                    // its place.
                    cbxResetResultWeight.Checked = true;
                    SetWeightLabel();
                }

                // Handlers are attached after the initial values are set, so setup does not re-run
                // SetWeightLabel. Without nodes they are never attached and the label is never
                // updated.
                cbxWeightUnit.SelectedIndexChanged += cbxWeightUnit_SelectedIndexChanged;
                txtWeight.TextChanged += txtWeight_TextChanged;
                cbxResetResultWeight.CheckStateChanged += cbxResetResultWeight_CheckStateChanged;
            }

            // Wire up event handlers.
            miOk.Click += miOk_Click;
            miCancel.Click += miCancel_Click;

            // Show normal cursor.
            Cursor.Current = Cursors.Default;
        }

        void cbxResetResultWeight_CheckStateChanged(object sender, EventArgs e)
        {
            SetWeightLabel();
        }

        void txtWeight_TextChanged(object sender, EventArgs e)
        {
            SetWeightLabel();
        }

        void cbxWeightUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetWeightLabel();
        }

        /// <summary>
        /// Init the weight value
        /// </summary>
        private void InitWeightValue()
        {
            // Settings hold the weight in grams. It is shown in the stored unit with two decimals.
            txtWeight.Text = WeightHelper.FromGrams(Global.Settings.WeightInGrams, Global.Settings.WeightUnit).ToString("0.00");
            txtWeight.Focus();

        }

        /// <summary>
        /// init the unit drop down 
        /// including left over settings
        /// </summary>
        private void InitUnitDropDown()
        {
            // Each item is a pair: the localized name is shown and SelectedValue returns the
            // WeightUnit.
            cbxWeightUnit.DisplayMember = "Key";
            cbxWeightUnit.ValueMember = "Value";

            cbxWeightUnit.DataSource = new List<KeyValuePair<string, WeightUnit>> 
                                           {
                                               new KeyValuePair<string, WeightUnit>(MiscFormResources.WeightUnitKg, WeightUnit.KiloGrams),
                                               new KeyValuePair<string, WeightUnit>(MiscFormResources.WeightUnitLbs, WeightUnit.Pounds)
                                           };
            // Set after DataSource, because before that there is no list to match the value
            // against.
            cbxWeightUnit.SelectedValue = Global.Settings.WeightUnit;

        }

        /// <summary>
        /// Gets the weight in grams.
        /// </summary>
        /// <value>The weight in grams.</value>
        public double WeightInGrams
        {
            get
            {
                double weight;
                if (string.IsNullOrEmpty(txtWeight.Text) || !double.TryParse(txtWeight.Text, out weight))
                {
                    return 0;
                }

                return WeightHelper.ToGrams(weight, WeightUnit);
            }
        }

        /// <summary>
        /// Gets the weight unit.
        /// </summary>
        /// <value>The weight unit.</value>
        public WeightUnit WeightUnit
        {
            // This cast relies on ValueMember being "Value", as set in InitUnitDropDown.
            get { return ((WeightUnit) cbxWeightUnit.SelectedValue); }
        }

        /// <summary>
        /// Gets a value indicating whether calorie calculation is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if calorie calculation is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool EnableCalorieCalculation
        {
            get { return cbxEnableCalorieCalculation.Checked; }
        }

        /// <summary>
        /// Gets a value indicating whether the weight should be resetted in the result.
        /// </summary>
        /// <value><c>true</c> if reset; otherwise, <c>false</c>.</value>
        public bool ResetWeightOnSprint
        {
            get { return cbxResetResultWeight.Checked; }
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Show normal cursor.
            Cursor.Current = Cursors.Default;

            // Call base
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Click event of the miCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the miOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void miOk_Click(object sender, EventArgs e)
        {
            // OK closes with DialogResult.Yes, the same as Save on the sensors form.
            DialogResult = DialogResult.Yes;
            Close();
        }

        #region Initialize Localization

        /// <summary>
        /// Initializes localization.
        /// </summary>
        private void InitializeLocalization()
        {
            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;

            lblDescription.Text = MiscFormResources.CalorieFormDescription;

            Text = MiscFormResources.CalorieFormTitle;
            
            cbxEnableCalorieCalculation.Text = MiscFormResources.CalorieFormEnable;
            
            lblWeight.Text = MiscFormResources.Weight;
            cbxResetResultWeight.Text = MiscFormResources.CalorieFormResetResultWeight;
        }

        #endregion

        /// <summary>
        /// Sets the weight label text, either with the result weight or the currently selected weight
        /// </summary>
        private void SetWeightLabel()
        {
            // The sprint weight is passed to FormatWeight in the same way as WeightInGrams, so it
            // is treated as grams.
            double weightToShow = _sprint.Weight;

            // check the current state, if checked, show the currently selected weight
            if (cbxResetResultWeight.Checked)
            {
                weightToShow = WeightInGrams;
            }

            lblCurrentSprintWeight.Text = string.Format(MiscFormResources.CalorieFormCurrentSprintWeight, WeightHelper.FormatWeight(weightToShow, WeightUnit));
        }

        #endregion

    }
}
