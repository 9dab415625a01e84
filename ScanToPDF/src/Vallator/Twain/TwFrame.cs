using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_FRAME: a rectangle in the source's current units (ICAP_UNITS).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwFrame
    {
        public TwFix32 Left;
        public TwFix32 Top;
        public TwFix32 Right;
        public TwFix32 Bottom;
    }
}
