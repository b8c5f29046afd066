/*
 * Collects the choices for uploading one recorded sprint (track, travel method, notes,
 * credentials, and tweet and privacy flags) and sends it on a background thread through
 * UploadServiceManager. The constructor compresses the sprint once and fills the lists from
 * XmlRepository. miUpload_Click validates the input, resolves or creates the track, reads every
 * control value on the UI thread and passes those values to the worker. The worker reports back
 * with Invoke: PostUploadSuccess saves the settings and closes the form, PostUploadFailed shows
 * and logs the error, and GuiEndUpload restores the controls in every other case. _uploadThread is
 * read under a lock on the form and tells the one menu item whether to start an upload or cancel
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Model;
using System.Linq;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.LogServices;
using Marathon.Shared.Utilities;
using Marathon.Mobile.Services.UploadService;
using System.Security.Cryptography;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public partial class UploadForm : Form
    {
        private readonly XmlRepository _repository;
        /// <summary>
        /// The same list is the track combo's data source and is extended by GetOrCreateTrack when
        /// a new track is created.
        /// </summary>
        private readonly List<Track> _tracks;
        /// <summary>
        /// Computed once in the constructor and reused for the size label and for every upload
        /// attempt.
        /// </summary>
        private readonly byte[] _compressedSprint;
        private readonly Sprint _sprint;
        private readonly string _gpsDeviceName;
        private readonly CalibrationService _calibrationService;
        /// <summary>
        /// Set by any edit of the password box; while false, GetPassword returns the stored
        /// password instead of the box text.
        /// </summary>
        private bool _passwordChanged;
        /// <summary>
        /// Non-null while an upload is running; the worker clears it only if it still refers to
        /// that worker.
        /// </summary>
        private Thread _uploadThread;

        /// <summary>
        /// Throws ArgumentException for a null sprint or one with no nodes; track may be null and
        /// is replaced by the repository's track when the sprint is already saved.
        /// </summary>
        public UploadForm(Sprint sprint, Track track, string gpsDeviceName, CalibrationService calibrationService)
        {
            // The wait cursor stays until OnLoad resets it.
            Cursor.Current = Cursors.WaitCursor;
            
            if (sprint == null || sprint.NumberOfNodes < 1)
                throw new ArgumentException();

            InitializeComponent();
            InitializeLocalization();
            
            miUpload.Click += miUpload_Click;
            miCancel.Click += miCancel_Click;
            chkNewTrack.CheckStateChanged += chkNewTrack_CheckStateChanged;
            txtPassword.GotFocus += txtPassword_GotFocus;

            _repository = new XmlRepository();
            _tracks = _repository.GetOrderedTracks();

            ddlTrack.DataSource = _tracks;
            ddlTrack.ValueMember = "Id";
            ddlTrack.DisplayMember = "Name";

            ddlMethod.DataSource = _repository.GetTravelMethods();
            ddlMethod.DisplayMember = "Name";
            ddlMethod.ValueMember = "Id";
            // Set after DataSource and ValueMember so the travel method is matched by Id.
            ddlMethod.SelectedValue = sprint.TravelMethod;   

            _compressedSprint = sprint.ToCompressedBytes();

            // Overwrites the plain label set in InitializeLocalization with the compressed length,
            // formatted by ByteFormatProvider.
            lblSize.Text = string.Format(new ByteFormatProvider(), MiscFormResources.SprintSize + ":{0}", _compressedSprint.Length);

            _sprint = sprint;
            _gpsDeviceName = gpsDeviceName;
            _calibrationService = calibrationService;

            txtUsername.Text = Global.Settings.Username;

            // The stored password is never shown; a fixed placeholder only signals that one
            // exists.
            if (!string.IsNullOrEmpty(Global.Settings.Password))
            {
                txtPassword.Text = "****";
                cbxSavePassword.Checked = true;
            }

            cbxTweet.Checked = Global.Settings.Twitter.TweetOnUpload;            
            // Attached after Checked is set, so the initial value cannot open the Twitter form.
            cbxTweet.CheckStateChanged += cbxTweet_CheckStateChanged;
            btnTweetSettings.Click += btnTweetSettings_Click;
            
            cbxIncreasedPrivacy.Checked = Global.Settings.IncreasedPrivacy;
            // Attached after the placeholder is written, so the placeholder does not count as an
            // edit.
            txtPassword.TextChanged += txtPassword_TextChanged;

            // With no stored tracks, entering a new track name is the only option.
            if (_tracks.Count == 0)
            {
                chkNewTrack.Checked = true;
                ddlTrack.Enabled = false;
            }
            else
            {
                txtNewTrack.Enabled = false;
            }

            if (sprint.Saved)
            {
                track = _repository.GetTrack(sprint.Id);
            }

            if (track != null)
            {
                ddlTrack.SelectedValue = track.Id;

                // Notes come from the track's entry for this sprint, matched by sprint id.
                var reference = track.Sprints.FirstOrDefault(x => x.Id == sprint.Id);
                if (reference != null)
                {
                    txtNotes.Text = reference.Note;
                }
            }

            // Replaces the global proxy with an empty one, so later web requests that use the
            // default selection go without a proxy.
            System.Net.GlobalProxySelection.Select = System.Net.GlobalProxySelection.GetEmptyWebProxy();
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            base.OnLoad(e);
        }

        private void InitializeLocalization()
        {
            Text = MiscFormResources.UploadFormTitle;
            miCancel.Text = MenuResources.Cancel;
            miUpload.Text = MenuResources.Upload;
            lblMethod.Text = MiscFormResources.Method;
            lblNotes.Text = MiscFormResources.Notes;
            lblSize.Text = MiscFormResources.SprintSize + ":";
            lblTrack.Text = MiscFormResources.Track;
            cbxDeleteLocal.Text = MiscFormResources.DeleteLocalCopy;
            chkNewTrack.Text = MiscFormResources.New;
            cbxSavePassword.Text = MiscFormResources.SavePassword;
            cbxIncreasedPrivacy.Text = MiscFormResources.IncreasedPrivacy;
            lblUsername.Text = MiscFormResources.Username;
            lblPassword.Text = MiscFormResources.Password;
            cbxTweet.Text = MiscFormResources.Tweet;
            btnTweetSettings.Text = MenuResources.Settings;
        }

        #region Event Handlers

        /// <summary>
        /// Opens the Twitter settings only when tweeting is switched on while no Twitter password
        /// is stored; ValidData also blocks the upload in that state.
        /// </summary>
        private void cbxTweet_CheckStateChanged(object sender, EventArgs e)
        {
            if (Global.Settings.Twitter.ContainsEmptyPassword && cbxTweet.Checked)
            {
                ShowTwitterForm();
            }
        }

        private void btnTweetSettings_Click(object sender, EventArgs e)
        {
            ShowTwitterForm();
        }

        private void txtPassword_TextChanged(Object sender, EventArgs e)
        {
            _passwordChanged = true;
        }

        private void txtPassword_GotFocus(object sender, EventArgs e)
        {
            // Selecting the whole text lets the first keystroke replace the placeholder; once
            // edited, focus leaves the text as it is.
            if (!_passwordChanged)
            {
                txtPassword.SelectionStart = 0;
                txtPassword.SelectionLength = txtPassword.Text.Length;
            }
        }

        private void chkNewTrack_CheckStateChanged(Object sender, EventArgs e)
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

        private void miCancel_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void miUpload_Click(Object sender, EventArgs e)
        {
            // The Upload item doubles as Cancel: if a worker is recorded, it is aborted, forgotten
            // and the controls are restored.
            lock (this)
            {
                if (_uploadThread != null)
                {
                    // Cancel
                    _uploadThread.Abort();
                    _uploadThread = null;

                    GuiEndUpload();
                    return;
                }
            }

            // Upload
            GuiStartUpload();
            if (!ValidData())
            {
                GuiEndUpload();
                return;
            }

            // A new track is saved to the repository here, before the upload runs, and stays saved
            // even if the upload fails.
            var track = GetOrCreateTrack();
            var calibrationModifier = GetCalibrationModifier(track);
            // Every value is read here on the UI thread; the worker uses only these captured
            // copies and never touches the controls.
            var travelMethod = TravelMethod;
            var password = GetPassword();
            var username = txtUsername.Text;
            var increasedPrivacy = cbxIncreasedPrivacy.Checked;            
            var notes = txtNotes.Text;
            var tweet = cbxTweet.Checked;

            _uploadThread = new Thread(
                () =>
                {                    
                    // Becomes true only after PostUploadSuccess has run through the synchronous
                    // Invoke, so finally does not touch the closed form.
                    var uploaded = false;
                    try
                    {                       
                        var uploader = new UploadServiceManager();
                        uploader.UploadSprint(username, password, track, travelMethod, notes, _compressedSprint, calibrationModifier, _gpsDeviceName, increasedPrivacy, _sprint, tweet);
                        // The calibration modifier is stored on the sprint only after the service
                        // call returns without throwing.
                        _sprint.CalibrationModifier = calibrationModifier;
                        Invoke(new InvokePostUploadSuccessedDelegate(PostUploadSuccess), password);
                        uploaded = true;
                    }
                    catch (ServiceException ex)
                    {
                        Invoke(new InvokePostUploadFailedDelegate(PostUploadFailed), ex);
                        // Returning here still runs finally, which restores the controls.
                        return;
                    }
                    catch (ThreadAbortException)
                    {
                        return;
                    }
                    finally
                    {
                        // After a successful upload the form is already closed.
                        if (!uploaded)
                            Invoke(new InvokeGuiEndUploadDelegate(GuiEndUpload));
                        // Clears the field only if it still names this thread, so a late-ending
                        // worker cannot clear the reference to a newer upload.
                        lock (this) if (_uploadThread == Thread.CurrentThread) _uploadThread = null;
                    }
                }
            );
            _uploadThread.IsBackground = true;
            _uploadThread.Start();
        }

        #endregion

        /// <summary>
        /// Looks up calibration settings by the sprint id and the chosen track and returns only the
        /// calibration value.
        /// </summary>
        private double GetCalibrationModifier(Track track)
        {
            var calibrationSettings = _calibrationService.Get(_sprint.Id, track, false);
            return calibrationSettings.CalibrationValue;
        }

        /// <summary>
        /// Runs on the UI thread via Invoke; after the message it saves username, tweet and privacy
        /// flags and the password choice, then closes with DialogResult.Yes.
        /// </summary>
        private void PostUploadSuccess(String password)
        {
            MessageBox.Show(MiscFormResources.UploadSuccess);

            Global.Settings.Username = txtUsername.Text;
            Global.Settings.Twitter.TweetOnUpload = cbxTweet.Checked;
            Global.Settings.IncreasedPrivacy = cbxIncreasedPrivacy.Checked;

            SaveOrClearPassword(password);

            DialogResult = DialogResult.Yes;
            Close();
        }

        private void PostUploadFailed(Exception ex)
        {
            MessageBox.Show(ex.Message);
            LogService.Get().WriteLine(DeviceLogLevel.Error, ex.ToString());
        }

        private void GuiStartUpload()
        {
            DisableAll();

            // While uploading, the Cancel item is blank and disabled, and the Upload item carries
            // the Cancel text.
            miCancel.Text = string.Empty; // Remove Cancel text
            miCancel.Enabled = false;     // Disable Cancel button            
            miUpload.Text = MenuResources.Cancel; // Change Upload text to Cancel

            Cursor.Current = Cursors.WaitCursor;
        }

        private void GuiEndUpload()
        {
            Cursor.Current = Cursors.Default;

            miCancel.Text = MenuResources.Cancel;
            miCancel.Enabled = true;
            miUpload.Text = MenuResources.Upload;

            EnableAll();
        }

        private void EnableAll()
        {
            pnlAuthorization.Enabled = true;
            pnlMethod.Enabled = true;
            pnlNewTrack.Enabled = true;
            pnlPassword.Enabled = true;
            pnlTrack.Enabled = true;
            pnlUsername.Enabled = true;
            txtNotes.Enabled = true;
            cbxDeleteLocal.Enabled = true;
            cbxIncreasedPrivacy.Enabled = true;
            cbxSavePassword.Enabled = true;
            pnlTweet.Enabled = true;
        }

        private void DisableAll()
        {
            pnlAuthorization.Enabled = false;
            pnlMethod.Enabled = false;
            pnlNewTrack.Enabled = false;
            pnlPassword.Enabled = false;
            pnlTrack.Enabled = false;
            pnlUsername.Enabled = false;
            txtNotes.Enabled = false;
            cbxDeleteLocal.Enabled = false;
            cbxIncreasedPrivacy.Enabled = false;
            cbxSavePassword.Enabled = false;
            pnlTweet.Enabled = false;
        }

        /// <summary>
        /// Checked and edited stores the new hash; checked and unedited keeps the stored value;
        /// unchecked clears any stored value, so unchecking with a saved password empties it.
        /// </summary>
        private void SaveOrClearPassword(String password)
        {
            if (cbxSavePassword.Checked)
            {
                if (_passwordChanged)
                {
                    Global.Settings.Password = password;
                }
            }
            else if (!string.IsNullOrEmpty(Global.Settings.Password))
            {
                Global.Settings.Password = string.Empty;
            }
        }

        /// <summary>
        /// With the New box checked, a name exactly equal to an existing track (case-sensitive ==)
        /// reuses that track, so no duplicate is added; otherwise a track with a new Guid is
        /// appended and the whole list is saved. Without the box, returns the selected item, or
        /// null if it is not a Track.
        /// </summary>
        public Track GetOrCreateTrack()
        {
            if (chkNewTrack.Checked)
            {
                var existingTrack = _tracks.FirstOrDefault(x => x.Name == txtNewTrack.Text);

                if (existingTrack != null) return existingTrack;

                var track = new Track { Name = txtNewTrack.Text, Id = Guid.NewGuid() };

                _tracks.Add(track);
                _repository.SaveTracks(_tracks);

                return track;
            }

            return ddlTrack.SelectedItem as Track;
        }

        /// <summary>
        /// Gives the name shown to the user without creating or saving any track.
        /// </summary>
        private String GetCurrentTrackName()
        {
            if (chkNewTrack.Checked)
            {
                return txtNewTrack.Text;
            }
            else
            {
                return ddlTrack.Text;
            }
        }

        public Boolean DeleteSprint
        {
            get
            {
                return cbxDeleteLocal.Checked;
            }
        }

        public String Note
        {
            get
            {
                return txtNotes.Text;
            }
        }

        public Int32 TravelMethod
        {
            get {
                // Returns 0 whenever the selected value is not an int, for example when nothing is
                // selected.
                if (ddlMethod.SelectedValue is int)
                    return (int)ddlMethod.SelectedValue;

                return 0;
            }
        }

        private String GetPassword()
        {
            // An edited password is hashed with SHA-1 through HashUtility, so the settings store
            // the hash rather than the typed text.
            if (_passwordChanged)
            {
                var hashUtility = new HashUtility("<PASSWORD_HASH_KEY>", new SHA1CryptoServiceProvider());
                return hashUtility.HashString(txtPassword.Text);
            }

            return Global.Settings.Password; // could be empty
        }

        private void ShowTwitterForm()
        {
            using (var form = new TwitterForm(_sprint, TravelMethod, GetCurrentTrackName(), txtNotes.Text))
            {
                // Settings are replaced only when the dialog returns Yes; any other result keeps
                // the current ones.
                if (form.ShowDialog() == DialogResult.Yes)
                {
                    Global.Settings.Twitter = form.Settings;
                }
            }
        }

        /// <summary>
        /// Checks in order (selected track, new track name, method, Twitter password); the first
        /// failure shows a message and returns false. A new track name of spaces only passes.
        /// </summary>
        private bool ValidData()
        {
            if (!chkNewTrack.Checked && ddlTrack.SelectedItem == null)
            {
                MessageBox.Show(MiscFormResources.TrackRequired, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (chkNewTrack.Checked && String.IsNullOrEmpty(txtNewTrack.Text))
            {
                MessageBox.Show(MiscFormResources.TrackNameRequired, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (ddlMethod.SelectedIndex == -1)
            {
                MessageBox.Show(MiscFormResources.NoMethodSelected, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (cbxTweet.Checked && Global.Settings.Twitter.ContainsEmptyPassword)
            {
                MessageBox.Show(MiscFormResources.UploadNoTweetPasswordSet, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }
    }
}
