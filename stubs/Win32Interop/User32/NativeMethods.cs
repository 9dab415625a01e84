// Stand-in for Win32Interop.User32.NativeMethods (the Win32Interop wrappers): user32.dll imports. They exist
// on Windows only; elsewhere a call throws DllNotFoundException, except EnableWindow, which then enables or
// disables the Windows Forms control of that handle.
using System;
using System.Runtime.InteropServices;

namespace Win32Interop.User32
{
    public static class NativeMethods
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool EnableWindowNative(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);

        /// <summary>
        /// True when the window was disabled before, as user32's EnableWindow answers.
        /// </summary>
        public static bool EnableWindow(IntPtr hWnd, bool bEnable)
        {
            try
            {
                return EnableWindowNative(hWnd, bEnable);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
                if (control == null)
                    return false;
                bool wasDisabled = !control.Enabled;
                control.Enabled = bEnable;
                return wasDisabled;
            }
        }
    }
}
