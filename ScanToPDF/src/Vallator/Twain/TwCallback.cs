using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_CALLBACK: the application's entry point that the source calls back with MSG_XFERREADY, MSG_CLOSEDSREQ... (DAT_CALLBACK).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwCallback
    {
        public IntPtr CallBackProc;
        public uint RefCon;
        public short Message;
    }
}
