
namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class CalibrationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            menu = new System.Windows.Forms.MainMenu();
            miOk = new System.Windows.Forms.MenuItem();
            miCancel = new System.Windows.Forms.MenuItem();
            this.rbUseCustom = new System.Windows.Forms.RadioButton();
            this.rbUseTrackDefault = new System.Windows.Forms.RadioButton();
            this.rbUseAppDefault = new System.Windows.Forms.RadioButton();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.lblSprintCalibrationStatus = new System.Windows.Forms.Label();
            this.tbModifier = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxAppDefault = new System.Windows.Forms.CheckBox();
            this.cbxTrackDefault = new System.Windows.Forms.CheckBox();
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
            // rbUseCustom
            // 
            this.rbUseCustom.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbUseCustom.Location = new System.Drawing.Point(0, 0);
            this.rbUseCustom.Name = "rbUseCustom";
            this.rbUseCustom.Size = new System.Drawing.Size(480, 40);
            this.rbUseCustom.TabIndex = 9;
            this.rbUseCustom.Text = "rbUseCustom";
            // 
            // rbUseTrackDefault
            // 
            this.rbUseTrackDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbUseTrackDefault.Location = new System.Drawing.Point(0, 40);
            this.rbUseTrackDefault.Name = "rbUseTrackDefault";
            this.rbUseTrackDefault.Size = new System.Drawing.Size(480, 40);
            this.rbUseTrackDefault.TabIndex = 10;
            this.rbUseTrackDefault.Text = "rbUseTrackDefault";
            // 
            // rbUseAppDefault
            // 
            this.rbUseAppDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbUseAppDefault.Location = new System.Drawing.Point(0, 80);
            this.rbUseAppDefault.Name = "rbUseAppDefault";
            this.rbUseAppDefault.Size = new System.Drawing.Size(480, 40);
            this.rbUseAppDefault.TabIndex = 11;
            this.rbUseAppDefault.Text = "rbUseAppDefault";
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator.Location = new System.Drawing.Point(0, 120);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(480, 1);
            // 
            // lblSprintCalibrationStatus
            // 
            this.lblSprintCalibrationStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSprintCalibrationStatus.Location = new System.Drawing.Point(0, 181);
            this.lblSprintCalibrationStatus.Name = "lblSprintCalibrationStatus";
            this.lblSprintCalibrationStatus.Size = new System.Drawing.Size(480, 119);
            this.lblSprintCalibrationStatus.Text = "lblCurrentSprintDistance";
            // 
            // tbModifier
            // 
            this.tbModifier.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbModifier.LargeChange = 1;
            this.tbModifier.Location = new System.Drawing.Point(0, 121);
            this.tbModifier.Maximum = 25;
            this.tbModifier.Minimum = -10;
            this.tbModifier.Name = "tbModifier";
            this.tbModifier.Size = new System.Drawing.Size(480, 60);
            this.tbModifier.TabIndex = 17;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 300);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 1);
            // 
            // cbxAppDefault
            // 
            this.cbxAppDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxAppDefault.Location = new System.Drawing.Point(0, 341);
            this.cbxAppDefault.Name = "cbxAppDefault";
            this.cbxAppDefault.Size = new System.Drawing.Size(480, 40);
            this.cbxAppDefault.TabIndex = 26;
            this.cbxAppDefault.Text = "cbxAppDefault";
            // 
            // cbxTrackDefault
            // 
            this.cbxTrackDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxTrackDefault.Location = new System.Drawing.Point(0, 301);
            this.cbxTrackDefault.Name = "cbxTrackDefault";
            this.cbxTrackDefault.Size = new System.Drawing.Size(480, 40);
            this.cbxTrackDefault.TabIndex = 25;
            this.cbxTrackDefault.Text = "cbxTrackDefault";
            // 
            // CalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.cbxAppDefault);
            this.Controls.Add(this.cbxTrackDefault);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblSprintCalibrationStatus);
            this.Controls.Add(this.tbModifier);
            this.Controls.Add(this.pnlSeparator);
            this.Controls.Add(this.rbUseAppDefault);
            this.Controls.Add(this.rbUseTrackDefault);
            this.Controls.Add(this.rbUseCustom);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "CalibrationForm";
            this.Text = "Sprint Calibration";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miOk;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.RadioButton rbUseCustom;
        private System.Windows.Forms.RadioButton rbUseTrackDefault;
        private System.Windows.Forms.RadioButton rbUseAppDefault;
        private System.Windows.Forms.Panel pnlSeparator;
        private System.Windows.Forms.Label lblSprintCalibrationStatus;
        private System.Windows.Forms.TrackBar tbModifier;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbxAppDefault;
        private System.Windows.Forms.CheckBox cbxTrackDefault;
    }
}
