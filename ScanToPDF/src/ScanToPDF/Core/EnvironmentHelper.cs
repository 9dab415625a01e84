using System;
using System.Runtime.InteropServices;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Facts about the system the program runs on.
    /// </summary>
    public static class EnvironmentHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        private static bool? pinvokeOK;

        public static bool IsWindows { get { return Environment.OSVersion.Platform == PlatformID.Win32NT; } }

        public static bool IsVistaOrHigher() { return IsWindows && Environment.OSVersion.Version.Major >= 6; }

        public static bool IsWin10() { return IsWindows && Environment.OSVersion.Version.Major >= 10; }

        /// <summary>
        /// Whether the Win32 calls the user interface makes work here.
        /// </summary>
        public static bool PInvokeOK
        {
            get
            {
                if (pinvokeOK == null)
                {
                    try { pinvokeOK = GetDesktopWindow() != IntPtr.Zero; }
                    catch (DllNotFoundException) { pinvokeOK = false; }
                    catch (EntryPointNotFoundException) { pinvokeOK = false; }
                }
                return pinvokeOK.Value;
            }
        }
    }
}
