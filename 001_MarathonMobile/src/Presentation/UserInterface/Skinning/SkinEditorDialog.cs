using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    /// <summary>
    /// The layout the skin editor's dialogs share: Ok and Cancel soft keys and a row for each
    /// labelled field; Ok answers Yes.
    /// </summary>
    public class SkinEditorDialog : Form
    {
        private readonly MainMenu _menu = new MainMenu();
        private int _top = 8;

        protected SkinEditorDialog()
        {
            ClientSize = new System.Drawing.Size(480, 536);
            Text = MiscFormResources.SkinEditorTitle;
            Menu = _menu;
            _menu.MenuItems.Add(new MenuItem(MenuResources.Ok, (s, e) => Finish(DialogResult.Yes)));
            _menu.MenuItems.Add(new MenuItem(MenuResources.Cancel, (s, e) => Finish(DialogResult.Cancel)));
        }

        protected void AddRow(string label, Control control)
        {
            Controls.Add(new Label { Text = label, Left = 8, Top = _top, Width = 200 });
            control.SetBounds(216, _top, 256, 32);
            Controls.Add(control);
            _top += 44;
        }

        private void Finish(DialogResult result)
        {
            DialogResult = result;
            Close();
        }
    }
}
