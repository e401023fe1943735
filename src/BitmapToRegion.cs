/*
 * Builds a clipping Region from a bitmap by collecting every pixel whose colour falls outside a
 * tolerance band around a key colour. getRegion reads pixels one by one through GetPixel and adds
 * a 1x1 rectangle per kept pixel. getRegionFast locks the bitmap as 32-bit ARGB, walks raw memory
 * row by row and adds one rectangle per horizontal run of kept pixels. Each method has its own
 * colorsMatch helper. The two colour tests differ: the Color overload ignores alpha, and the
 * pointer overload compares alpha as well.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace RalroRix
{
    class BitmapToRegion
    {
        /// <summary>
        /// Scans column by column, so the path gets one rectangle per opaque pixel. A
        /// transparencyKey with tolerance 0 needs an exact RGB match to be cut out.
        /// </summary>
        public static Region getRegion(Bitmap inputBmp, Color transparencyKey, int tolerance)
        {
            GraphicsPath grPath = new GraphicsPath();

            for (int x = 0; x < inputBmp.Width; x++)
                for (int y = 0; y < inputBmp.Height; y++)
                    if (!colorsMatch(inputBmp.GetPixel(x, y), transparencyKey, tolerance))
                        grPath.AddRectangle(new Rectangle(x, y, 1, 1));

            Region returnRegion = new Region(grPath);
            grPath.Dispose();
            return returnRegion;
        }

        /// <summary>
        /// A negative tolerance is treated as 0. With key R=100 and tolerance 5, any R from 95 to
        /// 105 matches, and G and B are checked the same way.
        /// </summary>
        private static bool colorsMatch(Color color1, Color color2, int tolerance)
        {
            if (tolerance < 0) tolerance = 0;
            return
                (color1.R <= color2.R + tolerance) &&
                (color1.R >= color2.R - tolerance) &&
                (color1.G <= color2.G + tolerance) &&
                (color1.G >= color2.G - tolerance) &&
                (color1.B <= color2.B + tolerance) &&
                (color1.B >= color2.B - tolerance);
        }

        /// <summary>
        /// Unpacks the 32bpp pixel as bits 24–31 alpha, 16–23 red, 8–15 green and 0–7 blue, then
        /// applies the band test to all four channels.
        /// </summary>
        private unsafe static bool colorsMatch(uint* pixelPtr, Color color1, int tolerance)
        {
            if (tolerance < 0) tolerance = 0;
            byte A = (byte)((*pixelPtr & 0xff000000) >> 24);
            byte R = (byte)((*pixelPtr & 0x00ff0000) >> 16);
            byte G = (byte)((*pixelPtr & 0x0000ff00) >> 8);
            byte B = (byte)(*pixelPtr & 0x000000ff);
            Color color2 = Color.FromArgb(A, R, G, B);
            return
                (color1.A <= color2.A + tolerance) &&
                (color1.A >= color2.A - tolerance) &&
                (color1.R <= color2.R + tolerance) &&
                (color1.R >= color2.R - tolerance) &&
                (color1.G <= color2.G + tolerance) &&
                (color1.G >= color2.G - tolerance) &&
                (color1.B <= color2.B + tolerance) &&
                (color1.B >= color2.B - tolerance);
        }

        /// <summary>
        /// Creates a Region from a bitmap instance. All pixels with an ARGB value 
        /// within <paramref name="tolerance"/> of <paramref name="transparencyKey"/> will be excluded from
        /// the region, all other pixels will be included.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="transparencyKey">The color that represents transparency in the bitmap.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>A Region.</returns>
        public unsafe static Region getRegionFast(Bitmap bitmap, Color transparencyKey, int tolerance)
        {
            GraphicsUnit units = GraphicsUnit.Pixel;
            // Bounds are fetched in pixel units so the locked rectangle and the loop limits cover
            // the whole image.
            RectangleF boundsF = bitmap.GetBounds(ref units);
            Rectangle bounds = new Rectangle(
              (int)boundsF.Left,
              (int)boundsF.Top,
              (int)boundsF.Width,
              (int)boundsF.Height);

            int height = (int)boundsF.Height;
            int width = (int)boundsF.Width;

            // Tolerance is raised to at least 1 here, so a key colour and its ±1 neighbours are
            // always excluded.
            if (tolerance <= 0) tolerance = 1;

            BitmapData bitmapData = bitmap.LockBits(
              bounds,
              ImageLockMode.ReadOnly,
              PixelFormat.Format32bppArgb);

            uint* pixelData = (uint*)bitmapData.Scan0.ToPointer();
            uint* pixelRowData;


            GraphicsPath grPath = new GraphicsPath();

            for (int y = 0; y < height; y++)
            {
                pixelRowData = pixelData;
                // Here x advances both inside the run loop and at the bottom. The bottom step
                // skips the pixel that ended the run, which already matched the key.
                for (int x = 0; x < width; )
                {
                    if (!colorsMatch(pixelData, transparencyKey, tolerance))
                    {
                        int x0 = x;

                        while ((x < width) && !colorsMatch(pixelData, transparencyKey, tolerance))
                        {
                            pixelData++;
                            x++;
                        }

                        // One rectangle covers the whole run. For a row of key, A, A, key, the run
                        // starts at x0=1 and stops at x=3, giving a rectangle at (1, y) that is 2
                        // wide.
                        grPath.AddRectangle(new Rectangle(x0, y, x - x0, 1));
                    }
                    x++;
                    pixelData++;
                }
                // Rows are reached through Stride from the row start, because each row in memory
                // can be longer than width*4 bytes.
                pixelData = (uint*)((byte*)pixelRowData + bitmapData.Stride);
            }
            Region returnRegion = new Region(grPath);

            grPath.Dispose();
            // The bits stay locked until the region is built, since the loop reads through the raw
            // pointer.
            bitmap.UnlockBits(bitmapData);
            return returnRegion;
        }
    }
}
