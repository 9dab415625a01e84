// Stand-in for Win32Interop.Shell32.HResult (the Win32Interop wrappers): a COM result code, a failure when
// negative.
using System.Runtime.InteropServices;

namespace Win32Interop.Shell32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct HResult
    {
        private readonly int value;

        public bool IsFailure
        {
            get { return value < 0; }
        }
    }
}
