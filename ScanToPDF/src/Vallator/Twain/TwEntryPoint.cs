using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_ENTRYPOINT: the entry point and memory functions of a TWAIN 2 data source manager (DAT_ENTRYPOINT).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwEntryPoint
    {
        public uint Size;
        public IntPtr DSM_Entry;
        public IntPtr DSM_MemAllocate;
        public IntPtr DSM_MemFree;
        public IntPtr DSM_MemLock;
        public IntPtr DSM_MemUnlock;
    }
}
