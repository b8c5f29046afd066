/*
 * Lets the user pick one of the skins for the screen's best-fitting skin size and open it in the
 * skin editor, either changing it in place or saving the result under a new name. The constructor
 * fills the list box from SkinService for that size and selects the first entry. The two radio
 * buttons keep each other exclusive and enable the name box only for copying. On Edit the
 * selection is checked, the skin and its background image path are loaded through XmlRepository,
 * and a Yes result from the editor is saved before the list is rebuilt.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Marathon.Mobile.Properties;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.GraphicServices;
using Marathon.Mobile.Model;

namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    public partial class SkinEditorSelection : Form
    {
        private readonly Size _skinSize;

        /// <summary>
        /// The wait cursor set here stays through localization and skin listing until OnLoad resets
        /// it.
        /// </summary>
        public SkinEditorSelection()
        {
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            SetLocalization();

            // Must run before PopulateSkins, which lists skins for this size.
            // The skins are those of the screen, which a form fills on the phone.
            _skinSize = SkinService.GetBestFittingSkinSize(Screen.PrimaryScreen.WorkingArea.Size);

            PopulateSkins();

            // With no skins for this size nothing is selected, and miEdit_Click then shows the
            // no-selection message.
            SelectFirstListBoxItem();

            miEdit.Click += new EventHandler(miEdit_Click);
            miClose.Click += new EventHandler(miExit_Click);

            rbEditCopy.CheckedChanged += new EventHandler(rbEditCopy_CheckedChanged);
            rbEditCurrent.CheckedChanged += new EventHandler(rbEditCurrent_CheckedChanged);
        }

        private void SetLocalization()
        {
            Text = MiscFormResources.SkinEditorTitle;
            rbEditCopy.Text = MiscFormResources.SkinEditorEditCopy;
            rbEditCurrent.Text = MiscFormResources.SkinEditorEditCurrent;
            miClose.Text = MenuResources.Close;
            miEdit.Text = MenuResources.Edit;
        }

        private void SelectFirstListBoxItem()
        {
            if (lbxSkins.Items.Count > 0)
                lbxSkins.SelectedIndex = 0;
        }

        /// <summary>
        /// Acts only when this button becomes checked. Unchecking the other button fires that
        /// button's handler with Checked false, which does nothing, so the two handlers do not call
        /// each other in a loop.
        /// </summary>
        private void rbEditCurrent_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEditCurrent.Checked)
            {
                rbEditCopy.Checked = false;
                txtNewSkinName.Enabled = false;
            }
        }

        private void rbEditCopy_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEditCopy.Checked)
            {
                rbEditCurrent.Checked = false;
                txtNewSkinName.Enabled = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            
            base.OnLoad(e);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void miEdit_Click(object sender, EventArgs e)
        {
            if (lbxSkins.SelectedItem == null)
            {
                MessageBox.Show(MiscFormResources.SkinEditorNoSkinSelected, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            else if ((lbxSkins.SelectedItem.ToString().ToLower() == "default" && rbEditCurrent.Checked) ||
                (rbEditCopy.Checked && txtNewSkinName.Text.ToLower() == "default"))
            {
                MessageBox.Show(MiscFormResources.SkinEditorCantEditDefaultSkin, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            else if (rbEditCopy.Checked && string.IsNullOrEmpty(txtNewSkinName.Text))
            {
                MessageBox.Show(MiscFormResources.SkinEditorNoNameGiven, MiscFormResources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            var repo = new XmlRepository();
            var skinName = lbxSkins.SelectedItem.ToString();
            // The skin folder path is combined with the skin's BackgroundImage file name, so the
            // editor receives a full path to the image.
            var path = repo.MapSkinPath(_skinSize, skinName);

            var skin = repo.GetSkin(skinName, _skinSize);
            var backgroundImg = Path.Combine(path, skin.BackgroundImage);

            var skinEditor = new SkinEditor(skin, backgroundImg);

            using (skinEditor)
            {
                if (skinEditor.ShowDialog() == DialogResult.Yes)
                {
                    var preset = skinEditor.Skin;
                    // For a copy, the selected skin is still the one that was loaded, but the
                    // typed name is where the result is saved.
                    var name = rbEditCopy.Checked ? txtNewSkinName.Text : skinName;

                    repo.SaveSkin(preset, _skinSize, name, skinEditor.BackgroundImage);
                }

                // The list is rebuilt and the first item reselected after any dialog result, so a
                // newly saved copy shows up and the selection moves back to the top.
                PopulateSkins();
                SelectFirstListBoxItem();
            }
        }

        private void PopulateSkins()
        {
            // Clearing first keeps repeated calls from adding duplicate entries.
            lbxSkins.Items.Clear();
            var skinList = SkinService.ListSkins(_skinSize);

            foreach (string skinName in skinList)
            {
                lbxSkins.Items.Add(skinName);
            }
        }
    }
}
