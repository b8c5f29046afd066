using System;
namespace Marathon.Mobile.Model
{
    [Serializable]
    public class SkinReference
    {
        public SkinReference()
        {
        }

        /// <summary>
        /// Copy constructor; SkinItems is not copied, so the new instance has null SkinItems.
        /// </summary>
        public SkinReference(SkinReference skin)
        {
            BackgroundImage = skin.BackgroundImage;
            UseThemeColor = skin.UseThemeColor;
            SmallTextSize = skin.SmallTextSize;
            MediumTextSize = skin.MediumTextSize;
            LargeTextSize = skin.LargeTextSize;
            Font = skin.Font;
        }

        #region public properties
        /// <summary>
        /// The file of the background image in the skin's directory in the case of a background image skin.
        /// </summary>
        public String BackgroundImage { get; set; }

        /// <summary>
        /// The indicator whether the theme color should be used
        /// </summary>
        public Boolean UseThemeColor { get; set; }

        /// <summary>
        /// The small text size
        /// </summary>
        public Int32 SmallTextSize { get; set; }

        /// <summary>
        /// The medium text size
        /// </summary>
        public Int32 MediumTextSize { get; set; }

        /// <summary>
        /// The large text size
        /// </summary>
        public Int32 LargeTextSize { get; set; }

        /// <summary>
        /// The font of the skin
        /// </summary>
        public String Font { get; set; }

        /// <summary>
        /// The items with the custom defined texts.
        /// </summary>
        public SkinItem[] SkinItems { get; set; }

        #endregion public properties
    }
}
