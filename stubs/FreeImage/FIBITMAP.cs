// Stand-in for FreeImageAPI.FIBITMAP of the FreeImage .NET wrapper: the handle of a FreeImage bitmap
// (libfreeimage3's FIBITMAP*).
using System;

namespace FreeImageAPI
{
    /// <summary>
    /// A handle of a bitmap held by the FreeImage library.
    /// </summary>
    public struct FIBITMAP
    {
        private IntPtr data;

        public bool IsNull
        {
            get { return data == IntPtr.Zero; }
        }

        public void SetNull()
        {
            data = IntPtr.Zero;
        }
    }
}
