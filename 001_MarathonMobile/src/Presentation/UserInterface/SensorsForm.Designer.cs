namespace Marathon.Mobile.Presentation.UserInterface
{
    partial class SensorsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.CheckBox cbxTriggerOnShake;
        private System.Windows.Forms.Panel pnlShakeAxis;
        private System.Windows.Forms.ComboBox cbxAxis;
        private System.Windows.Forms.Label lblAxis;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TrackBar tbForce;
        private System.Windows.Forms.Label lblForce;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbxShakes;
        private System.Windows.Forms.Label lblNrOfShakes;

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
            this.miSave = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.cbxTriggerOnShake = new System.Windows.Forms.CheckBox();
            this.pnlShakeAxis = new System.Windows.Forms.Panel();
            this.cbxAxis = new System.Windows.Forms.ComboBox();
            this.lblAxis = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbForce = new System.Windows.Forms.TrackBar();
            this.lblForce = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxShakes = new System.Windows.Forms.ComboBox();
            this.lblNrOfShakes = new System.Windows.Forms.Label();
            this.pnlShakeAxis.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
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
            // cbxTriggerOnShake
            // 
            this.cbxTriggerOnShake.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxTriggerOnShake.Location = new System.Drawing.Point(0, 0);
            this.cbxTriggerOnShake.Name = "cbxTriggerOnShake";
            this.cbxTriggerOnShake.Size = new System.Drawing.Size(480, 40);
            this.cbxTriggerOnShake.TabIndex = 0;
            this.cbxTriggerOnShake.Text = "Trigger announcements on shake";
            // 
            // pnlShakeAxis
            // 
            this.pnlShakeAxis.Controls.Add(this.cbxAxis);
            this.pnlShakeAxis.Controls.Add(this.lblAxis);
            this.pnlShakeAxis.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlShakeAxis.Location = new System.Drawing.Point(0, 40);
            this.pnlShakeAxis.Name = "pnlShakeAxis";
            this.pnlShakeAxis.Size = new System.Drawing.Size(480, 46);
            // 
            // cbxAxis
            // 
            this.cbxAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxAxis.Location = new System.Drawing.Point(200, 0);
            this.cbxAxis.Name = "cbxAxis";
            this.cbxAxis.Size = new System.Drawing.Size(280, 41);
            this.cbxAxis.TabIndex = 1;
            // 
            // lblAxis
            // 
            this.lblAxis.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAxis.Location = new System.Drawing.Point(0, 0);
            this.lblAxis.Name = "lblAxis";
            this.lblAxis.Size = new System.Drawing.Size(200, 46);
            this.lblAxis.Text = "Axis";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbForce);
            this.panel1.Controls.Add(this.lblForce);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 46);
            // 
            // tbForce
            // 
            this.tbForce.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbForce.Location = new System.Drawing.Point(200, 0);
            this.tbForce.Maximum = 25;
            this.tbForce.Minimum = 3;
            this.tbForce.Name = "tbForce";
            this.tbForce.Size = new System.Drawing.Size(280, 46);
            this.tbForce.TabIndex = 6;
            this.tbForce.Value = 3;
            // 
            // lblForce
            // 
            this.lblForce.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblForce.Location = new System.Drawing.Point(0, 0);
            this.lblForce.Name = "lblForce";
            this.lblForce.Size = new System.Drawing.Size(200, 46);
            this.lblForce.Text = "Required force";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbxShakes);
            this.panel2.Controls.Add(this.lblNrOfShakes);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(480, 58);
            // 
            // cbxShakes
            // 
            this.cbxShakes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxShakes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxShakes.Location = new System.Drawing.Point(200, 0);
            this.cbxShakes.Name = "cbxShakes";
            this.cbxShakes.Size = new System.Drawing.Size(280, 41);
            this.cbxShakes.TabIndex = 1;
            // 
            // lblNrOfShakes
            // 
            this.lblNrOfShakes.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNrOfShakes.Location = new System.Drawing.Point(0, 0);
            this.lblNrOfShakes.Name = "lblNrOfShakes";
            this.lblNrOfShakes.Size = new System.Drawing.Size(200, 58);
            this.lblNrOfShakes.Text = "Nr. of Shakes";
            // 
            // SensorsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlShakeAxis);
            this.Controls.Add(this.cbxTriggerOnShake);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "SensorsForm";
            this.Text = "Sensors";
            this.pnlShakeAxis.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
