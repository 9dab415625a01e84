using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_USERINTERFACE: whether the source shows its own user interface when enabled (DAT_USERINTERFACE).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwUserInterface
    {
        public ushort ShowUI;
        public ushort ModalUI;
        public IntPtr hParent;
    }
}
