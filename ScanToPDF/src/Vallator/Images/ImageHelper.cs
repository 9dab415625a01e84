using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Vallator.Images
{
    /// <summary>
    /// Image helpers: thumbnail sizing, sub-bitmap extraction, encoder lookup.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>Largest size with the aspect ratio of <paramref name="imageSize"/> that fits in <paramref name="maximumSize"/>.</summary>
        public static Size GetThumbnailSize(Size maximumSize, Size imageSize)
        {
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                return maximumSize;
            double ratio = Math.Min((double)maximumSize.Width / imageSize.Width, (double)maximumSize.Height / imageSize.Height);
            return new Size(Math.Max(1, (int)(imageSize.Width * ratio)), Math.Max(1, (int)(imageSize.Height * ratio)));
        }

        /// <summary>Copy of the part of <paramref name="source"/> inside <paramref name="rectangle"/> (clipped to the image), keeping its resolution.</summary>
        public static Bitmap ExtractSubBitmap(Bitmap source, Rectangle rectangle)
        {
            if (source == null)
                return null;
            Rectangle area = Rectangle.Intersect(rectangle, new Rectangle(Point.Empty, source.Size));
            if (area.Width <= 0 || area.Height <= 0)
                return null;
            Bitmap result = new Bitmap(area.Width, area.Height, PixelFormat.Format32bppArgb);
            result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(source, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>The installed image encoder for a MIME type ("image/tiff"), or null.</summary>
        public static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (string.Equals(codec.MimeType, mimeType, StringComparison.OrdinalIgnoreCase))
                    return codec;
            }
            return null;
        }
    }
}
