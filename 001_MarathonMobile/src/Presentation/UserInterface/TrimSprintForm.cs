/*
 * Lets the user trim a sprint by moving a start node and an end node along its linked node chain,
 * then builds a partial sprint from the nodes kept. The arrow buttons call RemoveNode or AddNode
 * once, or five times for the double arrows. Those methods move the two nodes and keep running
 * totals of the time and distance cut before the start and after the end. UpdateDynamicLabels then
 * shows the cut amounts and the remaining result. OK turns the chosen span into ModifiedSprint,
 * and Cancel leaves it null.
 */
namespace Marathon.Mobile.Presentation.UserInterface
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Marathon.Mobile.Services;
    using Marathon.Mobile.Services.FormatServices;
    using Marathon.Shared.Model;
    using Marathon.Shared.Utilities;

    public class TrimSprintForm : Form
    {
        private readonly Sprint _sprint;
        /// <summary>
        /// _distanceBefore and _timeBefore hold the sums of Distance and Timespan over the nodes
        /// after First up to and including _startNode. _distanceAfter and _timeAfter do the same
        /// for the nodes after _endNode up to Last, so a node's values act as the segment leading
        /// into it.
        /// </summary>
        private double _distanceAfter;
        private double _distanceBefore;
        private TimeSpan _timeAfter;
        private TimeSpan _timeBefore;
        /// <summary>
        /// These start at the sprint's First and Last nodes, so nothing is cut when the form opens.
        /// </summary>
        private SprintNode _startNode;
        private SprintNode _endNode;

        private readonly FormatService _formatService;

        #region Designer fields

        private IContainer components;
        private MainMenu menu;
        private MenuItem miOk;
        private MenuItem miCancel;
        private Panel pnlCurrentResult;
        private Panel pnlSeparator;
        private Label lblCurrentResult;
        private Label lblCutEnd;
        private Label lblCutStart;
        private Panel panel1;
        private Label lblEnd;
        private Button btnEndPlus;
        private Button btnEndPlus2;
        private Button btnEndMinus;
        private Button btnEndMinus2;
        private Panel pnlStart;
        private Label lblStart;
        private Button btnStartPlus;
        private Button btnStartPlus2;
        private Button btnStartMinus;
        private Button btnStartMinus2;

        #endregion

        public TrimSprintForm(Sprint sprint)
        {
            _formatService = new FormatService(Global.Settings);

            _sprint = sprint;
            _startNode = sprint.First;
            _endNode = sprint.Last;

            // The wait cursor stays on through layout and localization and is reset in OnLoad.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            InitializeLocalization();

            miOk.Click += miOk_Click;
            miCancel.Click += miCancel_Click;

            btnEndMinus.Click += btnEndMinus_Click;
            btnEndMinus2.Click += btnEndMinus2_Click;
            btnStartMinus.Click += btnStartMinus_Click;
            btnStartMinus2.Click += btnStartMinus2_Click;
            btnEndPlus.Click += btnEndPlus_Click;
            btnEndPlus2.Click += btnEndPlus2_Click;
            btnStartPlus.Click += btnStartPlus_Click;
            btnStartPlus2.Click += btnStartPlus2_Click;
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        /// <summary>
        /// Stays null unless OK is confirmed.
        /// </summary>
        public Sprint ModifiedSprint { get; set; }

        private void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void miOk_Click(object sender, EventArgs e)
        {
            // An unsaved sprint needs confirmation first. If the user does not choose OK in the
            // message box, the form stays open and nothing changes.
            if (_sprint.Saved == false && MessageBox.Show(MiscFormResources.ChangesCannotBeReverted, MiscFormResources.Information, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                return;
                
            // The result is Yes, not OK, and ModifiedSprint is assigned before Close so the caller
            // can read it afterwards.
            DialogResult = DialogResult.Yes;
            Cursor.Current = Cursors.WaitCursor;
            ModifiedSprint = Sprint.GetPartialSprint(_startNode, _endNode);
            Cursor.Current = Cursors.Default;
            Close();
        }

        private void InitializeLocalization()
        {
            miOk.Text = MenuResources.Ok;
            miCancel.Text = MenuResources.Cancel;

            Text = MiscFormResources.TrimTitle;
            lblStart.Text = MiscFormResources.TrimStart;
            lblEnd.Text = MiscFormResources.TrimEnd;

            UpdateDynamicLabels();
        }

        private void UpdateDynamicLabels()
        {
            // Repeated adding and subtracting of the same doubles can leave a small nonzero
            // residue. Values within 0.001 of zero are snapped to 0 so they display as nothing
            // cut.
            if (Math.Abs(_distanceBefore) < 0.001)
                _distanceBefore = 0;
             
            if (Math.Abs(_distanceAfter) < 0.001)
               _distanceAfter = 0;

            var distBeforeAsString = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _distanceBefore);
            var distAfterAsString = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _distanceAfter);
            // The result is the whole sprint distance minus both cut amounts. The label below
            // takes the same approach with TimeElapsed.
            var resultAsString = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", _sprint.Distance - _distanceAfter - _distanceBefore);

            // The speeds shown are the AverageSpeed of the current start and end nodes.
            var startSpeedAsString = string.Format(_formatService.SpeedFormatProvider, "{0:##S}", _startNode.AverageSpeed);
            var endSpeedAsString = string.Format(_formatService.SpeedFormatProvider, "{0:##S}", _endNode.AverageSpeed);

            lblCutStart.Text = string.Format(MiscFormResources.TrimCutBeforeStart,
                                             _timeBefore.ToStringHhmmss(),
                                             distBeforeAsString,
                                             startSpeedAsString);

            lblCutEnd.Text = string.Format(MiscFormResources.TrimCutAfterEnd,
                                           _timeAfter.ToStringHhmmss(),
                                           distAfterAsString,
                                           endSpeedAsString);

            lblCurrentResult.Text = string.Format(MiscFormResources.TrimResultCurrently,
                                                  (_sprint.TimeElapsed - _timeBefore - _timeAfter).ToStringHhmmss(),
                                                  resultAsString);
        }

        private void btnStartPlus2_Click(object sender, EventArgs e)
        {
            // Moves the start five nodes later. Once the guards in RemoveNode stop it, the
            // remaining iterations do nothing.
            for (var i = 0; i < 5; i++)
                RemoveNode(NodePosition.Start);

            UpdateDynamicLabels();
        }

        private void btnStartPlus_Click(object sender, EventArgs e)
        {
            RemoveNode(NodePosition.Start);

            UpdateDynamicLabels();
        }
        
        private void btnEndPlus2_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < 5; i++)
                AddNode(NodePosition.End);

            UpdateDynamicLabels();
        }

        private void btnEndPlus_Click(object sender, EventArgs e)
        {
            AddNode(NodePosition.End);

            UpdateDynamicLabels();
        }

        private void btnStartMinus2_Click(object sender, EventArgs e)
        {
            // Moves the start up to five nodes earlier, stopping silently at the sprint's first
            // node.
            for (var i = 0; i < 5; i++)
                AddNode(NodePosition.Start);

            UpdateDynamicLabels();
        }

        private void btnStartMinus_Click(object sender, EventArgs e)
        {
            AddNode(NodePosition.Start);

            UpdateDynamicLabels();
        }

        private void btnEndMinus2_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < 5; i++)
                RemoveNode(NodePosition.End);

            UpdateDynamicLabels();
        }

        private void btnEndMinus_Click(object sender, EventArgs e)
        {
            RemoveNode(NodePosition.End);

            UpdateDynamicLabels();
        }

        /// <summary>
        /// Narrows the kept span by one node at the requested end. If the move would leave start
        /// and end adjacent, nothing happens, so at least one segment is always kept.
        /// </summary>
        private void RemoveNode(NodePosition position)
        {
            if (position == NodePosition.End)
            {
                if (_endNode.Previous != null)
                {
                    // If the end's previous node is the start, the two are adjacent and the end
                    // cannot move back.
                    if (_endNode.Previous != _startNode)
                    {
                        // The segment given up here leads into the current end node, so that
                        // node's own Distance and Timespan are added before stepping back.
                        _distanceAfter += _endNode.Distance;
                        _timeAfter += _endNode.Timespan;

                        _endNode = _endNode.Previous;
                    }
                }
            }

            if (position == NodePosition.Start)
            {
                if (_startNode.Next != null)
                {
                    if (_startNode.Next != _endNode)
                    {
                        // When moving the start forward, the segment given up leads into the next
                        // node. Example: start at node A, moving to B adds B's Distance.
                        _distanceBefore += _startNode.Next.Distance;
                        _timeBefore += _startNode.Next.Timespan;

                        _startNode = _startNode.Next;
                    }
                }
            }

        }

        /// <summary>
        /// Widens the kept span by one node, exactly undoing what RemoveNode did. At First or Last
        /// it does nothing.
        /// </summary>
        private void AddNode(NodePosition position)
        {
            if (position == NodePosition.Start)
            {
                if (_startNode.Previous != null)
                {
                    // This subtracts the current start node's values, the same ones added when the
                    // start arrived here from its previous node.
                    _distanceBefore -= _startNode.Distance;
                    _timeBefore -= _startNode.Timespan;

                    _startNode = _startNode.Previous;
                }
            }

            if (position == NodePosition.End)
            {
                if (_endNode.Next != null)
                {
                    // The next node's segment is restored, the mirror of the end branch in
                    // RemoveNode.
                    _distanceAfter -= _endNode.Next.Distance;
                    _timeAfter -= _endNode.Next.Timespan;

                    _endNode = _endNode.Next;
                }
            }
        }

        #region Auto generated code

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
            this.pnlCurrentResult = new System.Windows.Forms.Panel();
            this.lblCurrentResult = new System.Windows.Forms.Label();
            this.lblCutEnd = new System.Windows.Forms.Label();
            this.lblCutStart = new System.Windows.Forms.Label();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.pnlStart = new System.Windows.Forms.Panel();
            this.lblStart = new System.Windows.Forms.Label();
            this.btnStartPlus = new System.Windows.Forms.Button();
            this.btnStartPlus2 = new System.Windows.Forms.Button();
            this.btnStartMinus = new System.Windows.Forms.Button();
            this.btnStartMinus2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblEnd = new System.Windows.Forms.Label();
            this.btnEndPlus = new System.Windows.Forms.Button();
            this.btnEndPlus2 = new System.Windows.Forms.Button();
            this.btnEndMinus = new System.Windows.Forms.Button();
            this.btnEndMinus2 = new System.Windows.Forms.Button();
            this.pnlCurrentResult.SuspendLayout();
            this.pnlStart.SuspendLayout();
            this.panel1.SuspendLayout();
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
            // pnlCurrentResult
            // 
            this.pnlCurrentResult.Controls.Add(this.panel1);
            this.pnlCurrentResult.Controls.Add(this.pnlStart);
            this.pnlCurrentResult.Controls.Add(this.lblCurrentResult);
            this.pnlCurrentResult.Controls.Add(this.lblCutEnd);
            this.pnlCurrentResult.Controls.Add(this.lblCutStart);
            this.pnlCurrentResult.Controls.Add(this.pnlSeparator);
            this.pnlCurrentResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCurrentResult.Location = new System.Drawing.Point(0, 0);
            this.pnlCurrentResult.Name = "pnlCurrentResult";
            this.pnlCurrentResult.Size = new System.Drawing.Size(480, 536);
            // 
            // lblCurrentResult
            // 
            this.lblCurrentResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCurrentResult.Location = new System.Drawing.Point(0, 171);
            this.lblCurrentResult.Name = "lblCurrentResult";
            this.lblCurrentResult.Size = new System.Drawing.Size(480, 60);
            this.lblCurrentResult.Text = "Result is currently 00:00:00 / 000 m.";
            // 
            // lblCutEnd
            // 
            this.lblCutEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCutEnd.Location = new System.Drawing.Point(0, 86);
            this.lblCutEnd.Name = "lblCutEnd";
            this.lblCutEnd.Size = new System.Drawing.Size(480, 85);
            this.lblCutEnd.Text = "00:00:00 / 000 m cut of at the end.";
            // 
            // lblCutStart
            // 
            this.lblCutStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCutStart.Location = new System.Drawing.Point(0, 1);
            this.lblCutStart.Name = "lblCutStart";
            this.lblCutStart.Size = new System.Drawing.Size(480, 85);
            this.lblCutStart.Text = "00:00:00 / 000 m cut of before the start.";
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator.Location = new System.Drawing.Point(0, 0);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(480, 1);
            // 
            // pnlStart
            // 
            this.pnlStart.Controls.Add(this.lblStart);
            this.pnlStart.Controls.Add(this.btnStartPlus);
            this.pnlStart.Controls.Add(this.btnStartPlus2);
            this.pnlStart.Controls.Add(this.btnStartMinus);
            this.pnlStart.Controls.Add(this.btnStartMinus2);
            this.pnlStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlStart.Location = new System.Drawing.Point(0, 231);
            this.pnlStart.Name = "pnlStart";
            this.pnlStart.Size = new System.Drawing.Size(480, 77);
            // 
            // lblStart
            // 
            this.lblStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStart.Location = new System.Drawing.Point(154, 0);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(172, 77);
            this.lblStart.Text = "Start";
            this.lblStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnStartPlus
            // 
            this.btnStartPlus.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnStartPlus.Location = new System.Drawing.Point(326, 0);
            this.btnStartPlus.Name = "btnStartPlus";
            this.btnStartPlus.Size = new System.Drawing.Size(77, 77);
            this.btnStartPlus.TabIndex = 3;
            this.btnStartPlus.Text = ">";
            // 
            // btnStartPlus2
            // 
            this.btnStartPlus2.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnStartPlus2.Location = new System.Drawing.Point(403, 0);
            this.btnStartPlus2.Name = "btnStartPlus2";
            this.btnStartPlus2.Size = new System.Drawing.Size(77, 77);
            this.btnStartPlus2.TabIndex = 2;
            this.btnStartPlus2.Text = "->";
            // 
            // btnStartMinus
            // 
            this.btnStartMinus.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnStartMinus.Location = new System.Drawing.Point(77, 0);
            this.btnStartMinus.Name = "btnStartMinus";
            this.btnStartMinus.Size = new System.Drawing.Size(77, 77);
            this.btnStartMinus.TabIndex = 1;
            this.btnStartMinus.Text = "<";
            // 
            // btnStartMinus2
            // 
            this.btnStartMinus2.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnStartMinus2.Location = new System.Drawing.Point(0, 0);
            this.btnStartMinus2.Name = "btnStartMinus2";
            this.btnStartMinus2.Size = new System.Drawing.Size(77, 77);
            this.btnStartMinus2.TabIndex = 0;
            this.btnStartMinus2.Text = "<-";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblEnd);
            this.panel1.Controls.Add(this.btnEndPlus);
            this.panel1.Controls.Add(this.btnEndPlus2);
            this.panel1.Controls.Add(this.btnEndMinus);
            this.panel1.Controls.Add(this.btnEndMinus2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 308);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 77);
            // 
            // lblEnd
            // 
            this.lblEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEnd.Location = new System.Drawing.Point(154, 0);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(172, 77);
            this.lblEnd.Text = "End";
            this.lblEnd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnEndPlus
            // 
            this.btnEndPlus.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnEndPlus.Location = new System.Drawing.Point(326, 0);
            this.btnEndPlus.Name = "btnEndPlus";
            this.btnEndPlus.Size = new System.Drawing.Size(77, 77);
            this.btnEndPlus.TabIndex = 3;
            this.btnEndPlus.Text = ">";
            // 
            // btnEndPlus2
            // 
            this.btnEndPlus2.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnEndPlus2.Location = new System.Drawing.Point(403, 0);
            this.btnEndPlus2.Name = "btnEndPlus2";
            this.btnEndPlus2.Size = new System.Drawing.Size(77, 77);
            this.btnEndPlus2.TabIndex = 2;
            this.btnEndPlus2.Text = "->";
            // 
            // btnEndMinus
            // 
            this.btnEndMinus.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEndMinus.Location = new System.Drawing.Point(77, 0);
            this.btnEndMinus.Name = "btnEndMinus";
            this.btnEndMinus.Size = new System.Drawing.Size(77, 77);
            this.btnEndMinus.TabIndex = 1;
            this.btnEndMinus.Text = "<";
            // 
            // btnEndMinus2
            // 
            this.btnEndMinus2.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEndMinus2.Location = new System.Drawing.Point(0, 0);
            this.btnEndMinus2.Name = "btnEndMinus2";
            this.btnEndMinus2.Size = new System.Drawing.Size(77, 77);
            this.btnEndMinus2.TabIndex = 0;
            this.btnEndMinus2.Text = "<-";
            // 
            // TrimSprintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.pnlCurrentResult);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "TrimSprintForm";
            this.Text = "Trim Result";
            this.pnlCurrentResult.ResumeLayout(false);
            this.pnlStart.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Tells RemoveNode and AddNode which end of the kept span to move.
        /// </summary>
        private enum NodePosition
        {
            Start,
            End
        }
    }
}
