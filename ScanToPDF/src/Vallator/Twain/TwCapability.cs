using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_CAPABILITY: a capability id, its container type and the handle of the container (DAT_CAPABILITY).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwCapability
    {
        public const ushort TWON_DONTCARE16 = 0xffff;

        public ushort Cap;
        public ushort ConType;
        public IntPtr hContainer;
    }
}
