/*
 * Builds an About dialog: the title shows the executing assembly's version, the logo size depends
 * on the picture box's width, and a panel lists translators, each with an optional link. Clicking
 * the main link or a translator link opens that address as a new process. A wait cursor is set in
 * the constructor and cleared in OnLoad, and on close a full garbage collection runs before the
 * form finishes closing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserInterface
{
    /// <summary>
    /// Form that shows an about box to the user
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region designer code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblMarathonTitle;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.PictureBox imgMarathonLogo;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblTranslators;
        private System.Windows.Forms.Panel pnlTranslators;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblMarathonTitle = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.imgMarathonLogo = new System.Windows.Forms.PictureBox();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblTranslators = new System.Windows.Forms.Label();
            this.pnlTranslators = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblMarathonTitle
            // 
            this.lblMarathonTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMarathonTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMarathonTitle.Name = "lblMarathonTitle";
            this.lblMarathonTitle.Size = new System.Drawing.Size(480, 40);
            this.lblMarathonTitle.Text = "Marathon v1.0.0.0";
            this.lblMarathonTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabel1.Location = new System.Drawing.Point(0, 40);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(480, 40);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.Text = "http://www.product-site.example";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // imgMarathonLogo
            // 
            this.imgMarathonLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.imgMarathonLogo.Location = new System.Drawing.Point(0, 80);
            this.imgMarathonLogo.Name = "imgMarathonLogo";
            this.imgMarathonLogo.Size = new System.Drawing.Size(480, 320);
            this.imgMarathonLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCopyright.Location = new System.Drawing.Point(0, 400);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(480, 38);
            this.lblCopyright.Text = "Copyright © ZALDANO Software 2008-2010";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTranslators
            // 
            this.lblTranslators.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTranslators.Location = new System.Drawing.Point(0, 438);
            this.lblTranslators.Name = "lblTranslators";
            this.lblTranslators.Size = new System.Drawing.Size(480, 59);
            this.lblTranslators.Text = "Thanks to the following translators:";
            this.lblTranslators.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlTranslators
            // 
            this.pnlTranslators.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranslators.Location = new System.Drawing.Point(0, 497);
            this.pnlTranslators.Name = "pnlTranslators";
            this.pnlTranslators.Size = new System.Drawing.Size(480, 20);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.pnlTranslators);
            this.Controls.Add(this.lblTranslators);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.imgMarathonLogo);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblMarathonTitle);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Text = "About";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Returns the version number for the assembly
        /// </summary>
        public static string Version
        {
            get
            {
                string isBeta = "Beta";
                isBeta = "Trial";

                const string holder = "Marathon v{0}.{1}.{2}.{3} {4}";
                var runningVersion = Assembly.GetExecutingAssembly().GetName().Version;
                var version = string.Format(holder, runningVersion.Major, runningVersion.Minor,
                    runningVersion.Build, runningVersion.Revision, isBeta);

                return version;
            }
        }

        /// <summary>
        /// AboutForm constructor
        /// </summary>
        public AboutForm()
        {
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();

            // Set the correct logo
            imgMarathonLogo.Image = (imgMarathonLogo.Width >= 320) ? MiscFormResources.Logo320x320 : MiscFormResources.Logo160x160;

            // Change the title & the textfields of the About dialog
            Text = MiscFormResources.About;
            lblTranslators.Text = MiscFormResources.ThanksToTranslators;
            // Replaces the designer's placeholder title with the real assembly version.
            lblMarathonTitle.Text = Version;

            AddTranslators();
        }

        private void AddTranslators()
        {
            // Only translator J has a URL, so only that entry becomes a clickable link.
            AddTranslator("Translator A (de)", string.Empty);
            AddTranslator("Translator B (pt-BR)", string.Empty);
            AddTranslator("Translator C (hu)", string.Empty);
            AddTranslator("Translator D (it)", string.Empty);
            AddTranslator("Translator E (el)", string.Empty);
            AddTranslator("Translator F (fr)", string.Empty);
            AddTranslator("Translator G (nl)", string.Empty);
            AddTranslator("Translator H (nl)", string.Empty);
            AddTranslator("Translator I (de)", string.Empty);
            AddTranslator("Translator J (es)", "http://blog.translator.example");
            AddTranslator("Translator K (ru and uk)", string.Empty);
            AddTranslator("Translator L (ko)", string.Empty);
            AddTranslator("Translator M (cs)", string.Empty);
            AddTranslator("Translator N (de)", string.Empty);
            AddTranslator("Translator O (pl)", string.Empty);
            // Every label has lblCopyright's height, so the panel is sized to fit all 15 labels
            // exactly. Controls[0] needs at least one translator, or this throws.
            pnlTranslators.Height = (pnlTranslators.Controls[0].Height) * (pnlTranslators.Controls.Count);
        }

        /// <summary>
        /// This method adds the focus to linkLabel1, preventing a scrollbar from appearing at the bottom.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            linkLabel1.Focus();
            // Scrolls back to the top after focusing the link, before the base Load handlers run.
            AutoScrollPosition = new Point(0, 0);
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // this form allocates 400 KB of memory by just opening. Let the GC have a go at it
            GC.Collect();
            // Waits for finalizers too, so memory they release is freed before the cursor returns
            // to normal.
            GC.WaitForPendingFinalizers();
            Cursor.Current = Cursors.Default;
            base.OnClosed(e);
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // Opens the address from the resources, not the text shown in linkLabel1.
            Process.Start(MiscFormResources.Url, string.Empty);
        }

        private void AddTranslator(string description, string url)
        {
            Label newLabel;
            if (!string.IsNullOrEmpty(url))
            {
                // A LinkLabel is still a Label, so both kinds share the layout code below; the URL
                // is kept in Tag for lblLink_Click.
                newLabel = new LinkLabel();
                newLabel.Tag = url;
                newLabel.ForeColor = Color.Blue;
                newLabel.Font = new Font(newLabel.Font.Name, newLabel.Font.Size, newLabel.Font.Style | FontStyle.Underline);
                newLabel.Click += this.lblLink_Click;
            }
            else
            {
                newLabel = new Label();
            }

            newLabel.Text = description;
            // Bottom docking stacks the labels inside pnlTranslators, whose height AddTranslators
            // sets after all are added.
            newLabel.Dock = DockStyle.Bottom;
            newLabel.TextAlign = ContentAlignment.MiddleCenter;
            newLabel.Height = this.lblCopyright.Height;

            pnlTranslators.Controls.Add(newLabel);
        }

        private void lblLink_Click(object sender, EventArgs e)
        {
            var lblLink = (LinkLabel)sender;
            if (lblLink != null)
            {
                // Opens only when Tag is a string, which AddTranslator sets only for entries that
                // have a URL.
                if (lblLink.Tag is string)
                {
                    string url = lblLink.Tag as string;
                    Process.Start(url, string.Empty);
                }
            }
        }
    }
}
