/*
 * Builds a dialog that loads a skin's settings and the full path of its background image into
 * seven rows. A Browse button lets a file dialog replace that path. Settings and
 * BackgroundImagePath read the controls each time they are called, so the caller reads them after
 * the dialog closes with Yes. The full path stays available to the caller, while Settings stores
 * only its file name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Marathon.Mobile.Model;

namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    /// <summary>
    /// Edits a skin's background image, font, text sizes and theme color; returns Yes with the
    /// new Settings and BackgroundImagePath.
    /// </summary>
    public class SkinSettings : SkinEditorDialog
    {
        private readonly TextBox _txtBackgroundImage = new TextBox();
        private readonly Button _btnBrowse = new Button();
        private readonly TextBox _txtFont = new TextBox();
        /// <summary>
        /// Text sizes run from 1 to 200, and a skin value outside that range makes the constructor
        /// throw when it is assigned below.
        /// </summary>
        private readonly NumericUpDown _numSmall = new NumericUpDown { Minimum = 1, Maximum = 200 };
        private readonly NumericUpDown _numMedium = new NumericUpDown { Minimum = 1, Maximum = 200 };
        private readonly NumericUpDown _numLarge = new NumericUpDown { Minimum = 1, Maximum = 200 };
        private readonly CheckBox _cbxUseThemeColor = new CheckBox();

        public SkinSettings(SkinReference skin, string backgroundImagePath)
        {
            _txtBackgroundImage.Text = backgroundImagePath;
            _btnBrowse.Text = MiscFormResources.Browse;
            _btnBrowse.Click += btnBrowse_Click;
            _txtFont.Text = skin.Font;
            _numSmall.Value = skin.SmallTextSize;
            _numMedium.Value = skin.MediumTextSize;
            _numLarge.Value = skin.LargeTextSize;
            _cbxUseThemeColor.Text = MiscFormResources.UseWindowsThemeColor;
            _cbxUseThemeColor.Checked = skin.UseThemeColor;

            AddRow(MiscFormResources.BackgroundImage, _txtBackgroundImage);
            // With an empty label, the button sits alone in the value column on the row under the
            // path box.
            AddRow(string.Empty, _btnBrowse);
            AddRow(MiscFormResources.Font, _txtFont);
            AddRow(MiscFormResources.SmallTextSize, _numSmall);
            AddRow(MiscFormResources.MediumTextSize, _numMedium);
            AddRow(MiscFormResources.LargeTextSize, _numLarge);
            AddRow(string.Empty, _cbxUseThemeColor);
        }

        /// <summary>
        /// BackgroundImage keeps only the file name, so a path of \Skins\bg.png is stored as bg.png
        /// and an empty path gives an empty name.
        /// </summary>
        public SkinReference Settings
        {
            get
            {
                return new SkinReference
                    {
                        BackgroundImage = Path.GetFileName(BackgroundImagePath),
                        Font = _txtFont.Text,
                        SmallTextSize = (int)_numSmall.Value,
                        MediumTextSize = (int)_numMedium.Value,
                        LargeTextSize = (int)_numLarge.Value,
                        UseThemeColor = _cbxUseThemeColor.Checked
                    };
            }
        }

        public string BackgroundImagePath
        {
            get { return _txtBackgroundImage.Text; }
        }

        /// <summary>
        /// Only a confirmed choice replaces the path, and cancelling leaves the text as it was. The
        /// using block disposes the file dialog once it has closed.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    _txtBackgroundImage.Text = dialog.FileName;
            }
        }
    }
}
