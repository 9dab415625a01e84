using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ScanToPDF.Core.Kernel32
{
    /// <summary>
    /// Loading a native library by its path: kernel32's LoadLibrary on Windows; elsewhere, where kernel32 is missing,
    /// the system's dlopen, so that the P/Invokes naming the library bind to the one loaded.
    /// </summary>
    public static class NativeMethods
    {
        private const int RTLD_NOW = 2;
        private const int RTLD_GLOBAL = 0x100;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibraryW(string path);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string path, int flags);

        public static IntPtr LoadLibrary(string path)
        {
            try
            {
                return LoadLibraryW(path);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return dlopen(path.Replace('\\', Path.DirectorySeparatorChar), RTLD_NOW | RTLD_GLOBAL);
            }
        }
    }
}
