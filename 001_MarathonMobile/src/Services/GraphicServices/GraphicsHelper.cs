using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using Marathon.Mobile.Model.Enums;

namespace Marathon.Mobile.Services.GraphicServices
{
	/// <summary>
	/// Contains helper methods related to the use of drawing elements
	/// </summary>
	public static class GraphicsHelper
	{
        #region Win32 declarations

		[DllImport("aygshell.dll", EntryPoint = "SHGetUIMetrics")]
		private static extern int SHGetUIMetrics(UIMetric metric, ref int result, int size, int required);

		public enum UIMetric // http://msdn.microsoft.com/en-us/library/ms909266.aspx
		{
			Point = 1,
			Pixel = 2,
			Scale = 3,
		}
        #endregion

        /// <summary>
		/// Draws the text centered in the 'Graphics object', in comparation to the field area
		/// </summary>
		/// <param name="g">Graphics object that will be drawn to</param>
		/// <param name="drawRect">fieldArea in which the text will be centered vertically and horizontally</param>
		/// <param name="text">text that will be drawn on the area</param>
		/// <param name="font">font that shall be used to draw the text</param>
		/// <param name="color">color the text will have</param>
    	/// <param name="alignment">the alignment of the text</param>
		public static void DrawCenteredText(Graphics g, Rectangle drawRect, string text, Font font, Color color, ItemAlignment alignment)
		{
			SizeF textSize = g.MeasureString(text, font);
			Brush brush = new SolidBrush(color);

			// Half the leftover space on each side centers the text; negative when the text is
			// larger than the area.
			var offsetX = drawRect.Width / 2f - textSize.Width / 2f;
			var offsetY = drawRect.Height / 2f - textSize.Height / 2f;

			if (alignment == ItemAlignment.Center)
			{
                // centered
				g.DrawString(text, font, brush, new RectangleF(drawRect.X + offsetX, drawRect.Y + offsetY, textSize.Width, textSize.Height));
			}
			else if (alignment == ItemAlignment.Left)
			{
                // left, start on x
                g.DrawString(text, font, brush, new RectangleF(drawRect.X, drawRect.Y + offsetY, textSize.Width, textSize.Height));
			}
			else if (alignment == ItemAlignment.Right)
			{
                // right, start at end - textWidth
                g.DrawString(text, font, brush, new RectangleF(drawRect.X + drawRect.Width - textSize.Width, drawRect.Y + offsetY, textSize.Width, textSize.Height));
			}
			brush.Dispose();
		}

        /// <summary>
        /// Returns a font which will fit in the given area (ajusting width and height)
        /// </summary>
    	/// <param name="fontFamily">The font family to be used</param>
        /// <param name="heightInPixels">The height in pixels destination area</param>
    	/// <param name="style">The style of the drawn font</param>
        /// <param name="g">The Graphics object to obtain the font setup</param>
        /// <returns>A font with the given dimensions</returns>
        // Thanks to : http://support.microsoft.com/default.aspx/kb/841860/en-us
        public static Font GetFont(string fontFamily, int heightInPixels, FontStyle style, Graphics g)
        {
            // Measuring at size 100 and scaling linearly gives the size whose "M" height matches
            // the target: if "M" measures 150 pixels and 30 are wanted, the factor 0.2 gives size
            // 20.
            Font tempFont = new Font(fontFamily, 100, style );
            float adjustingFactor = heightInPixels / g.MeasureString("M", tempFont).Height;
            tempFont.Dispose();

        	return new Font(fontFamily, adjustingFactor * 100, style);
        }

        /// <summary>
        /// Converts the Color object to an HEX string
        /// </summary>
        /// <param name="c">Color object to be converted</param>
        /// <returns>Hex string</returns>
        public static string ColorToHexString(Color c)
        {
        	// Alpha is dropped; red 255, green 128, blue 0 gives "FF8000".
        	return c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Converts an HEX string to the Color object
        /// </summary>
        /// <param name="hexColor">String to be converted</param>
        /// <returns>Color object</returns>
        public static Color HexStringToColor(string hexColor)
        {
            // Only the six-digit form made by ColorToHexString is accepted.
            if (hexColor.Length != 6)
            {
                throw new ArgumentException("Failed to parse color");
            }

        	try
        	{
        		// Parsed as a whole int, the top byte (alpha) is zero; the hex string has no alpha
        		// part, so the color is made opaque.
        		return Color.FromArgb(255, Color.FromArgb(int.Parse(hexColor, NumberStyles.HexNumber)));
        	}
        	catch (Exception ex)
        	{
        		throw new ArgumentException("Failed to parse color", ex);
        	}
        }

    	/// <summary>
        /// Returns the current system color
        /// </summary>
        public static Color GetThemeColor()
        {
			// ActiveCaption serves as the device theme color.
			return SystemColors.ActiveCaption;
        }

    	/// <summary>
        /// Blends the image colors with the device's theme
        /// </summary>
        public static Bitmap ApplyThemeColorOnBitmap(Bitmap bitmap)
        {
        	Color themeColor = GetThemeColor();

        	byte themeR = themeColor.R;
        	byte themeG = themeColor.G;
        	byte themeB = themeColor.B;

			// A sum below 90 counts as too dark and one above 600 as too light to tint with.
			int value = themeR + themeG + themeB;
        	const byte threshold = 30;
  
            // if the color is too black or too white, the recoloring won't look too good
            if (value > (255 + 255 + 90) || value < (threshold * 3))
                return bitmap;
    
            var rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        	// Locking as 24bpp lays out each pixel as three bytes in blue, green, red order, which
        	// the loops below rely on.
        	BitmapData bmpData = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

        	IntPtr ptr = bmpData.Scan0;
        	// Stride can include row padding, so each row's pixels start at a multiple of Stride
        	// and the padding bytes after them are left alone.
        	int numBytes = bmpData.Stride*bitmap.Height;
			var rgbValues = new byte[numBytes];
            Marshal.Copy(ptr, rgbValues, 0, numBytes);

            // modify the data.
			for (int row = 0; row < numBytes; row += bmpData.Stride)
			{
				int rowEnd = row + bitmap.Width*3;
				for (int counter = row + 2; counter < rowEnd; counter += 3)
					rgbValues[counter] = (byte) (rgbValues[counter]*themeR/255);

				for (int counter = row + 1; counter < rowEnd; counter += 3)
					rgbValues[counter] = (byte) (rgbValues[counter]*themeG/255);

				for (int counter = row; counter < rowEnd; counter += 3)
					rgbValues[counter] = (byte) (rgbValues[counter]*themeB/255);
			}

            // copy the data back (via the Scan0 ptr) and unlock the bits
            Marshal.Copy(rgbValues, 0, ptr, numBytes);
			// Unlocking writes the changes back; the same bitmap is changed in place and returned.
			bitmap.UnlockBits(bmpData);

			return bitmap;
        }

    	/// <summary>
        /// Returns the uimetric variable
        /// </summary>
        public static float GetUIMetric(UIMetric metric)
        {
		    int pixels = 0;
		    // Point and Scale come back in hundredths and are divided by 100; Pixel is a plain
		    // count. A failed call leaves 0.
		    SHGetUIMetrics(metric, ref pixels, 4, 0);

			//  http://msdn.microsoft.com/en-us/library/ms909266.aspx
			return (metric == UIMetric.Point || metric == UIMetric.Scale) ? pixels / 100.0f : pixels;
        }
	}
}
