namespace Marathon.Mobile.Presentation.UserControls
{
    partial class IntervalAnnouncementControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox cbxInterval;
        private System.Windows.Forms.Label lblWarmup;
        private System.Windows.Forms.TrackBar tbWarmup;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox ddlWorkoutSound;
        private System.Windows.Forms.Label lblWorkout;
        private System.Windows.Forms.TrackBar tbWorkout;
        private System.Windows.Forms.TrackBar tbRest;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox ddlRestSound;
        private System.Windows.Forms.Label lblRest;
        private System.Windows.Forms.Panel panel1;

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

        private void InitializeComponent()
        {
            this.cbxInterval = new System.Windows.Forms.CheckBox();
            this.lblWarmup = new System.Windows.Forms.Label();
            this.tbWarmup = new System.Windows.Forms.TrackBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ddlWorkoutSound = new System.Windows.Forms.ComboBox();
            this.lblWorkout = new System.Windows.Forms.Label();
            this.tbWorkout = new System.Windows.Forms.TrackBar();
            this.tbRest = new System.Windows.Forms.TrackBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ddlRestSound = new System.Windows.Forms.ComboBox();
            this.lblRest = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxInterval
            // 
            this.cbxInterval.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxInterval.Location = new System.Drawing.Point(0, 0);
            this.cbxInterval.Name = "cbxInterval";
            this.cbxInterval.Size = new System.Drawing.Size(383, 40);
            this.cbxInterval.TabIndex = 5;
            this.cbxInterval.Text = "Interval";
            // 
            // lblWarmup
            // 
            this.lblWarmup.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWarmup.Location = new System.Drawing.Point(0, 40);
            this.lblWarmup.Name = "lblWarmup";
            this.lblWarmup.Size = new System.Drawing.Size(383, 40);
            this.lblWarmup.Text = "Warmup - x min";
            // 
            // tbWarmup
            // 
            this.tbWarmup.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbWarmup.LargeChange = 1;
            this.tbWarmup.Location = new System.Drawing.Point(0, 80);
            this.tbWarmup.Maximum = 30;
            this.tbWarmup.Name = "tbWarmup";
            this.tbWarmup.Size = new System.Drawing.Size(383, 60);
            this.tbWarmup.SmallChange = 5;
            this.tbWarmup.TabIndex = 34;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ddlWorkoutSound);
            this.panel3.Controls.Add(this.lblWorkout);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 140);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(383, 43);
            // 
            // ddlWorkoutSound
            // 
            this.ddlWorkoutSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlWorkoutSound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlWorkoutSound.Location = new System.Drawing.Point(299, 0);
            this.ddlWorkoutSound.Name = "ddlWorkoutSound";
            this.ddlWorkoutSound.Size = new System.Drawing.Size(84, 41);
            this.ddlWorkoutSound.TabIndex = 4;
            // 
            // lblWorkout
            // 
            this.lblWorkout.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblWorkout.Location = new System.Drawing.Point(0, 0);
            this.lblWorkout.Name = "lblWorkout";
            this.lblWorkout.Size = new System.Drawing.Size(299, 43);
            this.lblWorkout.Text = "Run - x min";
            // 
            // tbWorkout
            // 
            this.tbWorkout.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbWorkout.LargeChange = 1;
            this.tbWorkout.Location = new System.Drawing.Point(0, 183);
            this.tbWorkout.Minimum = 1;
            this.tbWorkout.Name = "tbWorkout";
            this.tbWorkout.Size = new System.Drawing.Size(383, 60);
            this.tbWorkout.SmallChange = 5;
            this.tbWorkout.TabIndex = 49;
            this.tbWorkout.Value = 1;
            // 
            // tbRest
            // 
            this.tbRest.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbRest.LargeChange = 1;
            this.tbRest.Location = new System.Drawing.Point(0, 286);
            this.tbRest.Minimum = 1;
            this.tbRest.Name = "tbRest";
            this.tbRest.Size = new System.Drawing.Size(383, 60);
            this.tbRest.SmallChange = 5;
            this.tbRest.TabIndex = 52;
            this.tbRest.Value = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ddlRestSound);
            this.panel2.Controls.Add(this.lblRest);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 243);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(383, 43);
            // 
            // ddlRestSound
            // 
            this.ddlRestSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlRestSound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlRestSound.Location = new System.Drawing.Point(299, 0);
            this.ddlRestSound.Name = "ddlRestSound";
            this.ddlRestSound.Size = new System.Drawing.Size(84, 41);
            this.ddlRestSound.TabIndex = 2;
            // 
            // lblRest
            // 
            this.lblRest.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblRest.Location = new System.Drawing.Point(0, 0);
            this.lblRest.Name = "lblRest";
            this.lblRest.Size = new System.Drawing.Size(299, 43);
            this.lblRest.Text = "Rest - x min";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 346);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(383, 1);
            // 
            // IntervalAnnouncementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbRest);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tbWorkout);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.tbWarmup);
            this.Controls.Add(this.lblWarmup);
            this.Controls.Add(this.cbxInterval);
            this.Name = "IntervalAnnouncementControl";
            this.Size = new System.Drawing.Size(383, 350);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
