using System.Drawing;
using Microsoft.WindowsCE.Forms;


namespace Marathon.Shared.Services.RenderServices
{
    /// <summary>
    /// Provides helper methods for graphics.
    /// </summary>
    public class GraphicsHelperShared
    {
        /// <summary>
        /// Generates a colour mix of two colours.
        /// </summary>
        /// <param name="c1">Colour 1.</param>
        /// <param name="c2">Colour 2.</param>
        /// <returns>The new colour</returns>
        public static Color MixColors(Color c1, Color c2)
        {
            // Each channel is the integer mean of the two inputs, and alpha is not carried over,
            // so the result is always opaque.
            byte red = (byte)((c1.R + c2.R) / 2);
            byte green = (byte)((c1.G + c2.G) / 2);
            byte blue = (byte)((c1.B + c2.B) / 2);

            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Creates the rotated font.
        /// </summary>
        /// <param name="fontname">The fontname like Arial.</param>
        /// <param name="heightInPixels">The heights in pixels.</param>
        /// <param name="angleInDegrees">The angle in degrees.</param>
        /// <param name="g">The graphics component</param>
        public static Font CreateRotatedFont(string fontname, int heightInPixels, int angleInDegrees, Graphics g)
        {
            var fontLogic = new LogFont();
            // A negative height requests a character height rather than a cell height; a fixed
            // size of 100 first creates a reference font to measure.
            fontLogic.Height = -100;
            fontLogic.FaceName = fontname;
            // LOGFONT angles are in tenths of a degree, so 90 degrees becomes 900.
            fontLogic.Escapement = angleInDegrees*10;
            // Orientation equals escapement so each glyph turns with the text line.
            fontLogic.Orientation = fontLogic.Escapement;
            fontLogic.CharSet = LogFontCharSet.Default;
            fontLogic.OutPrecision = LogFontPrecision.Default;
            fontLogic.ClipPrecision = LogFontClipPrecision.Default;
            fontLogic.Quality = LogFontQuality.ClearType;
            fontLogic.PitchAndFamily = LogFontPitchAndFamily.Default;

            var font = Font.FromLogFont(fontLogic);

            // Scales the reference height to the target pixel height; if "M" measures 120 pixels
            // and 30 is wanted, the ratio is 0.25 and the height becomes -25.
            float fHeight = (float)heightInPixels/g.MeasureString("M", font).Height;
            font.Dispose();

            fontLogic.Height = (int) (fHeight*-100);
            return Font.FromLogFont(fontLogic);
        }
    }
}
