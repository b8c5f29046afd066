/*
 * Shows a read-only text summary of one sprint: the info service's label and value pairs, the
 * highest and lowest average speeds over a window of 60, and the track name and note when a track
 * is known. For a saved sprint the track is looked up through a new repository; otherwise the
 * caller's track is used.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.InfoServices;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class SprintInfoForm : Form
    {
        private readonly Sprint _sprint;
        private readonly Track _track;

        private System.ComponentModel.IContainer components;

        public SprintInfoForm(Sprint sprint, Track currentTrack)
        {
            Cursor.Current = Cursors.WaitCursor;
            _sprint = sprint;
            // Saved sprints take their track from the repository, looked up with the sprint's Id;
            // unsaved ones use currentTrack, which may be null.
            if (_sprint.Saved)
            {
                var repo = new XmlRepository();
                _track = repo.GetTrack(_sprint.Id);
            }
            else
            {
                _track = currentTrack;
            }

            // InitializeComponent must run before AddControls because it creates txtInfo.
            InitializeComponent();
            Text = MiscFormResources.SprintInfoFormTitle;
            AddControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        private void AddControls()
        {
            var formatter = new FormatService(Global.Settings);
            var infoService = new SprintInfoService(formatter.SpeedFormatProvider, formatter.DistanceFormatProvider, _sprint);

            var infoString = new StringBuilder();
            foreach(var item in infoService.GetItems())
            {
                infoString.AppendLine(string.Format("{0}: {1}", item.Value.Key, item.Value.Value));
            }

            SprintNode min, max;
            double minSpeed, maxSpeed;
            // The same 60 is passed to the speed calculation and formatted into both messages, so
            // each label names the window that was used.
            _sprint.GetAverageSpeedsOver(60, out min, out minSpeed, out max, out maxSpeed);
            var maxMessage = string.Format(MiscFormResources.MaxSpeedOverXSec, 60);
            var minMessage = string.Format(MiscFormResources.MinSpeedOverXSec, 60);
            infoString.AppendLine(string.Format(formatter.SpeedFormatProvider, maxMessage + " {0:##S}", maxSpeed)); 
            infoString.AppendLine(string.Format(formatter.SpeedFormatProvider, minMessage + " {0:##S}", minSpeed));

            if (_track != null)
            {
                infoString.AppendLine(string.Format("{0}: {1}", MiscFormResources.Track, _track.Name));
                var sprintRef = _track.Sprints.FirstOrDefault(x => x.Id == _sprint.Id);
                // The note is appended without a line break, so it ends the text.
                if (sprintRef != null && !string.IsNullOrEmpty(sprintRef.Note))
                {
                    infoString.Append(string.Format("{0}: {1}", MiscFormResources.Notes, sprintRef.Note));
                }
            }
            
            txtInfo.Text = infoString.ToString();
        }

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
            mainMenu1 = new System.Windows.Forms.MainMenu();
            txtInfo = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // txtInfo
            // 
            txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            txtInfo.Location = new System.Drawing.Point(0, 0);
            txtInfo.Multiline = true;
            txtInfo.Name = "txtInfo";
            txtInfo.ReadOnly = true;
            txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtInfo.Size = new System.Drawing.Size(480, 536);
            txtInfo.TabIndex = 0;
            // 
            // SprintInfoForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(480, 536);
            Controls.Add(txtInfo);
            Location = new System.Drawing.Point(0, 52);
            Menu = mainMenu1;
            Name = "SprintInfoForm";
            Text = "SprintInfoForm";
            ResumeLayout(false);
        }

        private MainMenu mainMenu1;
        private TextBox txtInfo;
    }
}
