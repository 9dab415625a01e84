// Stand-in for Win32Interop.User32.COPYDATASTRUCT (the Win32Interop wrappers): the data of a WM_COPYDATA
// message.
using System;
using System.Runtime.InteropServices;

namespace Win32Interop.User32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}
