/*
 * Shows a checkbox whose label is a caller-given text followed by an announcement interval read
 * from a trackbar. The trackbar's position is scaled by a multiplier: 1 in time mode, 100
 * otherwise, with the range set to match. Changing the trackbar rebuilds the label through
 * CheckBoxText. ChangeAnnouncementMode should be called before Value or CheckBoxText, since it
 * sets the mode, range and multiplier those depend on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Mobile.Utilities;

namespace Marathon.Mobile.Presentation.UserControls
{
    /// <summary>
    /// Controls announcements
    /// </summary>
    public class AnnouncementControl : UserControl
    {

        #region designer code (visual studio)
        private System.ComponentModel.IContainer components;
        private TrackBar trackBar;
        private CheckBox checkbox;
        private Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.checkbox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // trackBar
            // 
            this.trackBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.trackBar.LargeChange = 1;
            this.trackBar.Location = new System.Drawing.Point(0, 40);
            this.trackBar.Minimum = 1;
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(383, 60);
            this.trackBar.TabIndex = 3;
            this.trackBar.Value = 1;
            // 
            // checkbox
            // 
            this.checkbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkbox.Location = new System.Drawing.Point(0, 0);
            this.checkbox.Name = "checkbox";
            this.checkbox.Size = new System.Drawing.Size(383, 40);
            this.checkbox.TabIndex = 2;
            this.checkbox.Text = "Checkbox";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(383, 1);
            // 
            // AnnouncementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.checkbox);
            this.Name = "AnnouncementControl";
            this.Size = new System.Drawing.Size(383, 101);
            this.ResumeLayout(false);

        }
        #endregion

        readonly FormatService _formatService;

        /// <summary>
        /// Holds the caller's text without the interval suffix, so the label can be rebuilt each
        /// time the trackbar moves.
        /// </summary>
        string _checkboxText;
        AnnouncementMode _mode;
        /// <summary>
        /// Scale between the trackbar position and Value: 1 in time mode, 100 otherwise, set by
        /// ChangeAnnouncementMode.
        /// </summary>
        private int _multiplier = 1;

        /// <summary>
        /// Initializes a new AnnouncementControl
        /// </summary>
        public AnnouncementControl()
        {
            InitializeComponent();
            trackBar.ValueChanged += trackBar_ValueChanged;
            _formatService = new FormatService(Global.Settings);
        }

        void trackBar_ValueChanged(object sender, EventArgs e)
        {
            // Reassigning the stored text re-runs the setter, which appends the suffix for the new
            // Value.
            CheckBoxText = _checkboxText;
        }

        #region AnnouncementControl logic

        /// <summary>
        /// Gets/sets the CheckBox text
        /// </summary>
        public string CheckBoxText
        {
            get { return _checkboxText; }
            set
            {
                _checkboxText = value;
                checkbox.Text = string.Format("{0}{1}", value, GetAnnouncementString());
            }
        }

        private string GetAnnouncementString()
        {
            if (_mode == AnnouncementMode.Time)
            {
                // Time mode formats the plain Value with the default culture; other modes format
                // it with the distance format provider.
                return string.Format(MiscFormResources.AnnouncementInterval, Value);
            }
            else
            {
                return string.Format(_formatService.DistanceFormatProvider,
                                     MiscFormResources.AnnouncementIntervalDistance, Value);
            }
        }

        /// <summary>
        /// Gets/sets whether the checkbox is checked or not
        /// </summary>
        public bool Selected
        {
            get { return checkbox.Checked; }
            set { checkbox.Checked = value; }
        }

        /// <summary>
        /// Gets/sets the named trackbar's value
        /// </summary>
        public int Value
        {
            get { return (trackBar.Value) * _multiplier; }
            set
            {
                // Uses integer division, so in distance mode 1250 becomes position 12 and Value
                // then reads 1200. A value outside the range is ignored and throws nothing.
                if (((value / _multiplier) >= trackBar.Minimum) &&
                    (((value / _multiplier) <= trackBar.Maximum)))
                {
                    trackBar.Value = (value / _multiplier);
                }
            }
        }

        /// <summary>
        /// Changes the announcement mode, adapting the trackbar as well
        /// </summary>
        /// <param name="mode"></param>
        public void ChangeAnnouncementMode(AnnouncementMode mode)
        {
            _mode = mode;

            if (mode == AnnouncementMode.Time)
            {
                trackBar.Minimum = 1;
                trackBar.SmallChange = 1;
                trackBar.LargeChange = 1;
                trackBar.Maximum = 10;
                _multiplier = 1;
            }
            else
            {
                trackBar.Minimum = 5;
                trackBar.SmallChange = 5;
                trackBar.LargeChange = 5;
                trackBar.Maximum = 100;
                _multiplier = 100;
            }

            // Sets the starting position (5 in time mode, 10 otherwise); the helper then
            // re-applies the same value so ValueChanged fires and the label is rebuilt.
            trackBar.Value = (mode == AnnouncementMode.Time) ? 5 : 10;
            ChangeValueEnsureIndexChange(trackBar, (mode == AnnouncementMode.Time) ? 5 : 10);
        }

        /// <summary>
        /// Methods that will ensure that the ValueChange event gets fired, even when the new value is the same
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="newValue"></param>
        public static void ChangeValueEnsureIndexChange(TrackBar bar, int newValue)
        {
            // next two lines will cause the bar to restore back to its default index
            if (bar.Value != newValue) { bar.Value = newValue; return; }
            // When the value is unchanged, it moves to the opposite end of the range and back,
            // firing ValueChanged twice, the last time with the wanted value. In time mode with
            // value 5 and minimum 1, it goes to 1, then to 5.
            bar.Value = (newValue == bar.Minimum) ? bar.Maximum : bar.Minimum;
            bar.Value = newValue;
        }

        #endregion
    }
}
