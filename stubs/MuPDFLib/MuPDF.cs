// Stand-in for MuPDFLib.MuPDF, a .NET wrapper over the native MuPDF library (libmupdf), which is not had here:
// CheckDll says the library is missing, so the PDF import plug-in never opens a file with it.
using System;
using System.Drawing;

namespace MuPDFLib
{
    public class MuPDF : IDisposable
    {
        public MuPDF(string fileName, string password)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Whether the native MuPDF library is in the folder: never, here.
        /// </summary>
        public static bool CheckDll(string folder)
        {
            return false;
        }

        public bool AntiAlias { get; set; }

        public int PageCount
        {
            get { throw new NotImplementedException(); }
        }

        public int Page { get; set; }

        public Bitmap GetBitmap(int width, int height, float dpiX, float dpiY, int rotation, Enum renderType, bool rotateLandscapePages, bool convertToLetter, int maxSize)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
    }
}
