using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_IMAGELAYOUT: the area to scan and the page numbering (DAT_IMAGELAYOUT).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwImageLayout
    {
        public TwFrame Frame;
        public uint DocumentNumber;
        public uint PageNumber;
        public uint FrameNumber;
    }
}
