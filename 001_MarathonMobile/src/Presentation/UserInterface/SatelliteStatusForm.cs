/*
 * Shows live GPS status. Every second a timer reads the device state and the latest position from
 * the GpsService and refreshes the labels for device state, satellite usage, DOP and a
 * valid/invalid verdict, plus a bar chart of satellite signal strengths. The constructor starts
 * the timer, builds the controls and fills them once. OnLoad resets the wait cursor that the
 * constructor set. The timer is not in the designer's components container, so both dispose paths
 * dispose it themselves.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Marathon.Mobile.Services;
using System.Drawing;
using Marathon.Shared.Services.RenderServices;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;
using Marathon.Mobile.Services.GpsServices;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class SatelliteStatusForm : Form, IDisposable
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblValidSignal;
        private System.Windows.Forms.Label lblSatelliteUsage;
        private System.Windows.Forms.Label lblDop;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pbSatellites;

        private readonly GpsService _service;
        /// <summary>
        /// Resolves to System.Windows.Forms.Timer, so Tick is raised on the UI thread and the
        /// handlers can update controls directly.
        /// </summary>
        private readonly Timer _timer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer was never added to components, so it is not disposed above; without this
            // line it would keep ticking against a disposed form.
            if (disposing && _timer != null)
                _timer.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblValidSignal = new System.Windows.Forms.Label();
            this.lblSatelliteUsage = new System.Windows.Forms.Label();
            this.lblDop = new System.Windows.Forms.Label();
            this.lblDevice = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbSatellites = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // lblValidSignal
            // 
            this.lblValidSignal.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblValidSignal.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblValidSignal.Location = new System.Drawing.Point(0, 0);
            this.lblValidSignal.Name = "lblValidSignal";
            this.lblValidSignal.Size = new System.Drawing.Size(480, 54);
            this.lblValidSignal.Text = "lblValidSignal";
            this.lblValidSignal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSatelliteUsage
            // 
            this.lblSatelliteUsage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSatelliteUsage.Location = new System.Drawing.Point(0, 54);
            this.lblSatelliteUsage.Name = "lblSatelliteUsage";
            this.lblSatelliteUsage.Size = new System.Drawing.Size(480, 68);
            this.lblSatelliteUsage.Text = "lblSatelliteUsage";
            // 
            // lblDop
            // 
            this.lblDop.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDop.Location = new System.Drawing.Point(0, 122);
            this.lblDop.Name = "lblDop";
            this.lblDop.Size = new System.Drawing.Size(480, 40);
            this.lblDop.Text = "lblDop";
            // 
            // lblDevice
            // 
            this.lblDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDevice.Location = new System.Drawing.Point(0, 162);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(480, 121);
            this.lblDevice.Text = "lblDevice";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InfoText;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 283);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 1);
            // 
            // pbSatellites
            // 
            this.pbSatellites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSatellites.Location = new System.Drawing.Point(0, 284);
            this.pbSatellites.Name = "pbSatellites";
            this.pbSatellites.Size = new System.Drawing.Size(480, 252);
            // 
            // SatelliteStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.pbSatellites);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.lblDop);
            this.Controls.Add(this.lblSatelliteUsage);
            this.Controls.Add(this.lblValidSignal);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "SatelliteStatusForm";
            this.Text = "Satellite Status";
            this.ResumeLayout(false);

        }

        #endregion

        public SatelliteStatusForm(GpsService service)
        {
            // The wait cursor stays on while the form is built and the first GPS read runs; OnLoad
            // resets it.
            Cursor.Current = Cursors.WaitCursor;
            _service = service;            
            // The timer is enabled before InitializeComponent creates the labels. This is harmless
            // because a forms timer only ticks through the message loop, which cannot run until
            // the constructor returns.
            _timer = new Timer();
            _timer.Tick += _timer_Tick;
            _timer.Interval = 1000;
            _timer.Enabled = true;
            InitializeComponent();
            // Fills the labels at once so the designer placeholder texts are not shown during the
            // first second.
            SetControlValues();
            Text = MiscFormResources.SatelliteStatusTitle;
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            SetControlValues();
        }

        #region IDisposable Members

        /// <summary>
        /// Runs when called through IDisposable, as a using statement does. It disposes the timer
        /// before disposing the form; a form disposed any other way disposes it in Dispose(bool).
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_timer != null)
                _timer.Dispose();

            Dispose();
        }

        #endregion

        /// <summary>
        /// Device state is refreshed before the position-dependent controls; each part handles its
        /// own null case.
        /// </summary>
        private void SetControlValues()
        {
            SetDeviceStateDependentControls();

            var position = _service.GetPosition(false);
            SetPositionDependentControls(position);            
        }

        private void SetDeviceStateDependentControls()
        {
            var state = _service.GetDeviceState();
            // A null state is shown as unknown rather than failing, so the form still opens when
            // no device is reported.
            if (state != null)
            {                
                lblDevice.Text = string.Format(MiscFormResources.GpsDeviceState, state.FriendlyName,
                    state.DeviceState, state.ServiceState);
            }
            else
            {                
                lblDevice.Text = MiscFormResources.GpsUnknownDeviceState;
            }            
        }

        private void SetPositionDependentControls(GpsPosition pos)
        {
            // A null position sets the text fields to "n/a" and a red no-device message. The
            // satellite chart is not cleared, so the last image stays visible.
            if (pos != null)
            {
                SetDopControl(pos);
                SetSatelliteUsageControl(pos);
                GenerateSatelliteProgressImage(pos);
                SetValidSignalControl(pos);
            }
            else
            {
                lblDop.Text = "n/a";
                lblSatelliteUsage.Text = "n/a";
                lblValidSignal.Text = MiscFormResources.NoDeviceFound;
                lblValidSignal.ForeColor = Color.Red;
            }
        }

        private void SetSatelliteUsageControl(GpsPosition pos)
        {            
            lblSatelliteUsage.Text = string.Format(MiscFormResources.GpsSatelliteUsage, 
                pos.SatellitesInViewCount, pos.SatelliteCount);
        }

        private void SetDopControl(GpsPosition pos)
        {
            // SatelliteStatus converts the position into a DOP description string and its numeric
            // value, which fill the two format slots.
            var state = SatelliteStatus.FromGpsPosition(pos);            
            lblDop.Text = string.Format(MiscFormResources.GpsDopState,
                state.DopString, state.DOP);
        }

        private void GenerateSatelliteProgressImage(GpsPosition pos)
        {
            var sats = pos.GetSatellitesInView();
            // When no satellite list is returned, the previous chart is left in place.
            if (sats != null)
            {
                // A new bitmap is created on every tick. The old one is disposed first so that one
                // undisposed image per second does not pile up.
                if (pbSatellites.Image != null)
                    pbSatellites.Image.Dispose();
                
                // Draws one bar per satellite in view, sized to the picture box, using each
                // satellite's SignalStrength as the bar value.
                pbSatellites.Image = DiagramService<object>.DrawBarChart<Satellite>(sats, x => x.SignalStrength, 50, sats.Length,
                    pbSatellites.Size,
                    Color.Blue, Color.White);
            }
        }

        private void SetValidSignalControl(GpsPosition pos)
        {            
            // The signal counts as valid only if all three service checks pass. The && chain stops
            // at the first failing check, so later checks are not called.
            if (_service.IsValidData(pos) && _service.DopAllowed(pos) && _service.IsRealisticMovement(pos))
            {
                lblValidSignal.Text = MiscFormResources.ValidSignal;
                lblValidSignal.ForeColor = Color.Green;
            }
            else
            {
                lblValidSignal.Text = MiscFormResources.InvalidSignal;
                lblValidSignal.ForeColor = Color.Red;
            }
        }
    }
}
