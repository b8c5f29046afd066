/*
 * Edits a skin layout on screen. Each skin item becomes a button placed at the item's coordinates
 * and size, with the item object kept in the button's Tag. Clicking a button opens SkinItemEditor
 * to change that item. Settings opens SkinSettings and reloads the background image, and the
 * background is painted from the loaded bitmap. Save closes with Yes only when a background image
 * is loaded. The caller then reads Skin, which rebuilds the item array from the buttons' Tags, and
 * BackgroundImage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using System.Drawing;
using Marathon.Shared.Model.Enums;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    public class SkinEditor : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miMenu;
        private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.MenuItem miSettings;

        /// <summary>
        /// Built from the caller's skin through the SkinReference constructor; the Settings dialog
        /// writes its values here and Skin returns it.
        /// </summary>
        private readonly SkinReference _skin;
        /// <summary>
        /// Decoded background bitmap, or null when loading failed; null blocks Save and makes
        /// painting fall back to the default background.
        /// </summary>
        private Image _image;
        /// <summary>
        /// Path of the chosen background, kept even when loading it failed.
        /// </summary>
        private string _backgroundImage;
        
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miMenu = new System.Windows.Forms.MenuItem();
            this.miSettings = new System.Windows.Forms.MenuItem();
            this.miSave = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.miMenu);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "";
            // 
            // miMenu
            // 
            this.miMenu.MenuItems.Add(this.miSettings);
            this.miMenu.MenuItems.Add(this.miSave);
            this.miMenu.MenuItems.Add(this.miCancel);
            this.miMenu.Text = "Menu";
            // 
            // miSettings
            // 
            this.miSettings.Text = "Settings";
            // 
            // miSave
            // 
            this.miSave.Text = "Save";
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            // 
            // SkinEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "SkinEditor";
            this.Text = "SkinEditor";
            this.ResumeLayout(false);

        }

        #endregion

        public SkinEditor(SkinReference skin, string backgroundPath)
        {
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            SetLocalization();
     
            _skin = new SkinReference(skin);

            // The image is loaded before the path is stored; a failed load leaves _image null but
            // still records the path.
            TrySetBackgroundImage(backgroundPath);
            _backgroundImage = backgroundPath;            

            // Buttons are created from the argument's items, not from _skin, and each button's Tag
            // holds the item it shows.
            foreach (var si in skin.SkinItems)
            {
                var button = new Button();
                SetButtonProperties(button, si);
                button.Click += button_Click;
                Controls.Add(button);
            }

            miCancel.Click += miCancel_Click;
            miSave.Click += miSave_Click;
            miSettings.Click += miSettings_Click;
        }

        private void SetLocalization()
        {
            Text = MiscFormResources.SkinEditorTitle;
            miSave.Text = MenuResources.Save;
            miCancel.Text = MenuResources.Cancel;
            miSettings.Text = MenuResources.Settings;
            miMenu.Text = MenuResources.Menu;            
        }

        private void TrySetBackgroundImage(string backgroundPath)
        {
            try
            {
                // The previous bitmap is disposed before the reload. If the reload throws, the
                // catch sets _image to null, so the disposed bitmap is never painted.
                if (_image != null)
                    _image.Dispose();
                    
                // Read through a file stream, which takes the program's backslash paths; the copy
                // lets the stream close.
                using (var stream = System.IO.File.OpenRead(backgroundPath))
                using (var loaded = new Bitmap(stream))
                    _image = new Bitmap(loaded);
            }
            catch (Exception exc)
            {
                // Clearing the field makes Save show the missing-image message instead of
                // accepting the skin.
                _image = null;
                LogService.Get().WriteLine(DeviceLogLevel.Error, "Failed to load background image: " + exc);
            }
        }

        void miSettings_Click(object sender, EventArgs e)
        {
            using (var dialog = new SkinSettings(_skin, _backgroundImage))
            {
                // Only a Yes result applies the dialog's path and six of its settings fields to
                // _skin; any other result leaves them unchanged.
                if(dialog.ShowDialog() == DialogResult.Yes)
                {
                    var newSettings = dialog.Settings;
                    _backgroundImage = dialog.BackgroundImagePath;                                       
                    _skin.BackgroundImage = newSettings.BackgroundImage;
                    _skin.Font = newSettings.Font;
                    _skin.LargeTextSize = newSettings.LargeTextSize;
                    _skin.MediumTextSize = newSettings.MediumTextSize;
                    _skin.SmallTextSize = newSettings.SmallTextSize;
                    _skin.UseThemeColor = newSettings.UseThemeColor;                    
                }
            }
            // Runs whatever the dialog returned, so the image is re-read from the current path
            // even after a cancel.
            Cursor.Current = Cursors.WaitCursor;            
            TrySetBackgroundImage(_backgroundImage);
            Cursor.Current = Cursors.Default;                        
        }

        void miSave_Click(object sender, EventArgs e)
        {
            // Saving without a loaded background is refused with a warning, and the dialog stays
            // open.
            if (_image == null)
            {
                MessageBox.Show(MiscFormResources.SkinEditorMissingImageDescription, 
                    MiscFormResources.SkinEditorMissingImageTitle, MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // Yes tells the caller to read Skin and BackgroundImage.
            DialogResult = DialogResult.Yes;
            Close();
        }

        void miCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            Cursor.Current = Cursors.Default;
 	        base.OnLoad(e);
        }

        /// <summary>
        /// The bitmap is released on close, because Dispose(bool) here only disposes components.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (_image != null)
                _image.Dispose();
            base.OnClosed(e);
        }

        /// <summary>
        /// The button label is the item's type name. Tag carries the item so that button_Click and
        /// Skin can read it back.
        /// </summary>
        private void SetButtonProperties(Control button, SkinItem item)
        {
            button.Text = item.Type.ToString();
            button.Left = item.X;
            button.Top = item.Y;
            button.Width = item.Width;
            button.Height = item.Height;
            button.Tag = item;
        }

        void button_Click(object sender, EventArgs e)
        {
            // Only skin buttons are wired to this handler, so the sender's Tag is a SkinItem.
            var button = (sender as Button);
            var oldItem = (SkinItem)button.Tag;
            using (var dialog = new SkinItemEditor(oldItem))
            {
                if (dialog.ShowDialog() == DialogResult.Yes)
                {
                    var newItem = dialog.Item;
                    // The clicked button still holds the old type, so the search can only match a
                    // different button. The first other button already using the new type is
                    // marked Invalid. For example, if A has type T1 and B has type T2, changing A
                    // to T2 turns B into Invalid, so two buttons never end up with the same type.
                    if (oldItem.Type != (newItem.Type))
                    {
                        var otherButton = Controls.Cast<Control>()
                            .Where(x=>x.Tag is SkinItem)
                            .FirstOrDefault(x => ((SkinItem)x.Tag).Type == newItem.Type);
                        if (otherButton != null)
                        {
                            (otherButton.Tag as SkinItem).Type = ItemType.Invalid;
                            otherButton.Text = "Invalid";                                
                        }
                    }
                    // Moves, resizes and relabels the button to match the edited item and stores
                    // that item in the button's Tag.
                    SetButtonProperties(button, newItem);
                    button.Tag = newItem;
                }
            }
        }

        /// <summary>
        /// Each read rebuilds SkinItems from the Tags of the current buttons, in Controls order,
        /// overwriting the array on _skin before returning it.
        /// </summary>
        public SkinReference Skin
        {
            get
            {
                var items = new List<SkinItem>();
                foreach (var button in Controls.Cast<Control>().Where(x=>x.Tag is SkinItem))
                {
                    var item = button.Tag as SkinItem;
                    items.Add(item);                    
                }
                _skin.SkinItems = items.ToArray();                                
                return _skin;
            }
        }

        /// <summary>
        /// The image is drawn unscaled from the top-left corner. For a non-empty clip, only the
        /// matching part is copied: a clip at (10,20) sized 50x30 copies that same pixel rectangle
        /// of the image to (10,20). An empty clip redraws the whole image at the origin.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_image != null)
            {
                if (e.ClipRectangle.Width == 0 || e.ClipRectangle.Height == 0)
                    e.Graphics.DrawImage(_image, 0, 0);
                else                
                    e.Graphics.DrawImage(_image, e.ClipRectangle.X, 
                        e.ClipRectangle.Y, e.ClipRectangle, GraphicsUnit.Pixel);
            }
            else
            {                
                base.OnPaintBackground(e);
            }
        }

        public string BackgroundImage
        {
            get
            {
                return _backgroundImage;
            }
        }
    }
}
