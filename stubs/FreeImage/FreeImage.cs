// Stand-in for FreeImageAPI.FreeImage of the FreeImage .NET wrapper: the members the ImageOutput plug-in calls,
// as P/Invoke to the FreeImage library of Debian's libfreeimage3 (libfreeimage.so.3; "FreeImage" is mapped to
// it in ScanToPDF.Stubs.dll.config).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
    /// <summary>
    /// Multi-page files (open, add and insert pages, close and save) and bitmaps made from GDI+ bitmaps (and unloaded).
    /// </summary>
    public static class FreeImage
    {
        private const string FreeImageLibrary = "FreeImage";
        private const int FIF_UNKNOWN = -1;

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_GetVersion")]
        private static extern IntPtr GetVersion();

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_GetFileType")]
        private static extern int GetFileType(string filename, int size);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_GetFIFFromFilename")]
        private static extern int GetFIFFromFilename(string filename);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_OpenMultiBitmap")]
        private static extern FIMULTIBITMAP OpenMultiBitmap(int format, string filename, bool createNew, bool readOnly, bool keepCacheInMemory, int flags);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_CloseMultiBitmap")]
        private static extern bool CloseMultiBitmap(FIMULTIBITMAP bitmap, int flags);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_GetPageCount")]
        public static extern int GetPageCount(FIMULTIBITMAP bitmap);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_AppendPage")]
        public static extern void AppendPage(FIMULTIBITMAP bitmap, FIBITMAP data);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_InsertPage")]
        private static extern void InsertPageBefore(FIMULTIBITMAP bitmap, int page, FIBITMAP data);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_Unload")]
        public static extern void Unload(FIBITMAP dib);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_ConvertFromRawBits")]
        private static extern FIBITMAP ConvertFromRawBits(IntPtr bits, int width, int height, int pitch, uint bpp,
            uint redMask, uint greenMask, uint blueMask, bool topDown);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_GetPalette")]
        private static extern IntPtr GetPalette(FIBITMAP dib);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_SetDotsPerMeterX")]
        private static extern void SetDotsPerMeterX(FIBITMAP dib, uint resolution);

        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_SetDotsPerMeterY")]
        private static extern void SetDotsPerMeterY(FIBITMAP dib, uint resolution);

        /// <summary>
        /// True when the library can be loaded; version is the library's own. The wrapper loads FreeImage.dll from
        /// folder on Windows; here the shared library is found by the mapping, so folder is not used.
        /// </summary>
        public static bool Initialise(string folder, out Version version)
        {
            version = null;
            try
            {
                version = new Version(Marshal.PtrToStringAnsi(GetVersion()));
                return true;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the multi-page file (TIFF, GIF, ICO) for changes, or a new one when there is no file there; the
        /// changes are saved by CloseMultiBitmapEx.
        /// </summary>
        public static FIMULTIBITMAP OpenMultiBitmapEx(string filename)
        {
            bool exists = File.Exists(filename);
            int format = exists ? GetFileType(filename, 0) : FIF_UNKNOWN;
            if (format == FIF_UNKNOWN)
                format = GetFIFFromFilename(filename);
            return OpenMultiBitmap(format, filename, !exists, false, false, 0);
        }

        /// <summary>
        /// Saves the changes (the format's default compression: for TIFF, CCITT group 4 for 1-bit pages and LZW
        /// for the others) and closes the file; the handle is null afterwards.
        /// </summary>
        public static bool CloseMultiBitmapEx(ref FIMULTIBITMAP bitmap)
        {
            bool closed = false;
            if (!bitmap.IsNull)
            {
                closed = CloseMultiBitmap(bitmap, 0);
                bitmap.SetNull();
            }
            return closed;
        }

        /// <summary>
        /// Puts the page at index page (from 0), before the page that is there; at the page count, after the last.
        /// </summary>
        public static void InsertPage(FIMULTIBITMAP bitmap, int page, FIBITMAP data)
        {
            if (page >= GetPageCount(bitmap))
                AppendPage(bitmap, data);
            else
                InsertPageBefore(bitmap, page, data);
        }

        /// <summary>
        /// A FreeImage bitmap with the pixels, palette and resolution of the GDI+ bitmap (1, 4 and 8-bit indexed,
        /// 24 and 32-bit kept; other formats as 24-bit).
        /// </summary>
        public static FIBITMAP CreateFromBitmap(Bitmap bitmap)
        {
            uint bpp;
            switch (bitmap.PixelFormat)
            {
                case PixelFormat.Format1bppIndexed: bpp = 1; break;
                case PixelFormat.Format4bppIndexed: bpp = 4; break;
                case PixelFormat.Format8bppIndexed: bpp = 8; break;
                case PixelFormat.Format24bppRgb: bpp = 24; break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb: bpp = 32; break;
                default:
                    using (Bitmap rgb = bitmap.Clone(new Rectangle(Point.Empty, bitmap.Size), PixelFormat.Format24bppRgb))
                    {
                        rgb.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                        return CreateFromBitmap(rgb);
                    }
            }

            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            FIBITMAP dib;
            try
            {
                dib = ConvertFromRawBits(data.Scan0, data.Width, data.Height, data.Stride, bpp, 0xFF0000, 0x00FF00, 0x0000FF, true);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            if (dib.IsNull)
                return dib;

            if (bpp <= 8)
            {
                IntPtr palette = GetPalette(dib);
                Color[] entries = bitmap.Palette.Entries;
                for (int i = 0; i < entries.Length && i < (1 << (int)bpp); i++)
                    Marshal.WriteInt32(palette, i * 4, entries[i].B | entries[i].G << 8 | entries[i].R << 16);
            }
            SetDotsPerMeterX(dib, (uint)Math.Round(bitmap.HorizontalResolution / 0.0254));
            SetDotsPerMeterY(dib, (uint)Math.Round(bitmap.VerticalResolution / 0.0254));
            return dib;
        }
    }
}
