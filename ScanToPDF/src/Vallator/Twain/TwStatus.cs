using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_STATUS: the condition code of the last operation (DAT_STATUS).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwStatus
    {
        public ushort ConditionCode;
        public ushort Data;
    }
}
