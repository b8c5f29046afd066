namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    partial class SkinEditorSelection
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rbEditCurrent;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtNewSkinName;
        private System.Windows.Forms.RadioButton rbEditCopy;
        private System.Windows.Forms.ListBox lbxSkins;
        private System.Windows.Forms.MenuItem miEdit;
        private System.Windows.Forms.MenuItem miClose;
        private System.Windows.Forms.MainMenu miMenu;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbEditCurrent = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtNewSkinName = new System.Windows.Forms.TextBox();
            this.rbEditCopy = new System.Windows.Forms.RadioButton();
            this.lbxSkins = new System.Windows.Forms.ListBox();
            this.miEdit = new System.Windows.Forms.MenuItem();
            this.miClose = new System.Windows.Forms.MenuItem();
            this.miMenu = new System.Windows.Forms.MainMenu();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbEditCurrent
            // 
            this.rbEditCurrent.Checked = true;
            this.rbEditCurrent.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbEditCurrent.Location = new System.Drawing.Point(0, 0);
            this.rbEditCurrent.Name = "rbEditCurrent";
            this.rbEditCurrent.Size = new System.Drawing.Size(240, 20);
            this.rbEditCurrent.TabIndex = 4;
            this.rbEditCurrent.Text = "Edit selected skin";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtNewSkinName);
            this.panel1.Controls.Add(this.rbEditCopy);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 23);
            // 
            // txtNewSkinName
            // 
            this.txtNewSkinName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNewSkinName.Enabled = false;
            this.txtNewSkinName.Location = new System.Drawing.Point(125, 0);
            this.txtNewSkinName.Name = "txtNewSkinName";
            this.txtNewSkinName.Size = new System.Drawing.Size(115, 21);
            this.txtNewSkinName.TabIndex = 7;
            // 
            // rbEditCopy
            // 
            this.rbEditCopy.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbEditCopy.Location = new System.Drawing.Point(0, 0);
            this.rbEditCopy.Name = "rbEditCopy";
            this.rbEditCopy.Size = new System.Drawing.Size(125, 23);
            this.rbEditCopy.TabIndex = 5;
            this.rbEditCopy.Text = "Edit a copy";
            // 
            // lbxSkins
            // 
            this.lbxSkins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxSkins.Location = new System.Drawing.Point(0, 43);
            this.lbxSkins.Name = "lbxSkins";
            this.lbxSkins.Size = new System.Drawing.Size(240, 212);
            this.lbxSkins.TabIndex = 7;
            // 
            // miEdit
            // 
            this.miEdit.Text = "Edit";
            // 
            // miClose
            // 
            this.miClose.Text = "Close";
            // 
            // miMenu
            // 
            this.miMenu.MenuItems.Add(this.miEdit);
            this.miMenu.MenuItems.Add(this.miClose);
            // 
            // SkinEditorSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lbxSkins);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rbEditCurrent);
            this.Menu = this.miMenu;
            this.Name = "SkinEditorSelection";
            this.Text = "SkinEditorSelection";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
