using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ScanToPDF.Plugin;

namespace ScanToPDF
{
    /// <summary>
    /// A captured page: its image file in the batch's temporary folder, its thumbnail and what was recognised on it.
    /// Coordinates of tokens and zones are in inches from the top left corner of the image; pixels convert by the
    /// image's resolution.
    /// </summary>
    public class ScanToPDFPage
    {
        private static string batchFolder;

        /// <summary>
        /// The folder where pages made from a bitmap write their file. The core sets it to its batch folder.
        /// </summary>
        public static string BatchFolder
        {
            get
            {
                return batchFolder ?? Path.Combine(Path.GetTempPath(), "ScanToPDF", "Batch" + Process.GetCurrentProcess().Id);
            }
            set { batchFolder = value; }
        }

        /// <summary>
        /// The noise and margin modes that IsBlank works with when the page's state is Unknown. The core sets them from its settings.
        /// </summary>
        public static NoiseMode BlankPageNoiseMode { get; set; } = NoiseMode.Normal;

        public static MarginMode BlankPageMarginMode { get; set; } = MarginMode.Normal;

        private readonly object sync = new object();
        private readonly Dictionary<string, object> satelliteData = new Dictionary<string, object>();
        private Bitmap bitmap;
        private volatile bool imageInfoRead;
        private Size pixelSize;
        private float xResolution;
        private float yResolution;
        private PixelFormat filePixelFormat;
        private float knownXResolution;
        private float knownYResolution;

        /// <summary>
        /// A page of the image file written already (the core writes the files of captured and imported pages).
        /// </summary>
        public ScanToPDFPage(string filePath)
        {
            FilePath = filePath;
            IncludeInOutputDocument = true;
            BarcodeList = new List<IBarcodeToken>();
            OCRTokenList = new List<IOCRToken>();
            Variables = new ScanToPDFVariableCollection();
            ImportFilePageNo = -1;
            SplitZoneNo = -1;
            BitmapReaderWriterLockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        }

        /// <summary>
        /// A page of a bitmap: the bitmap is written to a new PNG file in BatchFolder. With cloneBitmap false the page
        /// takes the bitmap over (it becomes the page's Bitmap, which the page disposes of); with cloneBitmap true the
        /// caller keeps its bitmap and the page reads its own from the file when asked.
        /// </summary>
        public ScanToPDFPage(Bitmap bitmap, bool cloneBitmap)
            : this(NewBatchFilePath(".png"))
        {
            if (bitmap == null)
                throw new ArgumentNullException("bitmap");
            knownXResolution = bitmap.HorizontalResolution;
            knownYResolution = bitmap.VerticalResolution;
            SavePngWithResolution(bitmap, FilePath);
            if (!cloneBitmap)
                this.bitmap = bitmap;
        }

        private static string NewBatchFilePath(string extension)
        {
            string folder = BatchFolder;
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "Page" + Guid.NewGuid().ToString("N") + extension);
        }

        public string FilePath { get; set; }

        public bool HasFile
        {
            get { return !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath); }
        }

        public bool HasExistingFile
        {
            get { return HasFile; }
        }

        /// <summary>
        /// The size of the page's file in bytes, 0 without a file.
        /// </summary>
        public long FileSize
        {
            get { return HasFile ? new FileInfo(FilePath).Length : 0L; }
        }

        /// <summary>
        /// True when the page's image file is gone.
        /// </summary>
        public bool Invalid
        {
            get { return !HasFile; }
        }

        #region Bitmap

        /// <summary>
        /// Held for reading by code that reads the page's bitmap or file on another thread, and for writing by code that rewrites the file.
        /// </summary>
        public ReaderWriterLockSlim BitmapReaderWriterLockSlim { get; private set; }

        /// <summary>
        /// The page's image, read from its file when first asked for and kept; it belongs to the page: don't dispose of it.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                lock (sync)
                {
                    if (bitmap == null && HasFile)
                        bitmap = ReadBitmapFromFile(FilePath);
                    return bitmap;
                }
            }
        }

        /// <summary>
        /// Forgets what was read from the file (bitmap, size, resolution, thumbnail) after the file was rewritten.
        /// </summary>
        public void ForceReloadFromFile()
        {
            lock (sync)
            {
                if (bitmap != null)
                    bitmap.Dispose();
                bitmap = null;
                imageInfoRead = false;
                thumbnail = null;
            }
        }

        /// <summary>
        /// A copy of the page's image, read without keeping its file open; the caller disposes of it.
        /// </summary>
        public Bitmap ReadBitmapFromFile()
        {
            BitmapReaderWriterLockSlim.EnterReadLock();
            try
            {
                Bitmap copy = ReadBitmapFromFile(FilePath);
                copy.SetResolution(XResolution, YResolution);
                return copy;
            }
            finally
            {
                BitmapReaderWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// A copy of the image in the file, with the file's resolution, read without keeping the file open.
        /// </summary>
        public static Bitmap ReadBitmapFromFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (Image image = Image.FromStream(stream))
            {
                Bitmap copy = CopyBitmap(image);
                if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                    copy.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                return copy;
            }
        }

        /// <summary>
        /// A copy of the image (of its active frame) as a bitmap: 32 bits, or 1 bit when it is black and white.
        /// </summary>
        internal static Bitmap CopyBitmap(Image image)
        {
            if (image.PixelFormat != PixelFormat.Format1bppIndexed)
                return new Bitmap(image);
            Bitmap original = (Bitmap)image;
            Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
            copy.Palette = image.Palette;
            Rectangle all = new Rectangle(Point.Empty, image.Size);
            BitmapData source = original.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            BitmapData target = copy.LockBits(all, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                byte[] row = new byte[Math.Min(Math.Abs(source.Stride), Math.Abs(target.Stride))];
                for (int y = 0; y < image.Height; y++)
                {
                    Marshal.Copy(source.Scan0 + y * source.Stride, row, 0, row.Length);
                    Marshal.Copy(row, 0, target.Scan0 + y * target.Stride, row.Length);
                }
            }
            finally
            {
                original.UnlockBits(source);
                copy.UnlockBits(target);
            }
            return copy;
        }

        /// <summary>
        /// Writes the bitmap as a TIFF file (CCITT group 4 when it is black and white, LZW otherwise); false when it can't be written.
        /// </summary>
        public static bool SaveToTiffFormat(Bitmap bitmap, string path)
        {
            try
            {
                ImageCodecInfo codec = GetEncoder(ImageFormat.Tiff);
                using (EncoderParameters parameters = new EncoderParameters(1))
                {
                    EncoderValue compression = bitmap.PixelFormat == PixelFormat.Format1bppIndexed ? EncoderValue.CompressionCCITT4 : EncoderValue.CompressionLZW;
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)compression);
                    bitmap.Save(path, codec, parameters);
                }
                return File.Exists(path);
            }
            catch (Exception)
            {
            }
            try
            {
                // Some GDI+ implementations (libgdiplus) write neither compressed nor 1 bit TIFF: write a plain colour one.
                using (Bitmap colour = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graphics = Graphics.FromImage(colour))
                        graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                    if (bitmap.HorizontalResolution > 0 && bitmap.VerticalResolution > 0)
                        colour.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                    colour.Save(path, ImageFormat.Tiff);
                }
                return File.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the bitmap as a PNG file that carries the bitmap's resolution (libgdiplus leaves it out).
        /// </summary>
        internal static void SavePngWithResolution(Bitmap bitmap, string path)
        {
            bitmap.Save(path, ImageFormat.Png);
            WritePngResolution(path, bitmap.HorizontalResolution, bitmap.VerticalResolution);
        }

        /// <summary>
        /// Puts the resolution into the PNG file's pHYs chunk (in place of one it has).
        /// </summary>
        private static void WritePngResolution(string path, float xDpi, float yDpi)
        {
            if (xDpi <= 0 || yDpi <= 0)
                return;
            byte[] png = File.ReadAllBytes(path);
            if (png.Length < 33 || png[12] != 'I' || png[13] != 'H' || png[14] != 'D' || png[15] != 'R')
                return;
            using (MemoryStream output = new MemoryStream(png.Length + 21))
            {
                output.Write(png, 0, 33);
                byte[] data = new byte[9];
                WriteBigEndian(data, 0, (uint)Math.Round(xDpi / 0.0254));
                WriteBigEndian(data, 4, (uint)Math.Round(yDpi / 0.0254));
                data[8] = 1;
                WritePngChunk(output, "pHYs", data);
                int position = 33;
                while (position + 12 <= png.Length)
                {
                    int length = (int)ReadBigEndian(png, position);
                    string type = Encoding.ASCII.GetString(png, position + 4, 4);
                    int chunkLength = length + 12;
                    if (position + chunkLength > png.Length)
                        return;
                    if (type != "pHYs")
                        output.Write(png, position, chunkLength);
                    position += chunkLength;
                }
                File.WriteAllBytes(path, output.ToArray());
            }
        }

        private static void WritePngChunk(Stream output, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            WriteBigEndian(chunk, 8 + data.Length, Crc32(chunk, 4, data.Length + 4));
            output.Write(chunk, 0, chunk.Length);
        }

        private static uint Crc32(byte[] bytes, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }

        private static uint ReadBigEndian(byte[] bytes, int offset)
        {
            return (uint)(bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3]);
        }

        private static void WriteBigEndian(byte[] bytes, int offset, uint value)
        {
            bytes[offset] = (byte)(value >> 24);
            bytes[offset + 1] = (byte)(value >> 16);
            bytes[offset + 2] = (byte)(value >> 8);
            bytes[offset + 3] = (byte)value;
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                if (codec.FormatID == format.Guid)
                    return codec;
            return null;
        }

        /// <summary>
        /// A copy of the part of the image inside the rectangle (pixels), or null when the rectangle misses the image.
        /// </summary>
        public Bitmap GetBitmapZone(Rectangle zone)
        {
            using (Bitmap page = ReadBitmapFromFile())
            {
                zone.Intersect(new Rectangle(Point.Empty, page.Size));
                if (zone.Width <= 0 || zone.Height <= 0)
                    return null;
                Bitmap part = page.Clone(zone, page.PixelFormat);
                part.SetResolution(XResolution, YResolution);
                return part;
            }
        }

        private Size thumbnailSize;

        /// <summary>
        /// The size the thumbnail fits in; a new size makes the thumbnail anew.
        /// </summary>
        public Size ThumbnaillSize
        {
            get { return thumbnailSize; }
            set
            {
                if (value != thumbnailSize)
                    thumbnail = null;
                thumbnailSize = value;
            }
        }

        private Image thumbnail;

        /// <summary>
        /// The page's image scaled to fit the thumbnail size, made when first asked for.
        /// </summary>
        public Image Thumbnail
        {
            get
            {
                if (thumbnail == null)
                {
                    using (Bitmap bitmap = ReadBitmapFromFile())
                    {
                        Size box = ThumbnaillSize.IsEmpty ? new Size(100, 100) : ThumbnaillSize;
                        double scale = Math.Min((double)box.Width / bitmap.Width, (double)box.Height / bitmap.Height);
                        thumbnail = new Bitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)));
                    }
                }
                return thumbnail;
            }
        }

        #endregion

        #region Size and resolution

        private void ReadImageInfo()
        {
            if (imageInfoRead)
                return;
            // The file lock first, then the page's own lock: the order in which Rotate and Crop take them.
            BitmapReaderWriterLockSlim.EnterReadLock();
            try
            {
                lock (sync)
                {
                    if (imageInfoRead)
                        return;
                    using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (Image image = Image.FromStream(stream, false, false))
                    {
                        pixelSize = image.Size;
                        xResolution = knownXResolution > 0 ? knownXResolution : image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f;
                        yResolution = knownYResolution > 0 ? knownYResolution : image.VerticalResolution > 0 ? image.VerticalResolution : 96f;
                        filePixelFormat = image.PixelFormat;
                    }
                    imageInfoRead = true;
                }
            }
            finally
            {
                BitmapReaderWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// The image's size in pixels.
        /// </summary>
        public Size PixelSize
        {
            get { ReadImageInfo(); return pixelSize; }
        }

        /// <summary>
        /// Horizontal resolution in dots per inch.
        /// </summary>
        public float XResolution
        {
            get { ReadImageInfo(); return xResolution; }
        }

        /// <summary>
        /// Vertical resolution in dots per inch.
        /// </summary>
        public float YResolution
        {
            get { ReadImageInfo(); return yResolution; }
        }

        /// <summary>
        /// True when the file holds a black and white (1 bit per pixel) image.
        /// </summary>
        public bool IsMonochrome
        {
            get { ReadImageInfo(); return filePixelFormat == PixelFormat.Format1bppIndexed; }
        }

        public float PageWidthInInches
        {
            get { return PixelSize.Width / XResolution; }
        }

        public float PageHeightInInches
        {
            get { return PixelSize.Height / YResolution; }
        }

        public float PageWidthInPoints
        {
            get { return PageWidthInInches * 72f; }
        }

        public float PageHeightInPoints
        {
            get { return PageHeightInInches * 72f; }
        }

        /// <summary>
        /// The centre of the page, in inches.
        /// </summary>
        public PointF CenterPoint
        {
            get { return new PointF(PageWidthInInches / 2f, PageHeightInInches / 2f); }
        }

        public RectangleF InchesFromPixelCoordinates(Rectangle pixelCoordinates)
        {
            return InchesFromPixelCoordinates(pixelCoordinates, XResolution, YResolution);
        }

        /// <summary>
        /// The rectangle in inches of a rectangle in pixels of an image of the resolutions given.
        /// </summary>
        public RectangleF InchesFromPixelCoordinates(Rectangle pixelCoordinates, float xRes, float yRes)
        {
            return new RectangleF(pixelCoordinates.X / xRes, pixelCoordinates.Y / yRes, pixelCoordinates.Width / xRes, pixelCoordinates.Height / yRes);
        }

        public PointF InchesFromPixelCoordinates(PointF pixelPoint)
        {
            return new PointF(pixelPoint.X / XResolution, pixelPoint.Y / YResolution);
        }

        public Rectangle PixelFromInchesCoordinates(RectangleF inchCoordinates)
        {
            float xRes = XResolution;
            float yRes = YResolution;
            return Rectangle.Round(new RectangleF(inchCoordinates.X * xRes, inchCoordinates.Y * yRes, inchCoordinates.Width * xRes, inchCoordinates.Height * yRes));
        }

        #endregion

        #region Rotate and crop

        public void Rotate(RotateFlipType rotateFlipType)
        {
            Rotate(rotateFlipType, true);
        }

        /// <summary>
        /// Turns or flips the page: rewrites its file (same format, pixel format and resolution) and makes the thumbnail anew.
        /// With rotateTokens, the barcode and OCR tokens are moved with the page; false leaves them as they are
        /// (for a caller that put them where the turned page has them already).
        /// </summary>
        public void Rotate(RotateFlipType rotateFlipType, bool rotateTokens)
        {
            if (rotateFlipType == RotateFlipType.RotateNoneFlipNone)
                return;
            float oldWidth = 0, oldHeight = 0;
            BitmapReaderWriterLockSlim.EnterWriteLock();
            try
            {
                oldWidth = PageWidthInInches;
                oldHeight = PageHeightInInches;
                bool swap = SwapsSides(rotateFlipType);
                float xRes = swap ? YResolution : XResolution, yRes = swap ? XResolution : YResolution;
                RewriteFile(image =>
                {
                    image.RotateFlip(rotateFlipType);
                    image.SetResolution(xRes, yRes);
                    return image;
                }, xRes, yRes);
            }
            finally
            {
                BitmapReaderWriterLockSlim.ExitWriteLock();
            }
            if (rotateTokens)
                MoveTokens(r => RotateRectangle(r, rotateFlipType, oldWidth, oldHeight), null);
        }

        private static bool SwapsSides(RotateFlipType type)
        {
            return type == RotateFlipType.Rotate90FlipNone || type == RotateFlipType.Rotate270FlipNone
                || type == RotateFlipType.Rotate90FlipX || type == RotateFlipType.Rotate270FlipX;
        }

        /// <summary>
        /// Where a rectangle (inches) of a page of the size given goes when the page is turned or flipped.
        /// </summary>
        private static RectangleF RotateRectangle(RectangleF r, RotateFlipType type, float width, float height)
        {
            PointF[] corners = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Bottom) };
            for (int i = 0; i < corners.Length; i++)
            {
                float x = corners[i].X, y = corners[i].Y;
                switch (type)
                {
                    case RotateFlipType.Rotate90FlipNone: corners[i] = new PointF(height - y, x); break;
                    case RotateFlipType.Rotate180FlipNone: corners[i] = new PointF(width - x, height - y); break;
                    case RotateFlipType.Rotate270FlipNone: corners[i] = new PointF(y, width - x); break;
                    case RotateFlipType.RotateNoneFlipX: corners[i] = new PointF(width - x, y); break;
                    case RotateFlipType.Rotate90FlipX: corners[i] = new PointF(y, x); break;
                    case RotateFlipType.Rotate180FlipX: corners[i] = new PointF(x, height - y); break;
                    case RotateFlipType.Rotate270FlipX: corners[i] = new PointF(height - y, width - x); break;
                }
            }
            return RectangleF.FromLTRB(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y),
                Math.Max(corners[0].X, corners[1].X), Math.Max(corners[0].Y, corners[1].Y));
        }

        /// <summary>
        /// Keeps only the part of the page inside the rectangle (pixels): rewrites the file, makes the thumbnail anew
        /// and works the blank state out again. Tokens move with the page; those left outside it are dropped.
        /// </summary>
        public void Crop(Rectangle rectangle)
        {
            RectangleF kept;
            BitmapReaderWriterLockSlim.EnterWriteLock();
            try
            {
                rectangle.Intersect(new Rectangle(Point.Empty, PixelSize));
                if (rectangle.Width <= 0 || rectangle.Height <= 0)
                    throw new ArgumentException("The rectangle is outside the page.", "rectangle");
                kept = InchesFromPixelCoordinates(rectangle);
                Rectangle zone = rectangle;
                float xRes = XResolution, yRes = YResolution;
                RewriteFile(image =>
                {
                    Bitmap part = image.Clone(zone, image.PixelFormat);
                    part.SetResolution(xRes, yRes);
                    return part;
                }, xRes, yRes);
                _IsBlank = PageAttributeState.Unknown;
            }
            finally
            {
                BitmapReaderWriterLockSlim.ExitWriteLock();
            }
            RectangleF newPage = new RectangleF(PointF.Empty, kept.Size);
            MoveTokens(r => new RectangleF(r.X - kept.X, r.Y - kept.Y, r.Width, r.Height), r => r.IntersectsWith(newPage));
        }

        /// <summary>
        /// Reads the file as it is, lets the change make the new image and writes it over the file in the same format;
        /// the page keeps the resolution given (the file too, when it is a PNG file).
        /// </summary>
        private void RewriteFile(Func<Bitmap, Bitmap> change, float xRes, float yRes)
        {
            byte[] data = File.ReadAllBytes(FilePath);
            using (MemoryStream stream = new MemoryStream(data))
            using (Image image = Image.FromStream(stream))
            {
                ImageFormat format = FormatOf(FilePath, image.RawFormat);
                // Indexed images (black and white...) are changed as they are, to keep their pixel format; others on a
                // copy, as libgdiplus can't write again an image it decoded from a TIFF stream.
                bool indexed = (image.PixelFormat & PixelFormat.Indexed) != 0;
                Bitmap work = indexed ? (Bitmap)image : new Bitmap(image);
                Bitmap result = null;
                try
                {
                    result = change(work);
                    string temporary = FilePath + ".tmp";
                    result.Save(temporary, format);
                    if (format.Guid == ImageFormat.Png.Guid)
                        WritePngResolution(temporary, xRes, yRes);
                    File.Copy(temporary, FilePath, true);
                    File.Delete(temporary);
                }
                finally
                {
                    if (result != null && !ReferenceEquals(result, image))
                        result.Dispose();
                    if (!ReferenceEquals(work, image) && !ReferenceEquals(work, result))
                        work.Dispose();
                }
            }
            knownXResolution = xRes;
            knownYResolution = yRes;
            ForceReloadFromFile();
        }

        private static ImageFormat FormatOf(string path, ImageFormat rawFormat)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": return ImageFormat.Png;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
            }
            return rawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : rawFormat;
        }

        /// <summary>
        /// Gives each token the coordinates that move makes of its own (for tokens whose class lets them be set) and
        /// drops the tokens that keep refuses.
        /// </summary>
        private void MoveTokens(Func<RectangleF, RectangleF> move, Func<RectangleF, bool> keep)
        {
            lock (BarcodeList)
                MoveTokens(BarcodeList, move, keep);
            lock (OCRTokenList)
                MoveTokens(OCRTokenList, move, keep);
        }

        private static void MoveTokens<T>(List<T> tokens, Func<RectangleF, RectangleF> move, Func<RectangleF, bool> keep) where T : class, IToken
        {
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                T token = tokens[i];
                if (token == null || token.Coordinates.IsEmpty)
                    continue;
                RectangleF moved = move(token.Coordinates);
                if (keep != null && !keep(moved))
                {
                    tokens.RemoveAt(i);
                    continue;
                }
                PropertyInfo property = token.GetType().GetProperty("Coordinates", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(RectangleF), Type.EmptyTypes, null);
                MethodInfo setter = property != null ? property.GetSetMethod(true) : null;
                if (setter != null)
                    setter.Invoke(token, new object[] { moved });
            }
        }

        #endregion

        #region Blank page

        public PageAttributeState _IsBlank = PageAttributeState.Unknown;

        /// <summary>
        /// Whether the page is blank: as set, or worked out from the image with BlankPageNoiseMode and BlankPageMarginMode when Unknown.
        /// </summary>
        public bool IsBlank
        {
            get
            {
                if (_IsBlank == PageAttributeState.Unknown && HasFile)
                {
                    try
                    {
                        DetectBlank(BlankPageNoiseMode, BlankPageMarginMode);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return _IsBlank == PageAttributeState.Yes;
            }
        }

        /// <summary>
        /// Works out from the image whether the page is blank and keeps the answer in _IsBlank.
        /// </summary>
        public bool DetectBlank(NoiseMode noiseMode, MarginMode marginMode)
        {
            bool blank;
            using (Bitmap image = ReadBitmapFromFile())
                blank = IsBitmapBlank(image, noiseMode, marginMode);
            _IsBlank = blank ? PageAttributeState.Yes : PageAttributeState.No;
            return blank;
        }

        /// <summary>
        /// A page is blank when the share of dark pixels inside its margins is under the threshold of the noise mode.
        /// </summary>
        public static bool IsBitmapBlank(Bitmap image, NoiseMode noiseMode, MarginMode marginMode)
        {
            return DarkPixelShare(image, marginMode) < BlankThreshold(noiseMode);
        }

        /// <summary>
        /// The share of dark pixels a blank page may have: the more noise the scanner makes (specks, dust), the more.
        /// </summary>
        public static double BlankThreshold(NoiseMode noiseMode)
        {
            switch (noiseMode)
            {
                case NoiseMode.Low: return 0.0001;
                case NoiseMode.High: return 0.002;
                default: return 0.0004;
            }
        }

        /// <summary>
        /// The share of each side left out of the count (scanner edges, punched holes, shadows).
        /// </summary>
        public static double MarginShare(MarginMode marginMode)
        {
            switch (marginMode)
            {
                case MarginMode.None: return 0.0;
                case MarginMode.Large: return 0.10;
                default: return 0.05;
            }
        }

        private const int BlankSampleMaxSide = 1600;
        private const int DarkLuminance = 128;

        /// <summary>
        /// The share (0..1) of the pixels inside the margins that are dark (luminance under half). Large images are
        /// sampled (nearest pixel) down to at most 1600 pixels a side.
        /// </summary>
        public static double DarkPixelShare(Bitmap image, MarginMode marginMode)
        {
            double margin = MarginShare(marginMode);
            int left = (int)(image.Width * margin), top = (int)(image.Height * margin);
            Rectangle area = new Rectangle(left, top, image.Width - 2 * left, image.Height - 2 * top);
            if (area.Width <= 0 || area.Height <= 0)
                return 0.0;
            double scale = Math.Min(1.0, (double)BlankSampleMaxSide / Math.Max(area.Width, area.Height));
            int width = Math.Max(1, (int)(area.Width * scale)), height = Math.Max(1, (int)(area.Height * scale));
            using (Bitmap sample = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(sample))
                {
                    graphics.Clear(Color.White);
                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    graphics.DrawImage(image, new Rectangle(0, 0, width, height), area, GraphicsUnit.Pixel);
                }
                BitmapData data = sample.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    int[] row = new int[width];
                    long dark = 0;
                    for (int y = 0; y < height; y++)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, width);
                        for (int x = 0; x < width; x++)
                        {
                            int argb = row[x];
                            int luminance = (299 * ((argb >> 16) & 0xFF) + 587 * ((argb >> 8) & 0xFF) + 114 * (argb & 0xFF)) / 1000;
                            if (luminance < DarkLuminance)
                                dark++;
                        }
                    }
                    return (double)dark / ((long)width * height);
                }
                finally
                {
                    sample.UnlockBits(data);
                }
            }
        }

        #endregion

        #region Output document

        public bool IncludeInOutputDocument { get; set; }

        /// <summary>
        /// The PDF page this page was last written to, while the output PDF is built (plug-ins draw their stamps on it).
        /// </summary>
        public O2S.Components.PDF4NET.PDFPage PDFPage { get; set; }

        /// <summary>
        /// A page that the batch separation passes over: it joins no document.
        /// </summary>
        public bool SkipThisPage { get; set; }

        /// <summary>
        /// The user asked for a new document after this page.
        /// </summary>
        public bool ManualDocumentBreak { get; set; }

        /// <summary>
        /// No new document may start after this page, whatever the separation rules say.
        /// </summary>
        public bool PreventDocumentBreak { get; set; }

        /// <summary>
        /// The 1-based number of the output document the page falls in, 0 before the batch is separated.
        /// </summary>
        public int DocumentNumberId { get; set; }

        /// <summary>
        /// The 1-based number of the page in its output document, 0 before the batch is separated.
        /// </summary>
        public int PageNumberId { get; set; }

        public DocumentPagePositions DocumentPagePosition { get; set; }

        public int DocumentIncludedPageCount { get; set; }

        /// <summary>
        /// The file the page was imported from, and its page number there (-1 when not known).
        /// </summary>
        public string ImportFilePath { get; set; }

        public int ImportFilePageNo { get; set; }

        /// <summary>
        /// The zone of the page it was cut from (0 header, 99 footer), -1 when it was not cut from a page.
        /// </summary>
        public int SplitZoneNo { get; set; }

        /// <summary>
        /// The document profile that was in use when the page was captured.
        /// </summary>
        public string StoredProfileName { get; set; }

        #endregion

        #region Data

        public ScanToPDFVariableCollection Variables { get; private set; }

        /// <summary>
        /// Data a plug-in keeps with the page under its name; null when there is none.
        /// </summary>
        public object ReadSatelliteData(string key)
        {
            lock (satelliteData)
            {
                object value;
                return key != null && satelliteData.TryGetValue(key, out value) ? value : null;
            }
        }

        public void WriteSatelliteData(string key, object value)
        {
            lock (satelliteData)
            {
                if (value == null)
                    satelliteData.Remove(key);
                else
                    satelliteData[key] = value;
            }
        }

        /// <summary>
        /// A copy of the page with a file of its own (a copy of this page's file in BatchFolder) and the same data;
        /// OCR token, variable and satellite objects are shared; the barcode plug-in copies the barcodes (plugInClonePage).
        /// </summary>
        public ScanToPDFPage Clone()
        {
            string path = NewBatchFilePath(Path.GetExtension(FilePath));
            BitmapReaderWriterLockSlim.EnterReadLock();
            try
            {
                File.Copy(FilePath, path);
            }
            finally
            {
                BitmapReaderWriterLockSlim.ExitReadLock();
            }
            ScanToPDFPage clone = new ScanToPDFPage(path);
            clone.knownXResolution = XResolution;
            clone.knownYResolution = YResolution;
            clone._IsBlank = _IsBlank;
            clone.ThumbnaillSize = ThumbnaillSize;
            clone.IncludeInOutputDocument = IncludeInOutputDocument;
            clone.SkipThisPage = SkipThisPage;
            clone.ManualDocumentBreak = ManualDocumentBreak;
            clone.PreventDocumentBreak = PreventDocumentBreak;
            clone.ImportFilePath = ImportFilePath;
            clone.ImportFilePageNo = ImportFilePageNo;
            clone.SplitZoneNo = SplitZoneNo;
            clone.StoredProfileName = StoredProfileName;
            clone.BarcodeRecognitionHasBeenPerformed = BarcodeRecognitionHasBeenPerformed;
            clone.EmbedTokens = EmbedTokens;
            lock (OCRTokenList)
                clone.OCRTokenList.AddRange(OCRTokenList);
            clone.Variables.AddRange(Variables);
            lock (satelliteData)
                foreach (KeyValuePair<string, object> item in satelliteData)
                    clone.satelliteData[item.Key] = item.Value;
            return clone;
        }

        #endregion

        #region Barcodes

        public List<IBarcodeToken> BarcodeList { get; set; }

        /// <summary>
        /// True once a barcode plug-in read the page (whether it found barcodes or not).
        /// </summary>
        public bool BarcodeRecognitionHasBeenPerformed { get; set; }

        public bool HasBarcode
        {
            get { return BarcodeList != null && BarcodeList.Count > 0; }
        }

        public void AddBarcodeTokens(IEnumerable<IBarcodeToken> tokens)
        {
            if (tokens == null)
                return;
            lock (BarcodeList)
                foreach (IBarcodeToken token in tokens)
                    if (token != null)
                        BarcodeList.Add(token);
        }

        /// <summary>
        /// How many barcodes the page has whose text matches the regular expression (all of them without one).
        /// </summary>
        public int GetBarcodeCount(Regex regex)
        {
            return MatchingBarcodes(regex).Count;
        }

        public List<IBarcodeToken> GetBarcodes(string regexPattern)
        {
            return MatchingBarcodes(string.IsNullOrEmpty(regexPattern) ? null : new Regex(regexPattern));
        }

        private List<IBarcodeToken> MatchingBarcodes(Regex regex)
        {
            lock (BarcodeList)
                return BarcodeList.FindAll(t => t != null && (regex == null || (t.Text != null && regex.IsMatch(t.Text))));
        }

        /// <summary>
        /// The text of the page's first barcode, null without one.
        /// </summary>
        public string GetFirstAvailableBarcode()
        {
            lock (BarcodeList)
                return BarcodeList.Count > 0 && BarcodeList[0] != null ? BarcodeList[0].Text : null;
        }

        /// <summary>
        /// The first barcode of one of the types given (any type when none is given) whose text is the literal (any text when none is given).
        /// </summary>
        public IBarcodeToken GetFirstAvailableBarcodeToken(BarcodeType symbology, string literal)
        {
            lock (BarcodeList)
                return BarcodeList.Find(t => BarcodeMatches(t, symbology, literal));
        }

        internal static bool BarcodeMatches(IBarcodeToken token, BarcodeType symbology, string literal)
        {
            return token != null
                && (symbology == BarcodeType.None || (token.Type & symbology) != 0)
                && (string.IsNullOrEmpty(literal) || string.Equals(token.Text, literal, StringComparison.Ordinal));
        }

        /// <summary>
        /// The page's barcode values joined by the separator (";" when none is given). With a regular expression, only
        /// barcodes whose text matches it count, and the value is the expression's group named listName when it has
        /// one, else the whole match; with symbology, each value is preceded by the barcode's type and ':'.
        /// </summary>
        public string GetBarcodeLiteralList(string listName, Regex captureRegex, bool symbology, string separator = null)
        {
            return string.Join(separator ?? ";", GetBarcodeLiterals(listName, captureRegex, symbology).ToArray());
        }

        internal List<string> GetBarcodeLiterals(string listName, Regex captureRegex, bool symbology)
        {
            List<string> literals = new List<string>();
            lock (BarcodeList)
            {
                foreach (IBarcodeToken token in BarcodeList)
                {
                    if (token == null || token.Text == null)
                        continue;
                    string value = token.Text;
                    if (captureRegex != null)
                    {
                        Match match = captureRegex.Match(token.Text);
                        if (!match.Success)
                            continue;
                        Group group = string.IsNullOrEmpty(listName) ? null : match.Groups[listName];
                        value = group != null && group.Success ? group.Value : match.Value;
                    }
                    literals.Add(symbology ? token.Type + ":" + value : value);
                }
            }
            return literals;
        }

        #endregion

        #region OCR

        public List<IOCRToken> OCRTokenList { get; set; }

        public bool HasTokens
        {
            get { return OCRTokenList != null && OCRTokenList.Count > 0; }
        }

        /// <summary>
        /// Whether the recognised text goes into the output document as a text layer.
        /// </summary>
        public bool EmbedTokens { get; set; }

        public void AddOCRTokens(IEnumerable<IOCRToken> tokens)
        {
            if (tokens == null)
                return;
            lock (OCRTokenList)
                foreach (IOCRToken token in tokens)
                    if (token != null)
                        OCRTokenList.Add(token);
        }

        public string OCRPlainText
        {
            get
            {
                StringBuilder text = new StringBuilder();
                lock (OCRTokenList)
                    foreach (IOCRToken token in OCRTokenList)
                        text.Append(token.Text).Append(' ');
                return text.ToString().Trim();
            }
        }

        /// <summary>
        /// The text of the words inside the zone (inches; the whole page when empty), in reading order of the list.
        /// With partialTokens, words that only overlap the zone count too; with keepLineBreaks, paragraph ends ("\n"
        /// tokens) give line breaks, else spaces.
        /// </summary>
        public string ExtractZonalOCRText(RectangleF zone, bool partialTokens, bool keepLineBreaks)
        {
            StringBuilder text = new StringBuilder();
            lock (OCRTokenList)
            {
                foreach (IOCRToken token in OCRTokenList)
                {
                    if (token == null || token.Text == null)
                        continue;
                    if (token.Text == "\n")
                    {
                        if (text.Length > 0)
                        {
                            TrimEndSpace(text);
                            text.Append(keepLineBreaks ? "\n" : " ");
                        }
                        continue;
                    }
                    if (!zone.IsEmpty && !(token.ContainedIn(zone) || (partialTokens && zone.IntersectsWith(token.Coordinates))))
                        continue;
                    text.Append(token.Text).Append(' ');
                }
            }
            return text.ToString().Trim();
        }

        private static void TrimEndSpace(StringBuilder text)
        {
            while (text.Length > 0 && text[text.Length - 1] == ' ')
                text.Length--;
        }

        #endregion
    }
}
