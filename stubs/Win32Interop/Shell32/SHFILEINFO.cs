// Stand-in for Win32Interop.Shell32.SHFILEINFO (the Win32Interop wrappers): what SHGetFileInfo returns.
using System;
using System.Runtime.InteropServices;

namespace Win32Interop.Shell32
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
