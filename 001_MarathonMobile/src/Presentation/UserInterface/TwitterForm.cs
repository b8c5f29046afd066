/*
 * Builds a settings dialog where the user edits a tweet template with a live preview, chooses
 * whether to include location, and links a Twitter account by PIN. The constructor keeps the
 * sprint, method, track and notes only for the preview. It wraps Global.Settings.Twitter in a
 * TwitterFormatService, fills the controls, and then hooks the handshake service's events. The Get
 * button asks for an application token, and the service's ShowBrowserAuthentication event opens
 * the sign-in address. Save passes an edited PIN to ProcessAuthResponse, and the Complete event
 * writes the returned tokens into Settings.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Services;
using Marathon.Mobile.Services.UploadService;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Model;

namespace Marathon.Mobile.Presentation.UserInterface
{
    /// <summary>
    /// Form for configuring twitter settings
    /// </summary>
    public class TwitterForm : Form
    {
        #region Private Fields

        private readonly Sprint _currentSprint;
        private readonly int _method;
        private readonly string _track;
        private readonly string _notes;

        private readonly TwitterFormatService _twitterFormatService;
        /// <summary>
        /// Set by any edit to the PIN box after the constructor attaches its handler; save reads it
        /// to decide whether to run the handshake.
        /// </summary>
        private bool _pinChanged;
        private readonly TwitterHandshakeService _handshakeService;

        #endregion

        #region GUI Controls

        private System.ComponentModel.IContainer components;
        private MainMenu menu;
        private MenuItem miSave;
        private MenuItem miCancel;
        private Label lblTweet;
        private TextBox txtTemplate;
        private Label lblTags;
        private Panel panel1;
        private TextBox txtResult;
        private Label lblTweetCurrentResult;
        private Panel panel2;
        private Panel pnlAuthorization;
        private Panel pnlPin;
        private Label lblPin;
        private CheckBox cbxIncludeLocation;
        private TextBox txtPinCode;
        private Button btnGetAuthCode;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct new instance of twitter settings form.
        /// </summary>
        /// <param name="currentSprint">Current sprint</param>
        /// <param name="method">Current method</param>
        /// <param name="track">Current track</param>
        /// <param name="notes">Current notes</param>
        public TwitterForm(Sprint currentSprint, int method, string track, string notes)
        {
            _currentSprint = currentSprint;
            _method = method;
            _track = track;
            _notes = notes;

            // The wait cursor stays on through construction and is reset in OnLoad.
            Cursor.Current = Cursors.WaitCursor;

            // Initialize components
            InitializeComponent();

            // Must exist before PopulateControls, which reads its Settings and renders the preview
            // through it.
            _twitterFormatService = new TwitterFormatService(Global.Settings.Twitter);

            // Populate gui controls
            PopulateControls();

            // Initalize forms localization
            InitalizeLocalization();

            _handshakeService = new TwitterHandshakeService();
            _handshakeService.Error += _handshakeService_Error;
            _handshakeService.Complete += _handshakeService_Complete;
            _handshakeService.ShowBrowserAuthentication += _handshakeService_ShowBrowserAuthentication;

            // Set events handlers
            miSave.Click += miSave_Click;
            miCancel.Click += miCancel_Click;
            // Attached after PopulateControls, so the initial template fill does not fire it;
            // PopulateControls renders the preview itself.
            txtTemplate.TextChanged += txtTemplate_TextChanged;
            // Reading Settings here also copies the checkbox and template back into the settings
            // object, which changes nothing because they were just loaded from it. The mask is a
            // placeholder, not the stored PIN.
            if (!Settings.ContainsEmptyPassword)
                txtPinCode.Text = "******";
            // Attached after the mask is written, so the placeholder alone does not set
            // _pinChanged.
            txtPinCode.TextChanged += txtPinCode_TextChanged;
            btnGetAuthCode.Click += btnGetAuthCode_Click;
        }

        void _handshakeService_Error(object sender, GenericEventArgs<string> e)
        {
            // Shows the service's error text as-is.
            MessageBox.Show(e.Content);
        }

        void txtPinCode_TextChanged(object sender, EventArgs e)
        {
            _pinChanged = true;
        }

        void txtTemplate_TextChanged(object sender, EventArgs e)
        {
            UpdateResultFromTemplate();
        }

        private void UpdateResultFromTemplate()
        {

            // Writes the template into the service's settings object on every keystroke, so that
            // object holds the edited text however the form is closed.
            _twitterFormatService.Settings.Template = txtTemplate.Text;
            // The preview uses a fixed sample address and location text instead of real values.
            txtResult.Text = _twitterFormatService.GetCurrentTweet(_currentSprint, "http://tr.im/sample", _method, _track, _notes, "Sample location");
        }

        /// <summary>
        /// Set controls attributes and values based on service settings instance
        /// </summary>
        private void PopulateControls()
        {

            txtTemplate.Text = _twitterFormatService.Settings.Template;
            cbxIncludeLocation.Checked = _twitterFormatService.Settings.IncludeLocation;

            // Needed because txtTemplate's TextChanged handler is not attached yet when the
            // template is filled in.
            UpdateResultFromTemplate();

        }

        protected override void OnLoad(EventArgs e)
        {
            // Resets the wait cursor that the constructor set.
            Cursor.Current = Cursors.Default;

            base.OnLoad(e);
        }

        #endregion

        /// <summary>
        /// Initialize form localization
        /// </summary>
        private void InitalizeLocalization()
        {
            Text = MiscFormResources.Twitter;

            var tags = new StringBuilder();
            tags.Append(MiscFormResources.Twitter_TagsTitle);
            tags.Append(": ");
            // Joins the tags with ", " and skips the separator after the last one. For example,
            // tags A, B and C give "Title: A, B, C", and an empty array leaves just "Title: ".
            for (int i = 0; i < TwitterFormatService.Tags.Length; i++)
            {
                tags.Append(TwitterFormatService.Tags[i]);
                if (i < TwitterFormatService.Tags.Length - 1)
                {
                    tags.Append(", ");
                }
            }

            lblTags.Text = tags.ToString();
            lblTweet.Text = MiscFormResources.Tweet;
            lblTweetCurrentResult.Text = MiscFormResources.Twitter_CurrentResultTweet;
            cbxIncludeLocation.Text = MiscFormResources.Twitter_IncludeLocation;

            miSave.Text = MenuResources.Save;
            miCancel.Text = MenuResources.Cancel;
        }

        #region Events

        #region Menu Events

        /// <summary>
        /// Fired when the cancel command is fired
        /// </summary>
        private void miCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not undo the template already written into the service's settings by
            // UpdateResultFromTemplate.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Fired when the save command is fired
        /// </summary>
        private void miSave_Click(object sender, EventArgs e)
        {

            // Save new Twitter Secrets only if Pin code changed
            if (_pinChanged && !txtPinCode.Text.Contains("*"))
            {
                Cursor.Current = Cursors.WaitCursor;

                // On failure the method returns without setting DialogResult, so the form stays
                // open and the user can retry the PIN.
                if (!_handshakeService.ProcessAuthResponse(txtPinCode.Text))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                Cursor.Current = Cursors.Default;
            }

            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Update Twitter account credentials
        /// </summary>
        void _handshakeService_Complete(object sender, GenericEventArgs<TwitterAuthEventArgs> e)
        {
            // Each assignment goes through the Settings getter, which also copies the current
            // checkbox and template into the settings object.
            Settings.AccessSecret = e.Content.AccessSecret;
            Settings.AccessToken = e.Content.AccessToken;
            Settings.UserId = e.Content.UserId;
            Settings.ScreenName = e.Content.ScreenName;
        }

        #endregion

        /// <summary>
        /// The getter has a side effect: it pushes the checkbox state and template text into the
        /// format service's settings before returning that same object.
        /// </summary>
        public TwitterSettings Settings
        {
            get
            {
                _twitterFormatService.Settings.IncludeLocation = cbxIncludeLocation.Checked;
                _twitterFormatService.Settings.Template = txtTemplate.Text;

                return _twitterFormatService.Settings;
            }
        }

        private void btnGetAuthCode_Click(object sender, EventArgs e)
        {
            // The handler is attached in the constructor already; it is taken off first, so the
            // page opens once per click.
            _handshakeService.ShowBrowserAuthentication -= _handshakeService_ShowBrowserAuthentication;
            _handshakeService.ShowBrowserAuthentication += _handshakeService_ShowBrowserAuthentication;
            // The sign-in page opens only if the service later raises ShowBrowserAuthentication.
            _handshakeService.RequestApplicationToken();
        }

        void _handshakeService_ShowBrowserAuthentication(object sender, GenericEventArgs<string> e)
        {
            // Passes the address supplied by the service to the operating system with no
            // arguments.
            Process.Start(e.Content, "");
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are freed only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            menu = new System.Windows.Forms.MainMenu();
            miSave = new System.Windows.Forms.MenuItem();
            miCancel = new System.Windows.Forms.MenuItem();
            lblTweet = new System.Windows.Forms.Label();
            txtTemplate = new System.Windows.Forms.TextBox();
            lblTags = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            txtResult = new System.Windows.Forms.TextBox();
            lblTweetCurrentResult = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            pnlAuthorization = new System.Windows.Forms.Panel();
            pnlPin = new System.Windows.Forms.Panel();
            txtPinCode = new System.Windows.Forms.TextBox();
            btnGetAuthCode = new System.Windows.Forms.Button();
            lblPin = new System.Windows.Forms.Label();
            cbxIncludeLocation = new System.Windows.Forms.CheckBox();
            pnlAuthorization.SuspendLayout();
            pnlPin.SuspendLayout();
            SuspendLayout();
            // 
            // menu
            // 
            menu.MenuItems.Add(miSave);
            menu.MenuItems.Add(miCancel);
            // 
            // miSave
            // 
            miSave.Text = "Save";
            // 
            // miCancel
            // 
            miCancel.Text = "Cancel";
            // 
            // lblTweet
            // 
            lblTweet.Dock = System.Windows.Forms.DockStyle.Top;
            lblTweet.Location = new System.Drawing.Point(0, 0);
            lblTweet.Name = "lblTweet";
            lblTweet.Size = new System.Drawing.Size(480, 40);
            lblTweet.Text = "Template";
            // 
            // txtTemplate
            // 
            txtTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            txtTemplate.Location = new System.Drawing.Point(0, 40);
            txtTemplate.Multiline = true;
            txtTemplate.Name = "txtTemplate";
            txtTemplate.Size = new System.Drawing.Size(480, 100);
            txtTemplate.TabIndex = 1;
            // 
            // lblTags
            // 
            lblTags.Dock = System.Windows.Forms.DockStyle.Top;
            lblTags.Location = new System.Drawing.Point(0, 140);
            lblTags.Name = "lblTags";
            lblTags.Size = new System.Drawing.Size(480, 119);
            lblTags.Text = "Tags: [Distance], [Time], [AverageSpeed], [Calories], [AltitudeGained], [AltitudeLost], [Location], [Url]";
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.InfoText;
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 259);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(480, 2);
            // 
            // txtResult
            // 
            txtResult.Dock = System.Windows.Forms.DockStyle.Top;
            txtResult.Location = new System.Drawing.Point(0, 301);
            txtResult.Multiline = true;
            txtResult.Name = "txtResult";
            txtResult.ReadOnly = true;
            txtResult.Size = new System.Drawing.Size(480, 100);
            txtResult.TabIndex = 9;
            // 
            // lblTweetCurrentResult
            // 
            lblTweetCurrentResult.Dock = System.Windows.Forms.DockStyle.Top;
            lblTweetCurrentResult.Location = new System.Drawing.Point(0, 261);
            lblTweetCurrentResult.Name = "lblTweetCurrentResult";
            lblTweetCurrentResult.Size = new System.Drawing.Size(480, 40);
            lblTweetCurrentResult.Text = "Tweet for current result";
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.InfoText;
            panel2.Dock = System.Windows.Forms.DockStyle.Top;
            panel2.Location = new System.Drawing.Point(0, 401);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(480, 2);
            // 
            // pnlAuthorization
            // 
            pnlAuthorization.Controls.Add(pnlPin);
            pnlAuthorization.Dock = System.Windows.Forms.DockStyle.Top;
            pnlAuthorization.Location = new System.Drawing.Point(0, 403);
            pnlAuthorization.Name = "pnlAuthorization";
            pnlAuthorization.Size = new System.Drawing.Size(480, 88);
            // 
            // pnlPin
            // 
            pnlPin.Controls.Add(txtPinCode);
            pnlPin.Controls.Add(btnGetAuthCode);
            pnlPin.Controls.Add(lblPin);
            pnlPin.Dock = System.Windows.Forms.DockStyle.Top;
            pnlPin.Location = new System.Drawing.Point(0, 0);
            pnlPin.Name = "pnlPin";
            pnlPin.Size = new System.Drawing.Size(480, 46);
            // 
            // txtPinCode
            // 
            txtPinCode.Dock = System.Windows.Forms.DockStyle.Fill;
            txtPinCode.Location = new System.Drawing.Point(89, 0);
            txtPinCode.Name = "txtPinCode";
            txtPinCode.Size = new System.Drawing.Size(351, 41);
            txtPinCode.TabIndex = 9;
            // 
            // btnGetAuthCode
            // 
            btnGetAuthCode.Dock = System.Windows.Forms.DockStyle.Right;
            btnGetAuthCode.Location = new System.Drawing.Point(440, 0);
            btnGetAuthCode.Name = "btnGetAuthCode";
            btnGetAuthCode.Size = new System.Drawing.Size(40, 46);
            btnGetAuthCode.TabIndex = 8;
            btnGetAuthCode.Text = "...";
            // 
            // lblPin
            // 
            lblPin.Dock = System.Windows.Forms.DockStyle.Left;
            lblPin.Location = new System.Drawing.Point(0, 0);
            lblPin.Name = "lblPin";
            lblPin.Size = new System.Drawing.Size(89, 46);
            lblPin.Text = "PIN:";
            // 
            // cbxIncludeLocation
            // 
            cbxIncludeLocation.Dock = System.Windows.Forms.DockStyle.Top;
            cbxIncludeLocation.Location = new System.Drawing.Point(0, 491);
            cbxIncludeLocation.Name = "cbxIncludeLocation";
            cbxIncludeLocation.Size = new System.Drawing.Size(480, 40);
            cbxIncludeLocation.TabIndex = 20;
            cbxIncludeLocation.Text = "Include location in tweet";
            // 
            // TwitterForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(480, 536);
            ControlBox = false;
            Controls.Add(cbxIncludeLocation);
            Controls.Add(pnlAuthorization);
            Controls.Add(panel2);
            Controls.Add(txtResult);
            Controls.Add(lblTweetCurrentResult);
            Controls.Add(panel1);
            Controls.Add(lblTags);
            Controls.Add(txtTemplate);
            Controls.Add(lblTweet);
            KeyPreview = true;
            Location = new System.Drawing.Point(0, 52);
            Menu = menu;
            Name = "TwitterForm";
            Text = "Twitter";
            pnlAuthorization.ResumeLayout(false);
            pnlPin.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
