// Stand-in for Win32Interop.Shell32.NativeMethods (the Win32Interop wrappers): shell32.dll and kernel32.dll
// imports. They exist on Windows only; elsewhere a call throws DllNotFoundException.
using System;
using System.Runtime.InteropServices;

namespace Win32Interop.Shell32
{
    public static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetDriveTypeW")]
        public static extern int GetDriveType(string lpRootPathName);

        [DllImport("shell32.dll")]
        public static extern HResult SHGetFolderLocation(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwReserved, out IntPtr ppidl);

        // The result is a DWORD_PTR; with SHGFI_DISPLAYNAME it is only tested against zero.
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
        public static extern int SHGetFileInfo(IntPtr pidl, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll")]
        public static extern void ILFree(IntPtr pidl);
    }
}
