using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_PENDINGXFERS: how many transfers the source still has (0xffff: an unknown number) (DAT_PENDINGXFERS).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwPendingXfers
    {
        public ushort Count;
        public uint EOJ;
    }
}
