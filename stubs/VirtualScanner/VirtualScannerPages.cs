// Stand-in for the scanner hardware behind the stand-in TWAIN driver: the pages in its feeder. They are the image
// files of the folder named by the environment variable SCANTOPDF_VIRTUAL_SCANNER_FOLDER (sorted by name, one page a
// file, one a frame of a multi-page TIFF), or, when it is not set, rendered test pages (SCANTOPDF_VIRTUAL_SCANNER_PAGES
// of them, 3 by default). Each page is produced at the asked size and resolution and converted to the asked pixel
// type (24-bit colour, 8-bit luminance, or 1 bit by threshold) as a packed DIB.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace VirtualScanner
{
    internal static class VirtualScannerPages
    {
        public const string FolderVariable = "SCANTOPDF_VIRTUAL_SCANNER_FOLDER";
        public const string PagesVariable = "SCANTOPDF_VIRTUAL_SCANNER_PAGES";
        private const int DefaultPageCount = 3;

        internal sealed class Page
        {
            public string File;
            public int Frame;
        }

        public static string Describe()
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            return string.IsNullOrEmpty(folder) ? PagesVariable + "=" + Environment.GetEnvironmentVariable(PagesVariable)
                : FolderVariable + "=" + folder;
        }

        // The pages in the feeder when the scan starts.
        public static List<Page> Load()
        {
            List<Page> pages = new List<Page>();
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (!string.IsNullOrEmpty(folder))
            {
                if (!Directory.Exists(folder))
                    return pages;
                string[] files = Directory.GetFiles(folder);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    int frames;
                    try
                    {
                        using (FileStream stream = File.OpenRead(file))
                        using (Image image = Image.FromStream(stream, false, false))
                            frames = Array.IndexOf(image.FrameDimensionsList, FrameDimension.Page.Guid) >= 0 ? image.GetFrameCount(FrameDimension.Page) : 1;
                    }
                    catch (Exception)
                    {
                        continue; // not an image
                    }
                    for (int frame = 0; frame < Math.Max(1, frames); frame++)
                        pages.Add(new Page { File = file, Frame = frame });
                }
                return pages;
            }
            int count;
            if (!int.TryParse(Environment.GetEnvironmentVariable(PagesVariable), NumberStyles.Integer, CultureInfo.InvariantCulture, out count) || count < 0)
                count = DefaultPageCount;
            for (int i = 0; i < count; i++)
                pages.Add(new Page());
            return pages;
        }

        // The page as a 24-bit image of the frame size (inches) at the resolution (dots per inch).
        public static Bitmap Render(Page page, int number, int count, SizeF size, float xResolution, float yResolution, int pixelType)
        {
            int width = Math.Max(1, (int)Math.Round(size.Width * xResolution));
            int height = Math.Max(1, (int)Math.Round(size.Height * yResolution));
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            try
            {
                bitmap.SetResolution(xResolution, yResolution);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    if (page.File != null)
                        DrawImagePage(graphics, page, width, height, xResolution, yResolution);
                    else
                        DrawTestPage(graphics, number, count, size, xResolution, yResolution, pixelType);
                }
                return bitmap;
            }
            catch
            {
                bitmap.Dispose();
                throw;
            }
        }

        // The image is resampled to fit the page at the page's resolution, keeping its proportions, centred.
        private static void DrawImagePage(Graphics graphics, Page page, int width, int height, float xResolution, float yResolution)
        {
            using (FileStream stream = File.OpenRead(page.File))
            using (Image image = Image.FromStream(stream))
            {
                if (page.Frame > 0)
                    image.SelectActiveFrame(FrameDimension.Page, page.Frame);
                float imageWidth = image.Width / (image.HorizontalResolution > 0F ? image.HorizontalResolution : 96F);
                float imageHeight = image.Height / (image.VerticalResolution > 0F ? image.VerticalResolution : 96F);
                float scale = Math.Min(width / xResolution / imageWidth, height / yResolution / imageHeight);
                float drawWidth = imageWidth * scale * xResolution, drawHeight = imageHeight * scale * yResolution;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(image, new RectangleF((width - drawWidth) / 2F, (height - drawHeight) / 2F, drawWidth, drawHeight),
                    new RectangleF(0F, 0F, image.Width, image.Height), GraphicsUnit.Pixel);
            }
        }

        private static void DrawTestPage(Graphics graphics, int number, int count, SizeF size, float xResolution, float yResolution, int pixelType)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            Func<float, float> x = inches => inches * xResolution;
            Func<float, float> y = inches => inches * yResolution;
            Func<float, float> points = pt => pt * yResolution / 72F;
            float margin = Math.Min(0.75F, Math.Min(size.Width, size.Height) / 8F);
            using (Pen border = new Pen(Color.Black, Math.Max(1F, points(1F))))
                graphics.DrawRectangle(border, x(margin / 2F), y(margin / 2F), x(size.Width - margin), y(size.Height - margin));

            float top = y(margin);
            using (Font title = new Font(FontFamily.GenericSansSerif, points(28F), FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.DrawString("Page " + number.ToString(CultureInfo.InvariantCulture), title, Brushes.Black, x(margin), top);
                top += title.GetHeight(graphics) * 1.2F;
            }
            string mode = pixelType == 0 ? "black and white" : pixelType == 1 ? "grey" : "colour";
            string[] lines =
            {
                string.Format(CultureInfo.InvariantCulture, "Virtual Scanner test page {0} of {1}", number, count),
                string.Format(CultureInfo.InvariantCulture, "{0:0.##} x {1:0.##} dpi, {2}, {3:0.##} x {4:0.##} in", xResolution, yResolution, mode, size.Width, size.Height),
                "Scanned " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            };
            using (Font font = new Font(FontFamily.GenericSansSerif, points(12F), FontStyle.Regular, GraphicsUnit.Pixel))
            {
                foreach (string line in lines)
                {
                    graphics.DrawString(line, font, Brushes.Black, x(margin), top);
                    top += font.GetHeight(graphics) * 1.2F;
                }
                top += font.GetHeight(graphics);
                string text = "The quick brown fox jumps over the lazy dog. Pack my box with five dozen liquor jugs. "
                    + "Sphinx of black quartz, judge my vow. 0123456789 - this text lets character recognition, "
                    + "barcode and page processing be tried on a scan that needs no scanner.";
                RectangleF paragraph = new RectangleF(x(margin), top, x(size.Width - 2F * margin), y(1.5F));
                graphics.DrawString(text, font, Brushes.Black, paragraph);
                top += paragraph.Height + font.GetHeight(graphics);
            }
            Color[] colours = { Color.Red, Color.Lime, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Black };
            float swatch = Math.Min(x(0.6F), x(size.Width - 2F * margin) / colours.Length);
            for (int i = 0; i < colours.Length; i++)
            {
                using (Brush brush = new SolidBrush(colours[i]))
                    graphics.FillRectangle(brush, x(margin) + i * swatch, top, swatch, y(0.5F));
            }
            top += y(0.6F);
            for (int i = 0; i < 10; i++)
            {
                int level = 255 - i * 255 / 9;
                using (Brush brush = new SolidBrush(Color.FromArgb(level, level, level)))
                    graphics.FillRectangle(brush, x(margin) + i * swatch * 0.7F, top, swatch * 0.7F, y(0.3F));
            }
            using (Font large = new Font(FontFamily.GenericSansSerif, points(96F), FontStyle.Bold, GraphicsUnit.Pixel))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
                graphics.DrawString(number.ToString(CultureInfo.InvariantCulture), large, Brushes.DimGray,
                    new RectangleF(0F, 0F, x(size.Width), y(size.Height - margin)), centre);
        }

        // The page turned a quarter to the left (landscape), drawn through a transform (libgdiplus's RotateFlip can crash).
        public static Bitmap RotateLeft(Bitmap page)
        {
            Bitmap turned = new Bitmap(page.Height, page.Width, PixelFormat.Format24bppRgb);
            turned.SetResolution(page.VerticalResolution, page.HorizontalResolution);
            using (Graphics graphics = Graphics.FromImage(turned))
            {
                graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                graphics.PixelOffsetMode = PixelOffsetMode.Half;
                graphics.TranslateTransform(0F, page.Width);
                graphics.RotateTransform(-90F);
                graphics.DrawImage(page, new Rectangle(0, 0, page.Width, page.Height));
            }
            return turned;
        }

        // A packed DIB (BITMAPINFOHEADER, colour table, rows bottom-up) in DSM memory: 24-bit colour, 8-bit grey
        // (luminance) or 1-bit black and white (luminance against the threshold); brightness and contrast (-1000..1000) first.
        public static IntPtr ToDib(Bitmap page, int pixelType, float xResolution, float yResolution, float brightness, float contrast, float threshold)
        {
            int width = page.Width, height = page.Height;
            int bitCount = pixelType == Tw.TWPT_BW ? 1 : pixelType == Tw.TWPT_GRAY ? 8 : 24;
            int colours = bitCount == 1 ? 2 : bitCount == 8 ? 256 : 0;
            int stride = ((width * bitCount + 31) / 32) * 4;
            int bitsOffset = 40 + colours * 4;
            IntPtr dib = Tw.Alloc((uint)(bitsOffset + stride * height));
            Marshal.WriteInt32(dib, 0, 40);
            Marshal.WriteInt32(dib, 4, width);
            Marshal.WriteInt32(dib, 8, height);
            Marshal.WriteInt16(dib, 12, 1);
            Marshal.WriteInt16(dib, 14, (short)bitCount);
            Marshal.WriteInt32(dib, 16, 0);
            Marshal.WriteInt32(dib, 20, stride * height);
            Marshal.WriteInt32(dib, 24, (int)Math.Round(xResolution / 0.0254));
            Marshal.WriteInt32(dib, 28, (int)Math.Round(yResolution / 0.0254));
            Marshal.WriteInt32(dib, 32, colours);
            Marshal.WriteInt32(dib, 36, 0);
            for (int i = 0; i < colours; i++)
            {
                int level = colours == 2 ? i * 255 : i;
                Marshal.WriteInt32(dib, 40 + i * 4, level | (level << 8) | (level << 16));
            }

            byte[] tone = new byte[256];
            double gain = contrast >= 0F ? 1.0 + contrast / 250.0 : 1.0 + contrast / 1000.0;
            for (int i = 0; i < 256; i++)
                tone[i] = (byte)Math.Max(0, Math.Min(255, Math.Round((i - 128) * gain + 128 + brightness * 255.0 / 1000.0)));

            BitmapData data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte[] source = new byte[width * 3];
                byte[] row = new byte[stride];
                for (int yPos = 0; yPos < height; yPos++)
                {
                    Marshal.Copy(data.Scan0 + yPos * data.Stride, source, 0, source.Length);
                    Array.Clear(row, 0, row.Length);
                    for (int xPos = 0, s = 0; xPos < width; xPos++, s += 3)
                    {
                        if (bitCount == 24)
                        {
                            row[s] = tone[source[s]];
                            row[s + 1] = tone[source[s + 1]];
                            row[s + 2] = tone[source[s + 2]];
                            continue;
                        }
                        // Format24bppRgb holds blue, green, red.
                        int luminance = tone[(source[s + 2] * 299 + source[s + 1] * 587 + source[s] * 114 + 500) / 1000];
                        if (bitCount == 8)
                            row[xPos] = (byte)luminance;
                        else if (luminance >= threshold)
                            row[xPos >> 3] |= (byte)(0x80 >> (xPos & 7));
                    }
                    Marshal.Copy(row, 0, dib + bitsOffset + (height - 1 - yPos) * stride, stride);
                }
            }
            finally
            {
                page.UnlockBits(data);
            }
            return dib;
        }
    }
}
