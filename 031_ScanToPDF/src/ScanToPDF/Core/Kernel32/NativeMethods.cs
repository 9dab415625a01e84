using System;
using System.Runtime.InteropServices;

namespace ScanToPDF.Core.Kernel32
{
    /// <summary>
    /// The kernel32 calls the plug-ins make (Windows only: elsewhere they throw DllNotFoundException).
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string fileName);
    }
}
