// Stand-in for FreeImageAPI.FIMULTIBITMAP of the FreeImage .NET wrapper: the handle of an open multi-page
// bitmap (libfreeimage3's FIMULTIBITMAP*).
using System;

namespace FreeImageAPI
{
    /// <summary>
    /// A handle of a multi-page file opened by the FreeImage library.
    /// </summary>
    public struct FIMULTIBITMAP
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
