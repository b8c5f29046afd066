/*
 * Holds a skin's size, background image, three fonts and a table of SkinItem entries keyed by
 * ItemType; Items is set only by the constructors.
 */
using System.Collections.Generic;
using System.Drawing;
using Marathon.Shared.Model.Enums;

namespace Marathon.Mobile.Model
{
    public class Skin
    {
        public Skin()
        {
            Items = new Dictionary<ItemType, SkinItem>();
        }

        public Skin(Skin skin)
        {
            Size = skin.Size;
            BackgroundImage = skin.BackgroundImage;
            SmallFont = skin.SmallFont;
            MediumFont = skin.MediumFont;
            LargeFont = skin.LargeFont;
            // The copy shares the source's dictionary, so items added or removed through either
            // skin show up in both.
            Items = skin.Items;
        }

        public Size Size { get; set; }

        public Image BackgroundImage { get; set; }

        public Font SmallFont { get; set; }
        public Font MediumFont { get; set; }
        public Font LargeFont { get; set; }

        public IDictionary<ItemType, SkinItem> Items { get; private set; }
    }
}
