// Stand-in for Win32Interop.Shell32.SHGetFileInfoFlags (the Win32Interop wrappers): flags of SHGetFileInfo.
using System;

namespace Win32Interop.Shell32
{
    [Flags]
    public enum SHGetFileInfoFlags : uint
    {
        SHGFI_PIDL = 0x000000008,
        SHGFI_DISPLAYNAME = 0x000000200
    }
}
