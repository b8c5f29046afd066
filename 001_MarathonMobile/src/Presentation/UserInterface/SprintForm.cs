/*
 * Lets the user pick one recorded sprint from a track as a modal dialog, with the list filtered by
 * travel method and sorted by a clicked column. The constructor binds the repository's tracks and
 * travel methods to two combo boxes and then fills the list view. Every later change of track,
 * method or sort column rebuilds the whole list through UpdateSprintListBox. Each row's Tag holds
 * its SprintReference, which the selection properties read back after the dialog closes. The
 * static track cache of XmlRepository is switched on while the form is shown and off when it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class SprintForm : Form
    {
        private IContainer components;
        private MainMenu menu;
        private MenuItem miOk;
        private MenuItem miCancel;
        private Panel pnlTrack;
        private ComboBox cbxTrack;
        private Label lblTrack;
        private Panel panel1;
        private ComboBox cbxMethod;
        private Label lblTravelMethod;
        /// <summary>
        /// The Id column is one pixel wide; it carries the sprint Id as the row's Text so the
        /// constructor can find and preselect a row by Id.
        /// </summary>
        private ColumnHeader chId;
        private ColumnHeader chStart;
        private ColumnHeader chDistance;
        private ColumnHeader chTime;
        private ListView lvSprint;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            chId = new ColumnHeader();
            chStart = new ColumnHeader();
            chDistance = new ColumnHeader();
            chTime = new ColumnHeader();
            menu = new MainMenu();
            miOk = new MenuItem();
            miCancel = new MenuItem();
            pnlTrack = new Panel();
            cbxTrack = new ComboBox();
            lblTrack = new Label();
            panel1 = new Panel();
            cbxMethod = new ComboBox();
            lblTravelMethod = new Label();
            lvSprint = new ListView();
            pnlTrack.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // chId
            // 
            chId.Text = "Id";
            chId.Width = 1;
            // 
            // chStart
            // 
            chStart.Text = "Start";
            chStart.Width = 205;
            // 
            // chDistance
            // 
            chDistance.Text = "Distance";
            chDistance.Width = 115;
            // 
            // chTime
            // 
            chTime.Text = "Time";
            chTime.Width = 118;
            // 
            // menu
            // 
            menu.MenuItems.Add(miOk);
            menu.MenuItems.Add(miCancel);
            // 
            // miOk
            // 
            miOk.Text = "Ok";
            // 
            // miCancel
            // 
            miCancel.Text = "Cancel";
            // 
            // pnlTrack
            // 
            pnlTrack.Controls.Add(cbxTrack);
            pnlTrack.Controls.Add(lblTrack);
            pnlTrack.Dock = DockStyle.Top;
            pnlTrack.Location = new System.Drawing.Point(0, 0);
            pnlTrack.Name = "pnlTrack";
            pnlTrack.Size = new System.Drawing.Size(480, 43);
            // 
            // cbxTrack
            // 
            cbxTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxTrack.Dock = DockStyle.Fill;
            cbxTrack.Location = new System.Drawing.Point(146, 0);
            cbxTrack.Name = "cbxTrack";
            cbxTrack.Size = new System.Drawing.Size(334, 41);
            cbxTrack.TabIndex = 0;
            // 
            // lblTrack
            // 
            lblTrack.Dock = DockStyle.Left;
            lblTrack.Location = new System.Drawing.Point(0, 0);
            lblTrack.Name = "lblTrack";
            lblTrack.Size = new System.Drawing.Size(146, 43);
            lblTrack.Text = "Track";
            // 
            // panel1
            // 
            panel1.Controls.Add(cbxMethod);
            panel1.Controls.Add(lblTravelMethod);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 43);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(480, 46);
            // 
            // cbxMethod
            // 
            cbxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxMethod.Dock = DockStyle.Fill;
            cbxMethod.Location = new System.Drawing.Point(146, 0);
            cbxMethod.Name = "cbxMethod";
            cbxMethod.Size = new System.Drawing.Size(334, 41);
            cbxMethod.TabIndex = 1;
            // 
            // lblTravelMethod
            // 
            lblTravelMethod.Dock = DockStyle.Left;
            lblTravelMethod.Location = new System.Drawing.Point(0, 0);
            lblTravelMethod.Name = "lblTravelMethod";
            lblTravelMethod.Size = new System.Drawing.Size(146, 46);
            lblTravelMethod.Text = "Method";
            // 
            // lvSprint
            // 
            lvSprint.Columns.Add(chId);
            lvSprint.Columns.Add(chStart);
            lvSprint.Columns.Add(chDistance);
            lvSprint.Columns.Add(chTime);
            lvSprint.Dock = DockStyle.Fill;
            lvSprint.FullRowSelect = true;
            lvSprint.Location = new System.Drawing.Point(0, 89);
            lvSprint.Name = "lvSprint";
            lvSprint.Size = new System.Drawing.Size(480, 447);
            lvSprint.TabIndex = 2;
            lvSprint.View = View.Details;
            // 
            // SprintForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(480, 536);
            ControlBox = false;
            Controls.Add(lvSprint);
            Controls.Add(panel1);
            Controls.Add(pnlTrack);
            Location = new System.Drawing.Point(0, 52);
            Menu = menu;
            Name = "SprintForm";
            Text = "Select a sprint";
            pnlTrack.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        public SprintForm(Track currentTrack, Marathon.Shared.Model.Sprint selectedSprint)
        {
            // The wait cursor stays up through the repository loading below and is reset in
            // OnLoad.
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            InitializeLocalization();
            _repository = new XmlRepository();
            _repository.RemoveUnusedTracks(); //Remove all tracks which has no sprints

            // _tracks is both the combo data source and the list that SelectedSprint saves back
            // when it drops a reference that fails to load.
            _tracks = _repository.GetOrderedTracks();
            cbxTrack.DataSource = _tracks;
            cbxTrack.DisplayMember = "Name";
            cbxTrack.ValueMember = "Id";
            // The handler is attached after the data source is bound, so the binding itself does
            // not rebuild the list.
            cbxTrack.SelectedValueChanged += cbxTrack_SelectedValueChanged;

            var methods = _repository.GetTravelMethods();
            // Id 0 is the entry UpdateSprintListBox treats as no filter; selecting it here makes
            // the unfiltered list the default.
            methods.Add(new TravelMethod(0, TravelMethodResources.All));
            cbxMethod.DataSource = methods;
            cbxMethod.DisplayMember = "Name";
            cbxMethod.ValueMember = "Id";
            cbxMethod.SelectedValue = 0;
            cbxMethod.SelectedValueChanged += cbxMethod_SelectedValueChanged;

            _formatService = new FormatService(Global.Settings);
            // The sort key is the header text of the last clicked column; starting with the
            // localized Start text sorts by start time, ascending.
            _sortOrder = MiscFormResources.Start;
            if (currentTrack != null)
            {
                // This raises SelectedValueChanged, and so a rebuild, only when the value differs
                // from the track already selected.
                cbxTrack.SelectedValue = currentTrack.Id;
            }

            // This explicit rebuild covers the cases where no selection change fired, such as
            // currentTrack being null or already the first track.
            UpdateSprintListBox();
            if (selectedSprint != null)
            {
                // Matching is done on the row Text, which CreateSprintRow fills with the Id.
                var item = lvSprint.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Text == selectedSprint.Id.ToString());
                if (item != null)
                {
                    item.Selected = true;
                }
            }

            // The column and menu handlers are attached last, after the list is filled.
            lvSprint.ColumnClick += lvSprint_ColumnClick;
            miOk.Click += miOk_Click;
            miCancel.Click += miCancel_Click;
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            XmlRepository.CacheTracks = true;
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            XmlRepository.CacheTracks = false;
            base.OnClosing(e);
        }

        /// <summary>
        /// Clicking the current sort column flips the direction, while clicking another column
        /// switches the key and keeps the direction. Example: from Start ascending, a click on
        /// Start gives Start descending, and a click on Time then gives Time descending.
        /// </summary>
        private void lvSprint_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            string column = lvSprint.Columns[e.Column].Text;
            if (_sortOrder == column)
            {
                _descending = !_descending;
            }

            _sortOrder = column;
            UpdateSprintListBox();
        }

        private void InitializeLocalization()
        {
            Text = MiscFormResources.SprintSelectionTitle;
            miCancel.Text = MenuResources.Cancel;
            miOk.Text = MenuResources.Ok;
            lblTrack.Text = MiscFormResources.Track;
            lblTravelMethod.Text = MiscFormResources.Method;

            // These header texts must equal the resource strings, because lvSprint_ColumnClick
            // stores the clicked header text and CompareSprintRefs compares it against the same
            // resources; chId keeps "Id", so clicking it falls back to start-time order.
            chStart.Text = MiscFormResources.Start;
            chDistance.Text = MiscFormResources.Distance;
            chTime.Text = MiscFormResources.Time;
        }

        private void cbxMethod_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateSprintListBox();
        }

        private void cbxTrack_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateSprintListBox();
        }

        private void UpdateSprintListBox()
        {
            var track = cbxTrack.SelectedItem as Track;
            if (track != null)
            {
                Cursor.Current = Cursors.WaitCursor;

                List<SprintReference> sprints;
                // With id 0 the track's own Sprints list is used, so the Sort below reorders that
                // list in place; any other id gets a filtered copy.
                if ((int)cbxMethod.SelectedValue == 0) //Return all sprints
                {
                    sprints = track.Sprints;
                }
                else
                {
                    sprints = track.Sprints.Where(s => s.TravelMethod == (int)cbxMethod.SelectedValue)
                                           .OrderBy(s => String.Empty) //This is a hacked way to get an IOrderedEnumerable back
                                           .ToList();
                }

                sprints.Sort(CompareSprintRefs);

                AddSprints(sprints);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Compares by time, by distance, or by start for any other header text; the descending
        /// flag negates the result, so times 5 s and 9 s give a negative value ascending and a
        /// positive one descending.
        /// </summary>
        private int CompareSprintRefs(SprintReference x, SprintReference y)
        {
            int result;

            if (_sortOrder == MiscFormResources.Time)
            {
                result = x.Time.CompareTo(y.Time);
            }
            else if (_sortOrder == MiscFormResources.Distance)
            {
                result = x.Distance.CompareTo(y.Distance);
            }
            else
            {
                result = x.Start.CompareTo(y.Start);
            }

            if (_descending)
            {
                result *= -1;
            }

            return result;
        }

        private void AddSprints(IEnumerable<SprintReference> sprints)
        {
            // Clearing first makes each call replace every row, and the Tag keeps the reference
            // for the selection properties.
            lvSprint.Items.Clear();
            foreach (var sprintReference in sprints)
            {
                lvSprint.Items.Add(new ListViewItem(CreateSprintRow(sprintReference)) { Tag = sprintReference });
            }
        }

        private string[] CreateSprintRow(SprintReference sprint)
        {
            // Hours come from TotalHours so durations over a day do not wrap: 1 day 2 h 3 min 4 s
            // shows as 26:03:04.
            var t = sprint.Time;
            return new string[]
                      {
                          Convert.ToString(sprint.Id),
                          Convert.ToString(sprint.Start.ToLocalTime(), Global.CurrentCulture),
                          String.Format(_formatService.DistanceFormatProvider, "{0:##S}", sprint.Distance),
                          String.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds)
                      };
        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void miOk_Click(object sender, EventArgs e)
        {
            // The dialog stays open until a row is selected.
            if (SelectedSprintReference == null)
            {
                MessageBox.Show(MiscFormResources.ErrorNoSprintSelected);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        public SprintReference SelectedSprintReference
        {
            get
            {
                // Returns null when no row is selected.
                var item = lvSprint.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Selected);
                if (item != null)
                {
                    return item.Tag as SprintReference;
                }

                return default(SprintReference);
            }
        }

        public Marathon.Shared.Model.Sprint SelectedSprint
        {
            get
            {
                // Each read goes back to the repository for the full sprint, and the travel method
                // is copied from the reference onto it.
                var item = lvSprint.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Selected);
                if (item != null)
                {
                    var sprintRef = item.Tag as SprintReference;
                    if (sprintRef != null)
                    {
                        try 
                        {
                            var sprint = _repository.GetSprint(sprintRef.Id);
                            sprint.TravelMethod = sprintRef.TravelMethod;
                            return sprint;
                        }
                        catch(RepositoryException)
                        {
                            // When loading fails, the reference is removed from the track that
                            // holds it, all tracks are saved, and null is returned.
                            var track = _tracks.FirstOrDefault(x => x.Sprints.Any(y => y.Id == sprintRef.Id));
                            track.Sprints.Remove(sprintRef);
                            _repository.SaveTracks(_tracks);
                        }
                    }
                }

                return null;
            }
        }

        public Track SelectedTrack
        {
            get
            {
                // This is null when the combo box holds no tracks.
                return cbxTrack.SelectedItem as Track;
            }
        }

        private readonly XmlRepository _repository;
        private readonly List<Track> _tracks;
        private readonly FormatService _formatService;
        /// <summary>
        /// Holds a column header text that CompareSprintRefs matches against resource strings.
        /// </summary>
        private string _sortOrder;
        private bool _descending;
    }
}
