/*
 * Dialog for choosing a track. The list box is bound to the ordered tracks from XmlRepository,
 * shows each track's Name, uses Id as the value, and preselects the current track when one is
 * given. Ok closes with DialogResult.Yes, Cancel closes with DialogResult.Cancel, and the caller
 * reads SelectedTrack.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class TrackForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem miOk;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.ListBox lbxTrack;

        public TrackForm(Track currentTrack)
        {
            // The wait cursor covers the repository read; OnLoad resets it.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            InitializeLocalization();

            var repo = new XmlRepository();
            // The data source is bound before DisplayMember and ValueMember are set; both must
            // name properties of Track.
            lbxTrack.DataSource = repo.GetOrderedTracks();
            lbxTrack.DisplayMember = "Name";
            lbxTrack.ValueMember = "Id";

            // Selecting by value needs ValueMember to be set first. With a null track, the list
            // box keeps its default selection.
            if (currentTrack != null)
                lbxTrack.SelectedValue = currentTrack.Id;

            miOk.Click += miOk_Click;
            miCancel.Click += miCancel_Click;
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        private void InitializeLocalization()
        {
            this.Text = MiscFormResources.TrackSelectionTitle;
            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;
        }

        void miCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void miOk_Click(object sender, EventArgs e)
        {
            // Acceptance is reported as Yes, not OK, so callers must compare against
            // DialogResult.Yes.
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        public Track SelectedTrack
        {
            get 
            {
                // The "as" cast returns null when no item is selected.
                return (lbxTrack.SelectedItem as Track);
            }
        }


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
            this.menu = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lbxTrack = new System.Windows.Forms.ListBox();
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
            // lbxTrack
            // 
            this.lbxTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxTrack.Location = new System.Drawing.Point(0, 0);
            this.lbxTrack.Name = "lbxTrack";
            this.lbxTrack.Size = new System.Drawing.Size(480, 524);
            this.lbxTrack.TabIndex = 0;
            // 
            // TrackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.lbxTrack);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "TrackForm";
            this.Text = "Select a track";
            this.ResumeLayout(false);

        }

        #endregion
    }

}
