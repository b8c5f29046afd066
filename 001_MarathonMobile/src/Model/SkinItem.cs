/*
 * Holds one serializable skin element: its text color, text size, item type and alignment, plus an
 * integer position and size given as X, Y, Width and Height.
 */
using System;
using Marathon.Mobile.Model.Enums;
using Marathon.Shared.Model.Enums;
using ItemType = Marathon.Shared.Model.Enums.ItemType;

namespace Marathon.Mobile.Model
{
    [Serializable]
    public class SkinItem
    {
        public string TextColor { get; set; }
        public ItemTextSize TextSize { get; set; }
        /// <summary>
        /// ItemType here means the Marathon.Shared enum, as the using alias above selects.
        /// </summary>
        public ItemType Type { get; set; }
        public ItemAlignment Alignment { get; set; }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
