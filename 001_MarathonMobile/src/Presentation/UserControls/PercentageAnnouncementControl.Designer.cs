using System.ComponentModel;
using System.Windows.Forms;
namespace Marathon.Mobile.Presentation.UserControls
{
	partial class PercentageAnnouncementControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbxPercentageAnnouncement = new System.Windows.Forms.CheckBox();
			this.tbPercentage = new System.Windows.Forms.TrackBar();
			this.lblAnnounceEvery = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ddlPlayHalfWay = new System.Windows.Forms.ComboBox();
			this.cbxPlayHalfWay = new System.Windows.Forms.CheckBox();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbxPercentageAnnouncement
			// 
			this.cbxPercentageAnnouncement.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbxPercentageAnnouncement.Location = new System.Drawing.Point(0, 0);
			this.cbxPercentageAnnouncement.Name = "cbxPercentageAnnouncement";
			this.cbxPercentageAnnouncement.Size = new System.Drawing.Size(383, 40);
			this.cbxPercentageAnnouncement.TabIndex = 5;
			this.cbxPercentageAnnouncement.Text = "Percentage";
			// 
			// tbPercentage
			// 
			this.tbPercentage.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbPercentage.LargeChange = 1;
			this.tbPercentage.Location = new System.Drawing.Point(0, 40);
			this.tbPercentage.Maximum = 20;
			this.tbPercentage.Minimum = 1;
			this.tbPercentage.Name = "tbPercentage";
			this.tbPercentage.Size = new System.Drawing.Size(383, 60);
			this.tbPercentage.SmallChange = 5;
			this.tbPercentage.TabIndex = 9;
			this.tbPercentage.Value = 1;
			this.tbPercentage.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
			// 
			// lblAnnounceEvery
			// 
			this.lblAnnounceEvery.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblAnnounceEvery.Location = new System.Drawing.Point(0, 100);
			this.lblAnnounceEvery.Name = "lblAnnounceEvery";
			this.lblAnnounceEvery.Size = new System.Drawing.Size(383, 40);
			this.lblAnnounceEvery.Text = "Announce every x%.";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 183);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(383, 1);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ddlPlayHalfWay);
			this.panel2.Controls.Add(this.cbxPlayHalfWay);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 140);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(383, 43);
			// 
			// ddlPlayHalfWay
			// 
			this.ddlPlayHalfWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPlayHalfWay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ddlPlayHalfWay.Location = new System.Drawing.Point(299, 0);
			this.ddlPlayHalfWay.Name = "ddlPlayHalfWay";
			this.ddlPlayHalfWay.Size = new System.Drawing.Size(84, 41);
			this.ddlPlayHalfWay.TabIndex = 1;
			// 
			// cbxPlayHalfWay
			// 
			this.cbxPlayHalfWay.Dock = System.Windows.Forms.DockStyle.Left;
			this.cbxPlayHalfWay.Location = new System.Drawing.Point(0, 0);
			this.cbxPlayHalfWay.Name = "cbxPlayHalfWay";
			this.cbxPlayHalfWay.Size = new System.Drawing.Size(299, 43);
			this.cbxPlayHalfWay.TabIndex = 0;
			this.cbxPlayHalfWay.Text = "Play on 50%";
			// 
			// PercentageAnnouncementControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.lblAnnounceEvery);
			this.Controls.Add(this.tbPercentage);
			this.Controls.Add(this.cbxPercentageAnnouncement);
			this.Name = "PercentageAnnouncementControl";
			this.Size = new System.Drawing.Size(383, 187);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private CheckBox cbxPercentageAnnouncement;
		private TrackBar tbPercentage;
		private Label lblAnnounceEvery;
		private Panel panel1;
		private Panel panel2;
		private ComboBox ddlPlayHalfWay;
		private CheckBox cbxPlayHalfWay;
	}
}
