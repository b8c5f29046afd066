/*
 * Builds a dialog that loads one SkinItem into eight input controls and, when Item is read, builds
 * a new SkinItem from their current values. The constructor fills every list and value before
 * calling AddRow, and the rows appear in the order of the AddRow calls. The item passed in is
 * never changed, so the caller reads Item after the dialog ends with Yes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using ItemType = Marathon.Shared.Model.Enums.ItemType;

namespace Marathon.Mobile.Presentation.UserInterface.Skinning
{
    /// <summary>
    /// Edits one skin item: what it shows, its text color, size and alignment, its position and
    /// size; returns Yes with the edited Item.
    /// </summary>
    public class SkinItemEditor : SkinEditorDialog
    {
        private readonly ComboBox _cbxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _txtColor = new TextBox();
        private readonly ComboBox _cbxTextSize = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _cbxAlignment = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Values outside 0 to 2000 can't be entered, and an item coordinate or size outside that
        /// range makes the constructor throw when it is assigned.
        /// </summary>
        private readonly NumericUpDown _numX = new NumericUpDown { Maximum = 2000 };
        private readonly NumericUpDown _numY = new NumericUpDown { Maximum = 2000 };
        private readonly NumericUpDown _numWidth = new NumericUpDown { Maximum = 2000 };
        private readonly NumericUpDown _numHeight = new NumericUpDown { Maximum = 2000 };

        public SkinItemEditor(SkinItem item)
        {
            // The list holds the enum values themselves, so SelectedItem can be set from item.Type
            // and cast straight back in Item.
            _cbxType.Items.AddRange(Enum.GetValues(typeof(ItemType)).Cast<object>().ToArray());
            _cbxType.SelectedItem = item.Type;
            _txtColor.Text = item.TextColor;
            _cbxTextSize.Items.AddRange(new object[] { MiscFormResources.Small, MiscFormResources.Medium, MiscFormResources.Large });
            // SelectedIndex is the enum's numeric value, so the three names must stay in the order
            // of ItemTextSize's values 0 to 2, and a value of 3 or more would throw here.
            _cbxTextSize.SelectedIndex = (int)item.TextSize;
            _cbxAlignment.Items.AddRange(new object[] { MiscFormResources.Left, MiscFormResources.Center, MiscFormResources.Right });
            // The same index rule ties these three names to the order of ItemAlignment's values.
            _cbxAlignment.SelectedIndex = (int)item.Alignment;
            _numX.Value = item.X;
            _numY.Value = item.Y;
            _numWidth.Value = item.Width;
            _numHeight.Value = item.Height;

            AddRow(MiscFormResources.Select, _cbxType);
            AddRow(MiscFormResources.Color, _txtColor);
            AddRow(MiscFormResources.TextSize, _cbxTextSize);
            AddRow(MiscFormResources.TextAlign, _cbxAlignment);
            AddRow("X", _numX);
            AddRow("Y", _numY);
            AddRow(MiscFormResources.Width, _numWidth);
            AddRow(MiscFormResources.Height, _numHeight);
        }

        /// <summary>
        /// Each read builds a fresh SkinItem from the controls, so two reads give separate objects
        /// with equal values, and fields the user did not touch come back as they were loaded.
        /// </summary>
        public SkinItem Item
        {
            get
            {
                return new SkinItem
                    {
                        Type = (ItemType)_cbxType.SelectedItem,
                        TextColor = _txtColor.Text,
                        TextSize = (ItemTextSize)_cbxTextSize.SelectedIndex,
                        Alignment = (ItemAlignment)_cbxAlignment.SelectedIndex,
                        X = (int)_numX.Value,
                        Y = (int)_numY.Value,
                        Width = (int)_numWidth.Value,
                        Height = (int)_numHeight.Value
                    };
            }
        }
    }
}
