/*
 * Turns a skin definition from XmlRepository into a ready Skin and chooses which skin fits the
 * screen. GetSkin looks up the definition by name and size, copies its items keyed by type, loads
 * and optionally tints the background bitmap, and creates three fonts. Load failures surface as
 * GraphicsService.SkinLoadException. GetBestFittingSkinSize and ListSkins work from the sizes and
 * names the repository offers. SetCurrentSkin and GetSelectedSkin store and read the chosen name
 * in Global.Settings, with a separate slot for landscape screens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Repository;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.GraphicServices
{
    public class SkinService
    {
        public static Skin  GetSkin(Size size, string skinName, Graphics graphics)
        {
            var skin = new Skin();
            LogService.Get().WriteLine(DeviceLogLevel.Normal, "[SkinService.GetSkin()] Width:" + size.Width + " Height:" + size.Height + " PreferredSkin:" + skinName);

            var repository = new XmlRepository();
            var skinReference = repository.GetSkin(skinName, size);

            // A missing definition stops loading here, before any bitmap or font work.
            if (skinReference == null)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Normal, "[MainForm.ReloadSkin()] Failed to load skin");
                throw new GraphicsService.SkinLoadException(MainResources.FailedToLoadSkin);
            }

            foreach (SkinItem skinItem in skinReference.SkinItems)
            {
                skin.Items.Add(skinItem.Type, skinItem);
            }

            try
            {
                // Forcing a collection and waiting for finalizers reclaims unreachable objects
                // before the background bitmap is allocated.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                Bitmap backgroundImage = repository.LoadBackgroundImage(skinName, size,
                                                                        skinReference.BackgroundImage);
                if (backgroundImage == null)
                {
                    // A missing background does not fail the skin: a 1x1 placeholder bitmap is
                    // used instead, and the miss is only logged.
                    backgroundImage = new Bitmap(1, 1);
                    LogService.Get().WriteLine(DeviceLogLevel.Normal,
                                               string.Format("Failed to load background image: {0}",
                                                             skinReference.BackgroundImage));
                }

                if (skinReference.UseThemeColor)
                {
                    // The call returns nothing, so the theme color is applied to this bitmap
                    // before it is stored on the skin.
                    GraphicsHelper.ApplyThemeColorOnBitmap(backgroundImage);
                }


                skin.BackgroundImage = backgroundImage;
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is translated here; other exceptions from loading or
                // tinting pass through unchanged.
                LogService.Get().WriteLine(DeviceLogLevel.Normal,
                                           "Failed to load background image. " + ex.ToString());
                throw new GraphicsService.SkinLoadException("Failed to load background image");
            }


            try
            {
                // All three fonts use the same face at the definition's large, medium and small
                // sizes. An ArgumentException from any of them is reported as an invalid skin
                // definition.
                skin.LargeFont = GraphicsHelper.GetFont(skinReference.Font, skinReference.LargeTextSize, FontStyle.Regular,
                                                        graphics);
                skin.MediumFont = GraphicsHelper.GetFont(skinReference.Font, skinReference.MediumTextSize, FontStyle.Regular,
                                                         graphics);
                skin.SmallFont = GraphicsHelper.GetFont(skinReference.Font, skinReference.SmallTextSize, FontStyle.Regular,
                                                        graphics);

            }
            catch (ArgumentException)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Error,
                                           "[MainForm.ReloadSkin()] Invalid skin definition.");
                throw new GraphicsService.SkinLoadException(MainResources.InvalidSkinDefinition);
            }

            return skin;
        }

        public static IEnumerable<string> ListSkins(Size size)
        {
            var repository = new XmlRepository();
            IEnumerable<string> skins = repository.ListSkins(size);

            // An empty list is treated as an error that carries the requested width and height,
            // rather than being returned as an empty result.
            if (skins.Count() < 1)
            {
                throw new GraphicsService.SkinLoadException(string.Format(MainResources.NoSuitableSkinForResFormatString, size.Width, size.Height));
            }

            return skins;
        }

        public static Size GetBestFittingSkinSize(Size formSize)
        {
            // The bound allows skins up to 10% taller than the form but no wider. For a 240x320
            // form the bound is 240x352. A 240x320 skin scores 0+32=32, a 240x352 skin scores 0
            // and wins, and a 480x640 skin is skipped because it does not fit.
            var bestSize = new Size(formSize.Width, (int) (formSize.Height*1.1));
            Size? bestFittingSkinSize = null;
            int bestScore = int.MaxValue;
            var repository = new XmlRepository();
            IEnumerable<Size> skinSizes = repository.GetSkinSizes();
            foreach (Size skinSize in skinSizes)
            {
                if (skinSize.Width <= bestSize.Width && skinSize.Height <= bestSize.Height)
                {
                    int score = (bestSize.Width - skinSize.Width) +
                                (bestSize.Height - skinSize.Height);
                    // Strict less-than keeps the first of several equally scoring sizes.
                    if (score < bestScore)
                    {
                        bestScore = score;
                        bestFittingSkinSize = skinSize;
                    }
                }
            }

            // No size fit within the bound; this also happens when the repository lists no sizes
            // at all.
            if (!bestFittingSkinSize.HasValue)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Normal, "[MainForm.ReloadSkin()] Could not find a suitable skin for Width:" + formSize.Width + " Height:" + formSize.Height);
                throw new GraphicsService.SkinLoadException(
                    string.Format(MainResources.NoSuitableSkinForResFormatString, formSize.Width,
                                  formSize.Height));
            }

            return bestFittingSkinSize.Value;
        }

        public static void SetCurrentSkin(string text, Size screenSize)
        {
            // Storing by orientation keeps portrait and landscape choices independent, and
            // GetSelectedSkin reads the same slot.
            if (IsLandscape(screenSize))
            {
                Global.Settings.LandscapeSkin = text;
            }
            else
            {
                Global.Settings.Skin = text;
            }
        }

        public static string GetSelectedSkin(Size screenSize)
        {
            return IsLandscape(screenSize) ? Global.Settings.LandscapeSkin : Global.Settings.Skin;
        }

        private static bool IsLandscape(Size size)
        {
            // Only a strictly wider size counts as landscape, so a square screen uses the portrait
            // Skin setting.
            return size.Width > size.Height;
        }
    }
}
