using Marathon.Mobile.Presentation.UserControls;

namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class AnnouncementForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            menu = new System.Windows.Forms.MainMenu();
            miSave = new System.Windows.Forms.MenuItem();
            miCancel = new System.Windows.Forms.MenuItem();
            textBox1 = new System.Windows.Forms.TextBox();
            pnlVoice = new System.Windows.Forms.Panel();
            cbxVoice = new System.Windows.Forms.ComboBox();
            lblVoice = new System.Windows.Forms.Label();
            pnlVoice2 = new System.Windows.Forms.Panel();
            cbxLanguage = new System.Windows.Forms.ComboBox();
            btnTest = new System.Windows.Forms.Button();
            lblLanguage = new System.Windows.Forms.Label();
            pnlMode = new System.Windows.Forms.Panel();
            cbxMode = new System.Windows.Forms.ComboBox();
            lblBasedOn = new System.Windows.Forms.Label();
            pnlPlayOnFix = new System.Windows.Forms.Panel();
            cbPlayOnFix = new System.Windows.Forms.ComboBox();
            cbxPlayOnFix = new System.Windows.Forms.CheckBox();
            cbxIncreaseDecimalDetails = new System.Windows.Forms.CheckBox();
            cbxExcludeSeconds = new System.Windows.Forms.CheckBox();
            announceInterval = new Marathon.Mobile.Presentation.UserControls.IntervalAnnouncementControl();
            announcePercentage = new Marathon.Mobile.Presentation.UserControls.PercentageAnnouncementControl();
            announceComparation = new Marathon.Mobile.Presentation.UserControls.AnnouncementControl();
            announceLeft = new Marathon.Mobile.Presentation.UserControls.AnnouncementControl();
            announceSpeed = new Marathon.Mobile.Presentation.UserControls.AnnouncementControl();
            announceTimeAndDistance = new Marathon.Mobile.Presentation.UserControls.AnnouncementControl();
            btnConfigureGoalTime = new System.Windows.Forms.Button();
            btnToggle = new System.Windows.Forms.Button();
            pnlVoice.SuspendLayout();
            pnlVoice2.SuspendLayout();
            pnlMode.SuspendLayout();
            pnlPlayOnFix.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.miSave);
            this.menu.MenuItems.Add(this.miCancel);
            // 
            // miSave
            // 
            this.miSave.Text = "Save";
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(454, 1299);
            this.textBox1.TabIndex = 18;
            // 
            // pnlVoice
            // 
            this.pnlVoice.Controls.Add(this.cbxVoice);
            this.pnlVoice.Controls.Add(this.lblVoice);
            this.pnlVoice.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlVoice.Location = new System.Drawing.Point(0, 0);
            this.pnlVoice.Name = "pnlVoice";
            this.pnlVoice.Size = new System.Drawing.Size(454, 45);
            // 
            // cbxVoice
            // 
            cbxVoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxVoice.Location = new System.Drawing.Point(154, 0);
            this.cbxVoice.Name = "cbxVoice";
            this.cbxVoice.Size = new System.Drawing.Size(300, 41);
            this.cbxVoice.TabIndex = 5;
            // 
            // lblVoice
            // 
            this.lblVoice.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblVoice.Location = new System.Drawing.Point(0, 0);
            this.lblVoice.Name = "lblVoice";
            this.lblVoice.Size = new System.Drawing.Size(154, 45);
            this.lblVoice.Text = "Voice";
            // 
            // pnlVoice2
            // 
            this.pnlVoice2.Controls.Add(this.cbxLanguage);
            this.pnlVoice2.Controls.Add(this.btnTest);
            this.pnlVoice2.Controls.Add(this.lblLanguage);
            this.pnlVoice2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlVoice2.Location = new System.Drawing.Point(0, 45);
            this.pnlVoice2.Name = "pnlVoice2";
            this.pnlVoice2.Size = new System.Drawing.Size(454, 45);
            // 
            // cbxLanguage
            // 
            cbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxLanguage.Location = new System.Drawing.Point(154, 0);
            this.cbxLanguage.Name = "cbxLanguage";
            this.cbxLanguage.Size = new System.Drawing.Size(177, 41);
            this.cbxLanguage.TabIndex = 8;
            // 
            // btnTest
            // 
            this.btnTest.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnTest.Location = new System.Drawing.Point(331, 0);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(123, 45);
            this.btnTest.TabIndex = 7;
            this.btnTest.Text = "Test...";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lblLanguage
            // 
            this.lblLanguage.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLanguage.Location = new System.Drawing.Point(0, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(154, 45);
            this.lblLanguage.Text = "Language";
            // 
            // pnlMode
            // 
            this.pnlMode.Controls.Add(this.cbxMode);
            this.pnlMode.Controls.Add(this.lblBasedOn);
            this.pnlMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMode.Location = new System.Drawing.Point(0, 90);
            this.pnlMode.Name = "pnlMode";
            this.pnlMode.Size = new System.Drawing.Size(454, 45);
            // 
            // cbxMode
            // 
            cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxMode.Location = new System.Drawing.Point(154, 0);
            this.cbxMode.Name = "cbxMode";
            this.cbxMode.Size = new System.Drawing.Size(300, 41);
            this.cbxMode.TabIndex = 5;
            // 
            // lblBasedOn
            // 
            this.lblBasedOn.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBasedOn.Location = new System.Drawing.Point(0, 0);
            this.lblBasedOn.Name = "lblBasedOn";
            this.lblBasedOn.Size = new System.Drawing.Size(154, 45);
            this.lblBasedOn.Text = "Based on";
            // 
            // pnlPlayOnFix
            // 
            this.pnlPlayOnFix.Controls.Add(this.cbPlayOnFix);
            this.pnlPlayOnFix.Controls.Add(this.cbxPlayOnFix);
            this.pnlPlayOnFix.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPlayOnFix.Location = new System.Drawing.Point(0, 215);
            this.pnlPlayOnFix.Name = "pnlPlayOnFix";
            this.pnlPlayOnFix.Size = new System.Drawing.Size(454, 43);
            // 
            // cbPlayOnFix
            // 
            cbPlayOnFix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlayOnFix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPlayOnFix.Location = new System.Drawing.Point(299, 0);
            this.cbPlayOnFix.Name = "cbPlayOnFix";
            this.cbPlayOnFix.Size = new System.Drawing.Size(155, 41);
            this.cbPlayOnFix.TabIndex = 1;
            // 
            // cbxPlayOnFix
            // 
            this.cbxPlayOnFix.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbxPlayOnFix.Location = new System.Drawing.Point(0, 0);
            this.cbxPlayOnFix.Name = "cbxPlayOnFix";
            this.cbxPlayOnFix.Size = new System.Drawing.Size(299, 43);
            this.cbxPlayOnFix.TabIndex = 0;
            this.cbxPlayOnFix.Text = "Play on GPS fix";
            // 
            // cbxIncreaseDecimalDetails
            // 
            this.cbxIncreaseDecimalDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxIncreaseDecimalDetails.Location = new System.Drawing.Point(0, 175);
            this.cbxIncreaseDecimalDetails.Name = "cbxIncreaseDecimalDetails";
            this.cbxIncreaseDecimalDetails.Size = new System.Drawing.Size(454, 40);
            this.cbxIncreaseDecimalDetails.TabIndex = 49;
            this.cbxIncreaseDecimalDetails.Text = "Increase number of decimals";
            // 
            // cbxExcludeSeconds
            // 
            this.cbxExcludeSeconds.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxExcludeSeconds.Location = new System.Drawing.Point(0, 135);
            this.cbxExcludeSeconds.Name = "cbxExcludeSeconds";
            this.cbxExcludeSeconds.Size = new System.Drawing.Size(454, 40);
            this.cbxExcludeSeconds.TabIndex = 48;
            this.cbxExcludeSeconds.Text = "Exclude secounds";
            // 
            // announceInterval
            // 
            this.announceInterval.Dock = System.Windows.Forms.DockStyle.Top;
            this.announceInterval.Location = new System.Drawing.Point(0, 949);
            this.announceInterval.Name = "announceInterval";
            this.announceInterval.Size = new System.Drawing.Size(454, 350);
            this.announceInterval.TabIndex = 65;
            // 
            // announcePercentage
            // 
            this.announcePercentage.Dock = System.Windows.Forms.DockStyle.Top;
            this.announcePercentage.Location = new System.Drawing.Point(0, 762);
            this.announcePercentage.Name = "announcePercentage";
            this.announcePercentage.Size = new System.Drawing.Size(454, 187);
            this.announcePercentage.TabIndex = 63;
            // 
            // announceComparation
            // 
            this.announceComparation.Dock = System.Windows.Forms.DockStyle.Top;
            this.announceComparation.Location = new System.Drawing.Point(0, 661);
            this.announceComparation.Name = "announceComparation";
            this.announceComparation.Size = new System.Drawing.Size(454, 101);
            this.announceComparation.TabIndex = 66;
            // 
            // announceLeft
            // 
            this.announceLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.announceLeft.Location = new System.Drawing.Point(0, 560);
            this.announceLeft.Name = "announceLeft";
            this.announceLeft.Size = new System.Drawing.Size(454, 101);
            this.announceLeft.TabIndex = 64;
            // 
            // announceSpeed
            // 
            this.announceSpeed.Dock = System.Windows.Forms.DockStyle.Top;
            this.announceSpeed.Location = new System.Drawing.Point(0, 459);
            this.announceSpeed.Name = "announceSpeed";
            this.announceSpeed.Size = new System.Drawing.Size(454, 101);
            this.announceSpeed.TabIndex = 62;
            // 
            // announceTimeAndDistance
            // 
            this.announceTimeAndDistance.Dock = System.Windows.Forms.DockStyle.Top;
            this.announceTimeAndDistance.Location = new System.Drawing.Point(0, 358);
            this.announceTimeAndDistance.Name = "announceTimeAndDistance";
            this.announceTimeAndDistance.Size = new System.Drawing.Size(454, 101);
            this.announceTimeAndDistance.TabIndex = 61;
            // 
            // btnConfigureGoalTime
            // 
            this.btnConfigureGoalTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnConfigureGoalTime.Location = new System.Drawing.Point(0, 308);
            this.btnConfigureGoalTime.Name = "btnConfigureGoalTime";
            this.btnConfigureGoalTime.Size = new System.Drawing.Size(454, 50);
            this.btnConfigureGoalTime.TabIndex = 60;
            this.btnConfigureGoalTime.Text = "Configure Distance / Goal Time";
            // 
            // btnToggle
            // 
            this.btnToggle.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnToggle.Location = new System.Drawing.Point(0, 258);
            this.btnToggle.Name = "btnToggle";
            this.btnToggle.Size = new System.Drawing.Size(454, 50);
            this.btnToggle.TabIndex = 59;
            this.btnToggle.Text = "Select All";
            // 
            // AnnouncementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.announceInterval);
            this.Controls.Add(this.announcePercentage);
            this.Controls.Add(this.announceComparation);
            this.Controls.Add(this.announceLeft);
            this.Controls.Add(this.announceSpeed);
            this.Controls.Add(this.announceTimeAndDistance);
            this.Controls.Add(this.btnConfigureGoalTime);
            this.Controls.Add(this.btnToggle);
            this.Controls.Add(this.pnlPlayOnFix);
            this.Controls.Add(this.cbxIncreaseDecimalDetails);
            this.Controls.Add(this.cbxExcludeSeconds);
            this.Controls.Add(this.pnlMode);
            this.Controls.Add(this.pnlVoice2);
            this.Controls.Add(this.pnlVoice);
            this.Controls.Add(this.textBox1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "AnnouncementForm";
            this.Text = "Announcements";
            pnlVoice.ResumeLayout(false);
            pnlVoice2.ResumeLayout(false);
            pnlMode.ResumeLayout(false);
            pnlPlayOnFix.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel pnlVoice;
        private System.Windows.Forms.ComboBox cbxVoice;
        private System.Windows.Forms.Label lblVoice;
        private System.Windows.Forms.Panel pnlVoice2;
        private System.Windows.Forms.ComboBox cbxLanguage;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Panel pnlMode;
        private System.Windows.Forms.ComboBox cbxMode;
        private System.Windows.Forms.Label lblBasedOn;
        private System.Windows.Forms.Panel pnlPlayOnFix;
        private System.Windows.Forms.ComboBox cbPlayOnFix;
        private System.Windows.Forms.CheckBox cbxPlayOnFix;
        private System.Windows.Forms.CheckBox cbxIncreaseDecimalDetails;
        private System.Windows.Forms.CheckBox cbxExcludeSeconds;
        private IntervalAnnouncementControl announceInterval;
        private PercentageAnnouncementControl announcePercentage;
        private AnnouncementControl announceComparation;
        private AnnouncementControl announceLeft;
        private AnnouncementControl announceSpeed;
        private AnnouncementControl announceTimeAndDistance;
        private System.Windows.Forms.Button btnConfigureGoalTime;
        private System.Windows.Forms.Button btnToggle;
    }
}
