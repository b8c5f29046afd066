/*
 * A dialog that files a recorded sprint under an existing track or a newly named one, with a
 * travel method and a note, then writes the sprint and the track list back through an
 * XmlRepository. The constructor loads tracks and travel methods into two combo boxes and
 * preselects values from the sprint's stored reference when the sprint is already saved, otherwise
 * from the passed track and method or the last-used settings. The New check box switches between
 * picking a listed track and typing a name. Save validates the input, resolves calibration, moves
 * the sprint's reference to the chosen or new track, saves everything, prunes unused tracks and
 * records last-used choices; Cancel just closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class SaveForm : Form
    {
        #region Designer generated code

        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private MainMenu menu;
        private MenuItem miSave;
        private MenuItem miCancel;
        private Panel pnlTrack;
        private ComboBox ddlTrack;
        private Label lblTrack;
        private Panel pnlNewTrack;
        private TextBox txtNewTrack;
        private CheckBox chkNewTrack;
        private Panel panel1;
        private Panel panel2;
        private ComboBox cbxMethod;
        private Label lblMethod;
        private TextBox txtNote;
        private Label lblNotes;
        #endregion

        /// <summary>
        /// Created in the constructor and used for every load and save in this form.
        /// </summary>
        private readonly XmlRepository _repository;
        /// <summary>
        /// Loaded once and bound to ddlTrack; Save adds to or changes this same list and then
        /// writes all of it back.
        /// </summary>
        private readonly System.Collections.Generic.List<Track> _tracks;
        private readonly Sprint _sprint;
        private readonly CalibrationService _calibrationService;

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new System.Windows.Forms.MainMenu();
            this.miSave = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.pnlTrack = new System.Windows.Forms.Panel();
            this.ddlTrack = new System.Windows.Forms.ComboBox();
            this.lblTrack = new System.Windows.Forms.Label();
            this.pnlNewTrack = new System.Windows.Forms.Panel();
            this.txtNewTrack = new System.Windows.Forms.TextBox();
            this.chkNewTrack = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxMethod = new System.Windows.Forms.ComboBox();
            this.lblMethod = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.pnlTrack.SuspendLayout();
            this.pnlNewTrack.SuspendLayout();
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
            // pnlTrack
            // 
            this.pnlTrack.Controls.Add(this.ddlTrack);
            this.pnlTrack.Controls.Add(this.lblTrack);
            this.pnlTrack.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTrack.Location = new System.Drawing.Point(0, 0);
            this.pnlTrack.Name = "pnlTrack";
            this.pnlTrack.Size = new System.Drawing.Size(480, 46);
            // 
            // ddlTrack
            // 
            this.ddlTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlTrack.Location = new System.Drawing.Point(167, 0);
            this.ddlTrack.Name = "ddlTrack";
            this.ddlTrack.Size = new System.Drawing.Size(313, 41);
            this.ddlTrack.TabIndex = 0;
            // 
            // lblTrack
            // 
            this.lblTrack.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTrack.Location = new System.Drawing.Point(0, 0);
            this.lblTrack.Name = "lblTrack";
            this.lblTrack.Size = new System.Drawing.Size(167, 46);
            this.lblTrack.Text = "Track";
            // 
            // pnlNewTrack
            // 
            this.pnlNewTrack.Controls.Add(this.txtNewTrack);
            this.pnlNewTrack.Controls.Add(this.chkNewTrack);
            this.pnlNewTrack.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNewTrack.Location = new System.Drawing.Point(0, 46);
            this.pnlNewTrack.Name = "pnlNewTrack";
            this.pnlNewTrack.Size = new System.Drawing.Size(480, 46);
            // 
            // txtNewTrack
            // 
            this.txtNewTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNewTrack.Location = new System.Drawing.Point(167, 0);
            this.txtNewTrack.MaxLength = 32;
            this.txtNewTrack.Name = "txtNewTrack";
            this.txtNewTrack.Size = new System.Drawing.Size(313, 41);
            this.txtNewTrack.TabIndex = 2;
            // 
            // chkNewTrack
            // 
            this.chkNewTrack.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkNewTrack.Location = new System.Drawing.Point(0, 0);
            this.chkNewTrack.Name = "chkNewTrack";
            this.chkNewTrack.Size = new System.Drawing.Size(167, 46);
            this.chkNewTrack.TabIndex = 1;
            this.chkNewTrack.Text = "New";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 92);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 3);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbxMethod);
            this.panel2.Controls.Add(this.lblMethod);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 95);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(480, 44);
            // 
            // cbxMethod
            // 
            this.cbxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxMethod.Location = new System.Drawing.Point(167, 0);
            this.cbxMethod.Name = "cbxMethod";
            this.cbxMethod.Size = new System.Drawing.Size(313, 41);
            this.cbxMethod.TabIndex = 3;
            // 
            // lblMethod
            // 
            this.lblMethod.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMethod.Location = new System.Drawing.Point(0, 0);
            this.lblMethod.Name = "lblMethod";
            this.lblMethod.Size = new System.Drawing.Size(167, 44);
            this.lblMethod.Text = "Method";
            // 
            // txtNote
            // 
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNote.Location = new System.Drawing.Point(0, 179);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(480, 357);
            this.txtNote.TabIndex = 4;
            // 
            // lblNotes
            // 
            this.lblNotes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNotes.Location = new System.Drawing.Point(0, 139);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(480, 40);
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlNewTrack);
            this.Controls.Add(this.pnlTrack);
            this.ControlBox = false;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "SaveForm";
            this.Text = "Save";
            this.pnlTrack.ResumeLayout(false);
            this.pnlNewTrack.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// uploadNote fills the note box first but is replaced by a stored note when the saved
        /// sprint's reference is found; uploadTravelMethod is used only for a sprint that is not
        /// yet saved.
        /// </summary>
        public SaveForm(Sprint sprint, Track track, CalibrationService calibrationService, string uploadNote, int? uploadTravelMethod)        
        {
            // The wait cursor stays until OnLoad resets it.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();
            // Must follow InitializeComponent, because it replaces the designer's fixed texts on
            // controls that only exist after that call.
            InitalizeLocalization();

            miSave.Click += miSave_Click;
            miCancel.Click += miCancel_Click;

            chkNewTrack.CheckStateChanged += chkNewTrack_CheckStateChanged;

            _sprint = sprint;
            _calibrationService = calibrationService;

            _repository = new XmlRepository();
            _tracks = _repository.GetOrderedTracks();

            ddlTrack.DataSource = _tracks;
            // ValueMember is Id, so SelectedValue is a Track's Guid; the constructor and Save both
            // select and read tracks by that Guid.
            ddlTrack.ValueMember = "Id";
            ddlTrack.DisplayMember = "Name";

            cbxMethod.DataSource = _repository.GetTravelMethods();
            cbxMethod.DisplayMember = "Name";
            cbxMethod.ValueMember = "Id";

            txtNote.Text = uploadNote;

            if (_tracks.Count == 0)
            {
                // Checking the box also raises the CheckStateChanged handler attached above, which
                // enables the name box; with an empty list, typing a name is the only way to save.
                chkNewTrack.Checked = true;
                ddlTrack.Enabled = false;
            }
            else
            {
                // List mode by default, so the name box stays disabled until New is checked.
                txtNewTrack.Enabled = false;
            }

            if (sprint.Saved)
            {
                // The track is looked up by the sprint's id; its matching reference then supplies
                // the stored travel method and note.
                Track foundTrack = _repository.GetTrack(sprint.Id);

                if (foundTrack != null)
                {
                    ddlTrack.SelectedValue = foundTrack.Id;
                    var reference = foundTrack.Sprints.FirstOrDefault(x => x.Id == sprint.Id);

                    if (reference != null)
                    {
                        cbxMethod.SelectedValue = reference.TravelMethod;
                        txtNote.Text = reference.Note;
                    }
                }
            }
            else
            {
                // An explicitly passed track or method takes precedence over the last-used values
                // kept in Global.Settings.
                ddlTrack.SelectedValue = track != null ? track.Id : Global.Settings.LastUsedTrack;
                cbxMethod.SelectedValue = uploadTravelMethod != null ? (int)uploadTravelMethod : Global.Settings.LastUsedTravelMethod;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        private void InitalizeLocalization()
        {
            this.Text = Marathon.Mobile.Presentation.UserInterface.MiscFormResources.SaveFormTitle;
            miSave.Text = Marathon.Mobile.Presentation.UserInterface.MenuResources.Save;
            miCancel.Text = Marathon.Mobile.Presentation.UserInterface.MenuResources.Cancel;

            chkNewTrack.Text = Marathon.Mobile.Presentation.UserInterface.MiscFormResources.New;
            lblMethod.Text = Marathon.Mobile.Presentation.UserInterface.MiscFormResources.Method;
            lblNotes.Text = Marathon.Mobile.Presentation.UserInterface.MiscFormResources.Notes;
            lblTrack.Text = Marathon.Mobile.Presentation.UserInterface.MiscFormResources.Track;
        }

        /// <summary>
        /// Keeps exactly one of the two inputs enabled, matching the mode that ValidData and Save
        /// read from the same check box.
        /// </summary>
        private void chkNewTrack_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkNewTrack.Checked)
            {
                ddlTrack.Enabled = false;
                txtNewTrack.Enabled = true;
                txtNewTrack.Focus();
            }
            else
            {
                ddlTrack.Enabled = true;
                txtNewTrack.Enabled = false;
            }
        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            // Cancel here against Yes on Save lets the caller tell whether anything was written.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!ValidData())
            {
                // ValidData has already shown its own message, so only the cursor needs restoring.
                Cursor.Current = Cursors.Default;
                return;
            }

            // Calibration is resolved for the track chosen in the list, or for no track when a new
            // one is made. It feeds both the reference and the sprint's modifier.
            var calibrationSettings = _calibrationService.Get(_sprint.Id, chkNewTrack.Checked ? null : ddlTrack.SelectedItem as Track, false);

            // The reference copies the sprint's first and last point times, paused time and raw
            // distance, so a track can list the sprint without loading it.
            var sprintReference = new SprintReference
                                      {
                                          Id = _sprint.Id,
                                          Note = txtNote.Text,
                                          Start = _sprint.First.Time,
                                          Finnish = _sprint.Last.Time,
                                          Paused = _sprint.TimePaused,
                                          RawDistance = _sprint.RawDistance,
                                          TravelMethod = (int)cbxMethod.SelectedValue,
                                          CalibrationSettings = calibrationSettings
                                      };

            _sprint.TravelMethod = (int)cbxMethod.SelectedValue;
            // The sprint carries the same calibration value that the reference stores.
            _sprint.CalibrationModifier = calibrationSettings.CalibrationValue;

            if (_sprint.Saved)
            {
                //in case track has been changed, we need to remove the sprint reference from the other tracks
                var removeTrack = _tracks.FirstOrDefault(x => x.Sprints.Any(y => y.Id == _sprint.Id));

                if (removeTrack != null)
                {
                    // If the user keeps the same track, the reference is removed here and added
                    // again below, so track A holding sprint S still ends with one reference to S,
                    // not two.
                    removeTrack.Sprints.Remove(removeTrack.Sprints.FirstOrDefault(x => x.Id == _sprint.Id));
                }
            }

            // The sprint is saved before any track changes are written.
            _repository.SaveSprint(_sprint);

            if (chkNewTrack.Checked)     //new track
            {
                // The new track keeps the resolved calibration value, but a Custom mode is stored
                // as Application; any other mode is copied unchanged.
                var track = new Track
                                {
                                    Name = txtNewTrack.Text,
                                    Id = Guid.NewGuid(),
                                    Sprints = new System.Collections.Generic.List<SprintReference> { sprintReference },
                                    CalibrationSettings =
                                        new CalibrationSettings(calibrationSettings.CalibrationValue,
                                                                calibrationSettings.CalibrateWith ==
                                                                CalibrationEnum.Custom
                                                                    ? CalibrationEnum.Application
                                                                    : calibrationSettings.CalibrateWith)
                                };

                _tracks.Add(track);
                // A new track is recorded as last used here, since the check after saving skips
                // new-track mode.
                Global.Settings.LastUsedTrack = track.Id;
            }
            else         //add to existing track
            {
                // ValidData has ensured a selected item in this branch.
                var track = ddlTrack.SelectedItem as Track;
                track.Sprints.Add(sprintReference);
            }

            // Writes the whole list, including a new track and any reference moved out of an old
            // one.
            _repository.SaveTracks(_tracks);

            //we do this after saving all tracks in case the currect track was assigned the unused tag
            _repository.RemoveUnusedTracks();

            // The type checks skip the update when nothing is selected, so the previous setting
            // stays. A new track was set as last used above.
            if (!chkNewTrack.Checked && ddlTrack.SelectedValue is Guid)
                Global.Settings.LastUsedTrack = (Guid)ddlTrack.SelectedValue;

            if (cbxMethod.SelectedValue is int)
                Global.Settings.LastUsedTravelMethod = (int)cbxMethod.SelectedValue;

            // Yes marks a completed save for the caller.
            this.DialogResult = DialogResult.Yes;
            Cursor.Current = Cursors.Default;
            this.Close();
        }

        /// <summary>
        /// Returns false after showing a message when list mode has no selection or new-track mode
        /// has an empty name; a name of only spaces still passes, and the designer limits names to
        /// 32 characters.
        /// </summary>
        private bool ValidData()
        {
            if (!chkNewTrack.Checked && ddlTrack.SelectedItem == null)
            {
                MessageBox.Show(Marathon.Mobile.Presentation.UserInterface.MiscFormResources.TrackRequired, Marathon.Mobile.Presentation.UserInterface.MainResources.MessageBoxInformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (chkNewTrack.Checked && string.IsNullOrEmpty(txtNewTrack.Text))
            {
                MessageBox.Show(Marathon.Mobile.Presentation.UserInterface.MiscFormResources.TrackNameRequired, Marathon.Mobile.Presentation.UserInterface.MainResources.MessageBoxInformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }
    }
}
