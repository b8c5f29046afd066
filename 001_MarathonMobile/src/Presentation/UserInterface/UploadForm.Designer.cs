namespace Marathon.Mobile.Presentation.UserInterface
{
    using System.Windows.Forms;
    using Marathon.Mobile.Repository;
    using Marathon.Mobile.Model;
    using Marathon.Mobile.Services.CalibrationServices;
    using Marathon;
    using Marathon.Mobile.Services.FormatServices;
    using Marathon.Shared.Model;
    using Marathon.Shared.Services.LogServices;
    using Marathon.Shared.Utilities;
    using Marathon.Mobile.Services.UploadService;
    using System.Security.Cryptography;
    
    partial class UploadForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new System.Windows.Forms.MainMenu();
            this.miUpload = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lblTrack = new System.Windows.Forms.Label();
            this.ddlTrack = new System.Windows.Forms.ComboBox();
            this.pnlTrack = new System.Windows.Forms.Panel();
            this.chkNewTrack = new System.Windows.Forms.CheckBox();
            this.txtNewTrack = new System.Windows.Forms.TextBox();
            this.pnlNewTrack = new System.Windows.Forms.Panel();
            this.lblMethod = new System.Windows.Forms.Label();
            this.ddlMethod = new System.Windows.Forms.ComboBox();
            this.pnlMethod = new System.Windows.Forms.Panel();
            this.pnlPadding2 = new System.Windows.Forms.Panel();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.pnlUsername = new System.Windows.Forms.Panel();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.pnlPassword = new System.Windows.Forms.Panel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.pnlAuthorization = new System.Windows.Forms.Panel();
            this.pnlPadding3 = new System.Windows.Forms.Panel();
            this.pnlTweet = new System.Windows.Forms.Panel();
            this.btnTweetSettings = new System.Windows.Forms.Button();
            this.cbxTweet = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxIncreasedPrivacy = new System.Windows.Forms.CheckBox();
            this.cbxSavePassword = new System.Windows.Forms.CheckBox();
            this.cbxDeleteLocal = new System.Windows.Forms.CheckBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.pnlPadding1 = new System.Windows.Forms.Panel();
            this.pnlTrack.SuspendLayout();
            this.pnlNewTrack.SuspendLayout();
            this.pnlMethod.SuspendLayout();
            this.pnlUsername.SuspendLayout();
            this.pnlPassword.SuspendLayout();
            this.pnlAuthorization.SuspendLayout();
            this.pnlTweet.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.miUpload);
            this.menu.MenuItems.Add(this.miCancel);
            // 
            // miUpload
            // 
            this.miUpload.Text = "Upload";
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            // 
            // lblTrack
            // 
            this.lblTrack.Dock = DockStyle.Left;
            this.lblTrack.Location = new System.Drawing.Point(0, 0);
            this.lblTrack.Name = "lblTrack";
            this.lblTrack.Size = new System.Drawing.Size(140, 46);
            this.lblTrack.Text = "Track";
            // 
            // ddlTrack
            // 
            this.ddlTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlTrack.Dock = DockStyle.Fill;
            this.ddlTrack.Location = new System.Drawing.Point(140, 0);
            this.ddlTrack.Name = "ddlTrack";
            this.ddlTrack.Size = new System.Drawing.Size(314, 41);
            this.ddlTrack.TabIndex = 0;
            // 
            // pnlTrack
            // 
            this.pnlTrack.Controls.Add(this.ddlTrack);
            this.pnlTrack.Controls.Add(this.lblTrack);
            this.pnlTrack.Dock = DockStyle.Top;
            this.pnlTrack.Location = new System.Drawing.Point(0, 0);
            this.pnlTrack.Name = "pnlTrack";
            this.pnlTrack.Size = new System.Drawing.Size(454, 46);
            // 
            // chkNewTrack
            // 
            this.chkNewTrack.Dock = DockStyle.Left;
            this.chkNewTrack.Location = new System.Drawing.Point(0, 0);
            this.chkNewTrack.Name = "chkNewTrack";
            this.chkNewTrack.Size = new System.Drawing.Size(140, 46);
            this.chkNewTrack.TabIndex = 1;
            this.chkNewTrack.Text = "New";
            // 
            // txtNewTrack
            // 
            this.txtNewTrack.Dock = DockStyle.Fill;
            this.txtNewTrack.Location = new System.Drawing.Point(140, 0);
            this.txtNewTrack.MaxLength = 32;
            this.txtNewTrack.Name = "txtNewTrack";
            this.txtNewTrack.Size = new System.Drawing.Size(314, 41);
            this.txtNewTrack.TabIndex = 2;
            // 
            // pnlNewTrack
            // 
            this.pnlNewTrack.Controls.Add(this.txtNewTrack);
            this.pnlNewTrack.Controls.Add(this.chkNewTrack);
            this.pnlNewTrack.Dock = DockStyle.Top;
            this.pnlNewTrack.Location = new System.Drawing.Point(0, 46);
            this.pnlNewTrack.Name = "pnlNewTrack";
            this.pnlNewTrack.Size = new System.Drawing.Size(454, 46);
            // 
            // lblMethod
            // 
            this.lblMethod.Dock = DockStyle.Left;
            this.lblMethod.Location = new System.Drawing.Point(0, 0);
            this.lblMethod.Name = "lblMethod";
            this.lblMethod.Size = new System.Drawing.Size(140, 44);
            this.lblMethod.Text = "Method";
            // 
            // ddlMethod
            // 
            this.ddlMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlMethod.Dock = DockStyle.Fill;
            this.ddlMethod.Location = new System.Drawing.Point(140, 0);
            this.ddlMethod.Name = "ddlMethod";
            this.ddlMethod.Size = new System.Drawing.Size(314, 41);
            this.ddlMethod.TabIndex = 3;
            // 
            // pnlMethod
            // 
            this.pnlMethod.Controls.Add(this.ddlMethod);
            this.pnlMethod.Controls.Add(this.lblMethod);
            this.pnlMethod.Dock = DockStyle.Top;
            this.pnlMethod.Location = new System.Drawing.Point(0, 95);
            this.pnlMethod.Name = "pnlMethod";
            this.pnlMethod.Size = new System.Drawing.Size(454, 44);
            // 
            // pnlPadding2
            // 
            this.pnlPadding2.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlPadding2.Dock = DockStyle.Top;
            this.pnlPadding2.Location = new System.Drawing.Point(0, 139);
            this.pnlPadding2.Name = "pnlPadding2";
            this.pnlPadding2.Size = new System.Drawing.Size(454, 3);
            // 
            // lblNotes
            // 
            this.lblNotes.Dock = DockStyle.Top;
            this.lblNotes.Location = new System.Drawing.Point(0, 142);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(454, 37);
            this.lblNotes.Text = "Notes";
            // 
            // txtNotes
            // 
            this.txtNotes.Dock = DockStyle.Top;
            this.txtNotes.Location = new System.Drawing.Point(0, 179);
            this.txtNotes.MaxLength = 2048;
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(454, 97);
            this.txtNotes.TabIndex = 22;
            // 
            // pnlUsername
            // 
            this.pnlUsername.Controls.Add(this.txtUsername);
            this.pnlUsername.Controls.Add(this.lblUsername);
            this.pnlUsername.Dock = DockStyle.Top;
            this.pnlUsername.Location = new System.Drawing.Point(0, 0);
            this.pnlUsername.Name = "pnlUsername";
            this.pnlUsername.Size = new System.Drawing.Size(454, 46);
            // 
            // txtUsername
            // 
            this.txtUsername.Dock = DockStyle.Fill;
            this.txtUsername.Location = new System.Drawing.Point(207, 0);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(247, 41);
            this.txtUsername.TabIndex = 5;
            // 
            // lblUsername
            // 
            this.lblUsername.Dock = DockStyle.Left;
            this.lblUsername.Location = new System.Drawing.Point(0, 0);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(207, 46);
            this.lblUsername.Text = "Username";
            // 
            // pnlPassword
            // 
            this.pnlPassword.Controls.Add(this.txtPassword);
            this.pnlPassword.Controls.Add(this.lblPassword);
            this.pnlPassword.Dock = DockStyle.Top;
            this.pnlPassword.Location = new System.Drawing.Point(0, 46);
            this.pnlPassword.Name = "pnlPassword";
            this.pnlPassword.Size = new System.Drawing.Size(454, 46);
            // 
            // txtPassword
            // 
            this.txtPassword.Dock = DockStyle.Fill;
            this.txtPassword.Location = new System.Drawing.Point(207, 0);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(247, 41);
            this.txtPassword.TabIndex = 6;
            // 
            // lblPassword
            // 
            this.lblPassword.Dock = DockStyle.Left;
            this.lblPassword.Location = new System.Drawing.Point(0, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(207, 46);
            this.lblPassword.Text = "Password";
            // 
            // pnlAuthorization
            // 
            this.pnlAuthorization.Controls.Add(this.pnlPassword);
            this.pnlAuthorization.Controls.Add(this.pnlUsername);
            this.pnlAuthorization.Dock = DockStyle.Top;
            this.pnlAuthorization.Location = new System.Drawing.Point(0, 276);
            this.pnlAuthorization.Name = "pnlAuthorization";
            this.pnlAuthorization.Size = new System.Drawing.Size(454, 97);
            // 
            // pnlPadding3
            // 
            this.pnlPadding3.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlPadding3.Dock = DockStyle.Top;
            this.pnlPadding3.Location = new System.Drawing.Point(0, 373);
            this.pnlPadding3.Name = "pnlPadding3";
            this.pnlPadding3.Size = new System.Drawing.Size(454, 3);
            // 
            // pnlTweet
            // 
            this.pnlTweet.Controls.Add(this.btnTweetSettings);
            this.pnlTweet.Controls.Add(this.cbxTweet);
            this.pnlTweet.Dock = DockStyle.Top;
            this.pnlTweet.Location = new System.Drawing.Point(0, 376);
            this.pnlTweet.Name = "pnlTweet";
            this.pnlTweet.Size = new System.Drawing.Size(454, 39);
            // 
            // btnTweetSettings
            // 
            this.btnTweetSettings.Dock = DockStyle.Fill;
            this.btnTweetSettings.Location = new System.Drawing.Point(207, 0);
            this.btnTweetSettings.Name = "btnTweetSettings";
            this.btnTweetSettings.Size = new System.Drawing.Size(247, 39);
            this.btnTweetSettings.TabIndex = 1;
            this.btnTweetSettings.Text = "Settings...";
            // 
            // cbxTweet
            // 
            this.cbxTweet.Dock = DockStyle.Left;
            this.cbxTweet.Location = new System.Drawing.Point(0, 0);
            this.cbxTweet.Name = "cbxTweet";
            this.cbxTweet.Size = new System.Drawing.Size(207, 39);
            this.cbxTweet.TabIndex = 0;
            this.cbxTweet.Text = "Tweet";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 415);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(454, 3);
            // 
            // cbxIncreasedPrivacy
            // 
            this.cbxIncreasedPrivacy.Dock = DockStyle.Top;
            this.cbxIncreasedPrivacy.Location = new System.Drawing.Point(0, 536);
            this.cbxIncreasedPrivacy.Name = "cbxIncreasedPrivacy";
            this.cbxIncreasedPrivacy.Size = new System.Drawing.Size(454, 39);
            this.cbxIncreasedPrivacy.TabIndex = 52;
            this.cbxIncreasedPrivacy.Text = "Increased privacy";
            // 
            // cbxSavePassword
            // 
            this.cbxSavePassword.Dock = DockStyle.Top;
            this.cbxSavePassword.Location = new System.Drawing.Point(0, 497);
            this.cbxSavePassword.Name = "cbxSavePassword";
            this.cbxSavePassword.Size = new System.Drawing.Size(454, 39);
            this.cbxSavePassword.TabIndex = 51;
            this.cbxSavePassword.Text = "Save Password";
            // 
            // cbxDeleteLocal
            // 
            this.cbxDeleteLocal.Dock = DockStyle.Top;
            this.cbxDeleteLocal.Location = new System.Drawing.Point(0, 458);
            this.cbxDeleteLocal.Name = "cbxDeleteLocal";
            this.cbxDeleteLocal.Size = new System.Drawing.Size(454, 39);
            this.cbxDeleteLocal.TabIndex = 50;
            this.cbxDeleteLocal.Text = "Delete local copy";
            // 
            // lblSize
            // 
            this.lblSize.Dock = DockStyle.Top;
            this.lblSize.Location = new System.Drawing.Point(0, 418);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(454, 40);
            this.lblSize.Text = "Sprint Size:";
            // 
            // pnlPadding1
            // 
            this.pnlPadding1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlPadding1.Dock = DockStyle.Top;
            this.pnlPadding1.Location = new System.Drawing.Point(0, 92);
            this.pnlPadding1.Name = "pnlPadding1";
            this.pnlPadding1.Size = new System.Drawing.Size(454, 3);
            // 
            // UploadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.ControlBox = false;
            this.Controls.Add(this.cbxIncreasedPrivacy);
            this.Controls.Add(this.cbxSavePassword);
            this.Controls.Add(this.cbxDeleteLocal);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlTweet);
            this.Controls.Add(this.pnlPadding3);
            this.Controls.Add(this.pnlAuthorization);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.pnlPadding2);
            this.Controls.Add(this.pnlMethod);
            this.Controls.Add(this.pnlPadding1);
            this.Controls.Add(this.pnlNewTrack);
            this.Controls.Add(this.pnlTrack);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.menu;
            this.Name = "UploadForm";
            this.Text = "Upload";
            this.pnlTrack.ResumeLayout(false);
            this.pnlNewTrack.ResumeLayout(false);
            this.pnlMethod.ResumeLayout(false);
            this.pnlUsername.ResumeLayout(false);
            this.pnlPassword.ResumeLayout(false);
            this.pnlAuthorization.ResumeLayout(false);
            this.pnlTweet.ResumeLayout(false);
            this.ResumeLayout(false);
           
        }
        #endregion
        
        #region delegates
        private delegate void InvokeGuiEndUploadDelegate();
        private delegate void InvokePostUploadFailedDelegate(ServiceException exception);
        private delegate void InvokePostUploadSuccessedDelegate(string password);
        #endregion

        private MainMenu menu;
        private MenuItem miUpload;
        private MenuItem miCancel;
        private Label lblTrack;
        private ComboBox ddlTrack;
        private Panel pnlTrack;
        private CheckBox chkNewTrack;
        private TextBox txtNewTrack;
        private Panel pnlNewTrack;
        private Label lblMethod;
        private ComboBox ddlMethod;
        private Panel pnlMethod;
        private Panel pnlPadding2;
        private Label lblNotes;
        private TextBox txtNotes;
        private Panel pnlUsername;
        private TextBox txtUsername;
        private Label lblUsername;
        private Panel pnlPassword;
        private TextBox txtPassword;
        private Label lblPassword;
        private Panel pnlAuthorization;
        private Panel pnlPadding3;
        private Panel pnlTweet;
        private Button btnTweetSettings;
        private CheckBox cbxTweet;
        private Panel panel2;
        private CheckBox cbxIncreasedPrivacy;
        private CheckBox cbxSavePassword;
        private CheckBox cbxDeleteLocal;
        private Label lblSize;
        private Panel pnlPadding1;
    }
}
