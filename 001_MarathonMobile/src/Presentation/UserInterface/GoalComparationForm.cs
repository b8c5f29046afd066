/*
 * A dialog for editing the GoalComparationSettings read from Global.Settings. The modes are no
 * goal, a generic goal of a distance in a time, or a previously run sprint whose time is scaled by
 * a percentage. The constructor fills the controls from those settings and only then hooks the
 * trackbar handler. Choosing a sprint opens SprintForm, stores its reference and resets the scale
 * to 100%. OK validates the selected mode, writes Mode and closes with DialogResult.Yes, while
 * Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserControls;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Utilities;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public partial class GoalComparationForm : Form
    {
        /// <summary>
        /// Assigned in this form only after a sprint is picked in btnPreviousResult_Click; it stays
        /// unset if the dialog only reuses a reference that was already stored.
        /// </summary>
        public Track PreviousResultTrack { get; set; }
        public GoalComparationSettings ComparationSettings { get; private set; }
        private readonly Track _currentTrack;

        private readonly FormatService _formatService;

        public GoalComparationForm(Track currentTrack)
        {
            // The wait cursor covers construction and the repository lookup in SetControlValues;
            // OnLoad puts the default cursor back.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            InitializeLocalization();

            _formatService = new FormatService(Global.Settings);
            ComparationSettings = Global.Settings.GoalComparation;

            // This must run after _formatService and ComparationSettings are assigned, because
            // UpdateDescriptionText uses both when a stored sprint reference is found.
            SetControlValues();

            _currentTrack = currentTrack;

            // The handler is subscribed after SetControlValues, so setting the trackbar's initial
            // value does not run the handler or rebuild the label.
            tbPreviousResultPercentage.ValueChanged += tbPreviousResultPercentage_ValueChanged;
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        private void SetControlValues()
        {
            // Any mode other than PreviousResult or Generic, None included, selects rbNone.
            if (ComparationSettings.Mode == GoalComparationMode.PreviousResult)
            {
                rbPreviousResult.Checked = true;
            }
            else if(ComparationSettings.Mode == GoalComparationMode.Generic)
            {
                rbGeneric.Checked = true;
            }
            else
            {
                rbNone.Checked = true;                
            }

            // GenericDistance is kept in meters but shown in the user's unit with up to two
            // decimals. For example, 5000 m shows as "5" in kilometers or "3.11" in miles.
            txtDistance.Text = ConvertDistanceFromMeters(ComparationSettings.GenericDistance).ToString("0.##");
            txtHours.Text = ComparationSettings.GenericTime.Hours.ToString();
            txtMinutes.Text = ComparationSettings.GenericTime.Minutes.ToString();
            txtSecounds.Text = ComparationSettings.GenericTime.Seconds.ToString();

            XmlRepository repository = new XmlRepository();
            // The description label is filled only if the referenced track can still be loaded
            // from the repository; otherwise both text fields stay empty.
            if (ComparationSettings.SprintReference != null)
            {
                Track track = repository.GetTrack(ComparationSettings.SprintReference.Id);
                if(track != null)
                {
                    txtPreviousResult.Text = string.Format("{0} ({1})", track.Name, ComparationSettings.SprintReference.Start.ToLocalTime().ToString("d"));
                    UpdateDescriptionText();
                }
            }

            // The trackbar range is 50–200, so a stored modifier outside 0.5–2 is reset to 1.0
            // before conversion, which keeps the Value assignment in range. For example, 1.234
            // becomes 123.
            if(ComparationSettings.PercentageTimeModifier < 0.5 ||
                ComparationSettings.PercentageTimeModifier > 2)
            {
                ComparationSettings.PercentageTimeModifier = 1.0;
            }
            tbPreviousResultPercentage.Value = (int)Math.Round(100*ComparationSettings.PercentageTimeModifier);
        }

        private void tbPreviousResultPercentage_ValueChanged(object sender, EventArgs e)
        {
            if (ComparationSettings.SprintReference != null)
            {
                // The slider has no effect until a sprint reference exists. Moving it to 85 stores
                // 0.85.
                ComparationSettings.PercentageTimeModifier = tbPreviousResultPercentage.Value / 100.0;
                UpdateDescriptionText();
            }
        }

        private void UpdateDescriptionText()
        {
            // Callers check that SprintReference is non-null before calling this. The reference
            // time is scaled through its ticks, so a 20:00 run at 0.9 gives 18:00.
            var time = new TimeSpan(
                (long)(ComparationSettings.SprintReference.Time.Ticks * ComparationSettings.PercentageTimeModifier)
                );

            string lengthString = time.ToStringHhmmss();
            // The percentage is formatted with at least two digits, so 0.85 gives "85" and 1.5
            // gives "150".
            string percentage =
                        string.Format("{0:00}",
                            ComparationSettings.PercentageTimeModifier * 100);

            // The distance argument is formatted by _formatService.DistanceFormatProvider, which
            // interprets the custom "###S" format.
            lblPreviousResult.Text = string.Format(_formatService.DistanceFormatProvider, "{0:###S} {1} {2} ({3}%)",
                            ComparationSettings.SprintReference.Distance,
                            MiscFormResources.In,
                            lengthString,
                            percentage);
        }

        private void InitializeLocalization()
        {
            Text = MiscFormResources.AnnouncementGoalComparation;
            rbNone.Text = MiscFormResources.GoalRadioButton_None;
            rbGeneric.Text = MiscFormResources.GoalRadioButton_Generic;
            rbPreviousResult.Text = MiscFormResources.GoalRadioButton_PreviousResult;
            lblDistance.Text = MiscFormResources.Distance;
            // The unit suffix matches the factor used by ConvertDistanceToMeters and
            // ConvertDistanceFromMeters.
            if (Global.Settings.MeasureUnit == MeasureUnit.Meters)
            {
                lblDistance.Text += " (km)";
            }
            else
            {
                lblDistance.Text += " (mi)";
            }
            btnPreviousResult.Text = MiscFormResources.Select;
            lblTime.Text = MiscFormResources.Time;
            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;
        }

        private void btnPreviousResult_Click(object sender, EventArgs e)
        {
            // Only DialogResult.Yes from SprintForm is treated as a selection; any other result
            // leaves the settings untouched.
            using (SprintForm sprintForm = new SprintForm(_currentTrack, null))
            {
                sprintForm.ShowDialog();
                if (sprintForm.DialogResult == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    ComparationSettings.SprintReference = sprintForm.SelectedSprintReference;
                    if (ComparationSettings.SprintReference != null)
                    {
                        txtPreviousResult.Text = string.Format("{0} ({1})",
                            sprintForm.SelectedTrack.Name,
                            ComparationSettings.SprintReference.Start.ToLocalTime().ToString("d"));
                        PreviousResultTrack = sprintForm.SelectedTrack;
                        // When the value actually changes, this fires the ValueChanged handler,
                        // which now sees a reference and stores 1.0. If the value was already 100,
                        // the modifier is already 1.0, so each new sprint starts unscaled.
                        tbPreviousResultPercentage.Value = 100;
                        UpdateDescriptionText();

                        // Picking a sprint also switches the mode selection to it.
                        rbPreviousResult.Checked = true;
                    }

                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void miOk_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // rbPreviousResult has no explicit test; it is handled by the final else branch.
            if (rbNone.Checked == true)
            {
                ComparationSettings.Mode = GoalComparationMode.None;
            }
            else if (rbGeneric.Checked == true)
            {
                // An invalid generic goal keeps the dialog open after showing the message.
                if (PopulateGenericSettings() == false)
                {
                    Cursor.Current = Cursors.Default;

                    MessageBox.Show(MiscFormResources.InvalidInterval);
                    return;
                }
                ComparationSettings.Mode = GoalComparationMode.Generic;
            }
            else
            {
                // ValidatePreviousResultSettings shows its own message, so this branch only
                // returns.
                if (ValidatePreviousResultSettings() == false)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                ComparationSettings.Mode = GoalComparationMode.PreviousResult;
            }

            DialogResult = DialogResult.Yes;
            Cursor.Current = Cursors.Default;
            Close();
        }

        private bool ValidatePreviousResultSettings()
        {
            // A reference alone is not enough: the text box is editable, and clearing it also
            // counts as no selection.
            if (ComparationSettings.SprintReference == null ||
                string.IsNullOrEmpty(txtPreviousResult.Text))
            {
                MessageBox.Show(MiscFormResources.SprintNotSelected);
                return false;
            }
            return true;
        }

        private bool PopulateGenericSettings()
        {
            // Parse failures from Convert and an out-of-range TimeSpan are caught and return
            // false. A distance parsed before a later failure has already been written to the
            // settings.
            try
            {
                // An empty distance field keeps the previous GenericDistance, while empty time
                // fields count as zero.
                if (string.IsNullOrEmpty(txtDistance.Text) == false)
                {
                    ComparationSettings.GenericDistance = ConvertDistanceToMeters(Convert.ToDouble(txtDistance.Text));
                }

                int hours = 0;
                int minutes = 0;
                int seconds = 0;

                if (string.IsNullOrEmpty(txtHours.Text) == false)
                {
                    hours = Convert.ToInt32(txtHours.Text);
                }
                if (string.IsNullOrEmpty(txtMinutes.Text) == false)
                {
                    minutes = Convert.ToInt32(txtMinutes.Text);
                }
                if (string.IsNullOrEmpty(txtSecounds.Text) == false)
                {
                    seconds = Convert.ToInt32(txtSecounds.Text);
                }
                // TimeSpan normalizes the parts, so 0 h 90 min 0 s becomes 1:30:00.
                ComparationSettings.GenericTime = new TimeSpan(hours, minutes, seconds);
            }
            catch (Exception)
            {
                return false;
            }

            // A zero distance passes these checks; only a negative distance or a zero total time
            // is rejected.
            if (ComparationSettings.GenericDistance < 0)
            {
                return false;
            }
            if (ComparationSettings.GenericTime.TotalSeconds == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The factor is 1000 for kilometers and 1609.344 for miles, so 2.5 mi becomes 4023.36 m.
        /// </summary>
        private double ConvertDistanceToMeters(double distance)
        {
            if (Global.Settings.MeasureUnit == MeasureUnit.Meters)
            {
                return distance * 1000;
            }
            else
            {
                return distance * 1609.344;
            }
        }

        /// <summary>
        /// This is the inverse of ConvertDistanceToMeters and is used to display the stored meters
        /// in the user's unit.
        /// </summary>
        private double ConvertDistanceFromMeters(double meters)
        {
            if (Global.Settings.MeasureUnit == MeasureUnit.Meters)
            {
                return meters / 1000;
            }
            else
            {
                return meters / 1609.344;
            }
        }
    }
}
#region Generated Code

namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class GoalComparationForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lblPreviousResult = new System.Windows.Forms.Label();
            this.tbPreviousResultPercentage = new System.Windows.Forms.TrackBar();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtPreviousResult = new System.Windows.Forms.TextBox();
            this.btnPreviousResult = new System.Windows.Forms.Button();
            this.rbPreviousResult = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblSecounds = new System.Windows.Forms.Label();
            this.txtSecounds = new Marathon.Mobile.Presentation.UserControls.NumbericTextBox();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.txtMinutes = new Marathon.Mobile.Presentation.UserControls.NumbericTextBox();
            this.lblHours = new System.Windows.Forms.Label();
            this.txtHours = new Marathon.Mobile.Presentation.UserControls.NumbericTextBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtDistance = new Marathon.Mobile.Presentation.UserControls.NumbericTextBox();
            this.lblDistance = new System.Windows.Forms.Label();
            this.rbGeneric = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.miOk);
            this.mainMenu1.MenuItems.Add(this.miCancel);
            // 
            // miOk
            // 
            this.miOk.Text = "Ok";
            this.miOk.Click += new System.EventHandler(this.miOk_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // lblPreviousResult
            // 
            this.lblPreviousResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPreviousResult.Location = new System.Drawing.Point(0, 316);
            this.lblPreviousResult.Name = "lblPreviousResult";
            this.lblPreviousResult.Size = new System.Drawing.Size(480, 32);
            this.lblPreviousResult.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbPreviousResultPercentage
            // 
            this.tbPreviousResultPercentage.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbPreviousResultPercentage.Location = new System.Drawing.Point(0, 253);
            this.tbPreviousResultPercentage.Maximum = 200;
            this.tbPreviousResultPercentage.Minimum = 50;
            this.tbPreviousResultPercentage.Name = "tbPreviousResultPercentage";
            this.tbPreviousResultPercentage.Size = new System.Drawing.Size(480, 63);
            this.tbPreviousResultPercentage.TabIndex = 2;
            this.tbPreviousResultPercentage.TickFrequency = 5;
            this.tbPreviousResultPercentage.Value = 100;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.txtPreviousResult);
            this.panel5.Controls.Add(this.btnPreviousResult);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 210);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(480, 43);
            // 
            // txtPreviousResult
            // 
            this.txtPreviousResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPreviousResult.Location = new System.Drawing.Point(0, 0);
            this.txtPreviousResult.Name = "txtPreviousResult";
            this.txtPreviousResult.Size = new System.Drawing.Size(299, 41);
            this.txtPreviousResult.TabIndex = 4;
            // 
            // btnPreviousResult
            // 
            this.btnPreviousResult.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPreviousResult.Location = new System.Drawing.Point(299, 0);
            this.btnPreviousResult.Name = "btnPreviousResult";
            this.btnPreviousResult.Size = new System.Drawing.Size(181, 43);
            this.btnPreviousResult.TabIndex = 3;
            this.btnPreviousResult.Text = "Select...";
            this.btnPreviousResult.Click += new System.EventHandler(this.btnPreviousResult_Click);
            // 
            // rbPreviousResult
            // 
            this.rbPreviousResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbPreviousResult.Location = new System.Drawing.Point(0, 170);
            this.rbPreviousResult.Name = "rbPreviousResult";
            this.rbPreviousResult.Size = new System.Drawing.Size(480, 40);
            this.rbPreviousResult.TabIndex = 1;
            this.rbPreviousResult.Text = "Based on a previous result";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 169);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(480, 1);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblSecounds);
            this.panel4.Controls.Add(this.txtSecounds);
            this.panel4.Controls.Add(this.lblMinutes);
            this.panel4.Controls.Add(this.txtMinutes);
            this.panel4.Controls.Add(this.lblHours);
            this.panel4.Controls.Add(this.txtHours);
            this.panel4.Controls.Add(this.lblTime);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 125);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(480, 44);
            // 
            // lblSecounds
            // 
            this.lblSecounds.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSecounds.Location = new System.Drawing.Point(417, 0);
            this.lblSecounds.Name = "lblSecounds";
            this.lblSecounds.Size = new System.Drawing.Size(33, 44);
            this.lblSecounds.Text = "s";
            // 
            // txtSecounds
            // 
            this.txtSecounds.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtSecounds.Location = new System.Drawing.Point(377, 0);
            this.txtSecounds.MaxLength = 2;
            this.txtSecounds.Name = "txtSecounds";
            this.txtSecounds.Size = new System.Drawing.Size(40, 44);
            this.txtSecounds.TabIndex = 7;
            // 
            // lblMinutes
            // 
            this.lblMinutes.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMinutes.Location = new System.Drawing.Point(327, 0);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(50, 44);
            this.lblMinutes.Text = "min";
            // 
            // txtMinutes
            // 
            this.txtMinutes.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtMinutes.Location = new System.Drawing.Point(287, 0);
            this.txtMinutes.MaxLength = 2;
            this.txtMinutes.Name = "txtMinutes";
            this.txtMinutes.Size = new System.Drawing.Size(40, 44);
            this.txtMinutes.TabIndex = 6;
            // 
            // lblHours
            // 
            this.lblHours.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblHours.Location = new System.Drawing.Point(261, 0);
            this.lblHours.Name = "lblHours";
            this.lblHours.Size = new System.Drawing.Size(26, 44);
            this.lblHours.Text = "h";
            // 
            // txtHours
            // 
            this.txtHours.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtHours.Location = new System.Drawing.Point(201, 0);
            this.txtHours.MaxLength = 3;
            this.txtHours.Name = "txtHours";
            this.txtHours.Size = new System.Drawing.Size(60, 44);
            this.txtHours.TabIndex = 5;
            // 
            // lblTime
            // 
            this.lblTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTime.Location = new System.Drawing.Point(0, 0);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(201, 44);
            this.lblTime.Text = "Time";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtDistance);
            this.panel3.Controls.Add(this.lblDistance);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 81);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(480, 44);
            // 
            // txtDistance
            // 
            this.txtDistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDistance.Location = new System.Drawing.Point(201, 0);
            this.txtDistance.MaxLength = 10;
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(279, 44);
            this.txtDistance.TabIndex = 8;
            // 
            // lblDistance
            // 
            this.lblDistance.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDistance.Location = new System.Drawing.Point(0, 0);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(201, 44);
            this.lblDistance.Text = "Distance (m)";
            // 
            // rbGeneric
            // 
            this.rbGeneric.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbGeneric.Location = new System.Drawing.Point(0, 41);
            this.rbGeneric.Name = "rbGeneric";
            this.rbGeneric.Size = new System.Drawing.Size(480, 40);
            this.rbGeneric.TabIndex = 1;
            this.rbGeneric.Text = "Generic (linear time based)";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 1);
            // 
            // rbNone
            // 
            this.rbNone.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbNone.Location = new System.Drawing.Point(0, 0);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(480, 40);
            this.rbNone.TabIndex = 1;
            this.rbNone.Text = "None";
            // 
            // GoalComparationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.lblPreviousResult);
            this.Controls.Add(this.tbPreviousResultPercentage);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.rbPreviousResult);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.rbGeneric);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rbNone);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "GoalComparationForm";
            this.Text = "Set Time Comparation Goal";
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblPreviousResult;
        /// <summary>
        /// The range of 50–200 is the percentage applied to the reference sprint time, and
        /// SetControlValues clamps stored modifiers to match it.
        /// </summary>
        private System.Windows.Forms.TrackBar tbPreviousResultPercentage;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox txtPreviousResult;
        private System.Windows.Forms.Button btnPreviousResult;
        private System.Windows.Forms.RadioButton rbPreviousResult;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblSecounds;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.Label lblHours;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Panel panel3;
        private UserControls.NumbericTextBox txtDistance;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.RadioButton rbGeneric;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.MenuItem miOk;
        private System.Windows.Forms.MenuItem miCancel;
        private Marathon.Mobile.Presentation.UserControls.NumbericTextBox txtSecounds;
        private Marathon.Mobile.Presentation.UserControls.NumbericTextBox txtMinutes;
        private Marathon.Mobile.Presentation.UserControls.NumbericTextBox txtHours;

    }
}

#endregion
