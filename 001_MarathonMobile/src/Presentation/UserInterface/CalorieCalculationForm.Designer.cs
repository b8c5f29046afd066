using Marathon.Mobile.Presentation.UserControls;

namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class CalorieCalculationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miOk;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.CheckBox cbxEnableCalorieCalculation;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbxWeightUnit;
        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.Label lblDescription;
        private NumbericTextBox txtWeight;
        private System.Windows.Forms.Panel pnlCurrentResult;
        private System.Windows.Forms.CheckBox cbxResetResultWeight;
        private System.Windows.Forms.Label lblCurrentSprintWeight;
        private System.Windows.Forms.Panel pnlSeparator;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.cbxEnableCalorieCalculation = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtWeight = new NumbericTextBox();
            this.cbxWeightUnit = new System.Windows.Forms.ComboBox();
            this.lblWeight = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlCurrentResult = new System.Windows.Forms.Panel();
            this.cbxResetResultWeight = new System.Windows.Forms.CheckBox();
            this.lblCurrentSprintWeight = new System.Windows.Forms.Label();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.pnlCurrentResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.miOk);
            this.menu.MenuItems.Add(this.miCancel);
            // 
            // miOk
            // 
            this.miOk.Text = "Ok";
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            // 
            // cbxEnableCalorieCalculation
            // 
            this.cbxEnableCalorieCalculation.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxEnableCalorieCalculation.Location = new System.Drawing.Point(0, 0);
            this.cbxEnableCalorieCalculation.Name = "cbxEnableCalorieCalculation";
            this.cbxEnableCalorieCalculation.Size = new System.Drawing.Size(480, 40);
            this.cbxEnableCalorieCalculation.TabIndex = 1;
            this.cbxEnableCalorieCalculation.Text = "Enable calorie calculation.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtWeight);
            this.panel1.Controls.Add(this.cbxWeightUnit);
            this.panel1.Controls.Add(this.lblWeight);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 44);
            // 
            // txtWeight
            // 
            this.txtWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtWeight.Location = new System.Drawing.Point(104, 0);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(243, 44);
            this.txtWeight.TabIndex = 4;
            // 
            // cbxWeightUnit
            // 
            this.cbxWeightUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWeightUnit.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbxWeightUnit.Location = new System.Drawing.Point(347, 0);
            this.cbxWeightUnit.Name = "cbxWeightUnit";
            this.cbxWeightUnit.Size = new System.Drawing.Size(133, 41);
            this.cbxWeightUnit.TabIndex = 2;
            // 
            // lblWeight
            // 
            this.lblWeight.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblWeight.Location = new System.Drawing.Point(0, 0);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(104, 44);
            this.lblWeight.Text = "Weight";
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Location = new System.Drawing.Point(0, 84);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(480, 116);
            this.lblDescription.Text = "Please not that the calorie calculation only works for running and walking. ";
            // 
            // pnlCurrentResult
            // 
            this.pnlCurrentResult.Controls.Add(this.cbxResetResultWeight);
            this.pnlCurrentResult.Controls.Add(this.lblCurrentSprintWeight);
            this.pnlCurrentResult.Controls.Add(this.pnlSeparator);
            this.pnlCurrentResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCurrentResult.Location = new System.Drawing.Point(0, 200);
            this.pnlCurrentResult.Name = "pnlCurrentResult";
            this.pnlCurrentResult.Size = new System.Drawing.Size(480, 336);
            // 
            // cbxResetResultWeight
            // 
            this.cbxResetResultWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxResetResultWeight.Location = new System.Drawing.Point(0, 65);
            this.cbxResetResultWeight.Name = "cbxResetResultWeight";
            this.cbxResetResultWeight.Size = new System.Drawing.Size(480, 36);
            this.cbxResetResultWeight.TabIndex = 9;
            this.cbxResetResultWeight.Text = "Reset weight on result (to current)";
            // 
            // lblCurrentSprintWeight
            // 
            this.lblCurrentSprintWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCurrentSprintWeight.Location = new System.Drawing.Point(0, 1);
            this.lblCurrentSprintWeight.Name = "lblCurrentSprintWeight";
            this.lblCurrentSprintWeight.Size = new System.Drawing.Size(480, 64);
            this.lblCurrentSprintWeight.Text = "Weight during the recording of the current result:";
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator.Location = new System.Drawing.Point(0, 0);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(480, 1);
            // 
            // CalorieCalculationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.pnlCurrentResult);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbxEnableCalorieCalculation);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "CalorieCalculationForm";
            this.Text = "Calorie Calculation";
            this.panel1.ResumeLayout(false);
            this.pnlCurrentResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
