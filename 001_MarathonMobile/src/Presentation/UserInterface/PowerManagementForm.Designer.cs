namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class PowerManagementForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miOk;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.CheckBox cbxKeepAlive;
        private System.Windows.Forms.CheckBox cbxKeepSpeekerAlive;
        private System.Windows.Forms.CheckBox cbxScreenOn;
        private System.Windows.Forms.CheckBox cbxPreventUnattended;
        private System.Windows.Forms.TextBox txtDescription;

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
            this.menu = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.cbxKeepAlive = new System.Windows.Forms.CheckBox();
            this.cbxKeepSpeekerAlive = new System.Windows.Forms.CheckBox();
            this.cbxScreenOn = new System.Windows.Forms.CheckBox();
            this.cbxPreventUnattended = new System.Windows.Forms.CheckBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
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
            this.miOk.Click += new System.EventHandler(this.miOk_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // cbxKeepAlive
            // 
            this.cbxKeepAlive.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxKeepAlive.Location = new System.Drawing.Point(0, 0);
            this.cbxKeepAlive.Name = "cbxKeepAlive";
            this.cbxKeepAlive.Size = new System.Drawing.Size(480, 40);
            this.cbxKeepAlive.TabIndex = 0;
            this.cbxKeepAlive.Text = "Keep the GPS on in standby.";
            // 
            // cbxKeepSpeekerAlive
            // 
            this.cbxKeepSpeekerAlive.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxKeepSpeekerAlive.Location = new System.Drawing.Point(0, 40);
            this.cbxKeepSpeekerAlive.Name = "cbxKeepSpeekerAlive";
            this.cbxKeepSpeekerAlive.Size = new System.Drawing.Size(480, 40);
            this.cbxKeepSpeekerAlive.TabIndex = 3;
            this.cbxKeepSpeekerAlive.Text = "Keep the speaker on in standby.";
            // 
            // cbxScreenOn
            // 
            this.cbxScreenOn.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxScreenOn.Location = new System.Drawing.Point(0, 80);
            this.cbxScreenOn.Name = "cbxScreenOn";
            this.cbxScreenOn.Size = new System.Drawing.Size(480, 40);
            this.cbxScreenOn.TabIndex = 4;
            this.cbxScreenOn.Text = "Keep the screen on.";
            // 
            // cbxPreventUnattended
            // 
            this.cbxPreventUnattended.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxPreventUnattended.Location = new System.Drawing.Point(0, 120);
            this.cbxPreventUnattended.Name = "cbxPreventUnattended";
            this.cbxPreventUnattended.Size = new System.Drawing.Size(480, 40);
            this.cbxPreventUnattended.TabIndex = 6;
            this.cbxPreventUnattended.Text = "Prevent unattended mode.";
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.Location = new System.Drawing.Point(0, 160);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(480, 376);
            this.txtDescription.TabIndex = 7;
            // 
            // PowerManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.cbxPreventUnattended);
            this.Controls.Add(this.cbxScreenOn);
            this.Controls.Add(this.cbxKeepSpeekerAlive);
            this.Controls.Add(this.cbxKeepAlive);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "PowerManagementForm";
            this.Text = "Power Management";
            this.ResumeLayout(false);
        }
    }
}
