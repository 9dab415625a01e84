/*
 * Guards against a second running copy with a named Mutex created already owned, so the
 * constructor alone decides whether this process came first. A later process can find the first
 * one's main window, restore and focus it, and send it its command line through WM_COPYDATA.
 * Dispose and the finalizer both release ownership, and Dispose also closes the mutex handle.
 * Repeated Dispose calls are harmless because each step checks its state first.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using ScanToPDF.Core;
using Win32Interop.User32;

namespace ScanToPDF
{
    class SingleProgramInstance : IDisposable
    {
        /// <summary>
        /// Internal so Program can pass it to GC.KeepAlive; set to null once disposed.
        /// </summary>
        internal Mutex _processSync;
        /// <summary>
        /// True only while this process created the mutex and still holds it.
        /// </summary>
        private bool _owned;
        public SingleProgramInstance()
        {
            _processSync = new Mutex(true, Assembly.GetExecutingAssembly().GetName().Name, out _owned);
        }
        public SingleProgramInstance(string identifier)
        {
            // Appending the identifier gives distinct mutexes for different identifiers; with
            // initiallyOwned true, the out flag is true only if this call created the mutex.
            _processSync = new Mutex(true, Assembly.GetExecutingAssembly().GetName().Name + identifier, out _owned);
        }
        ~SingleProgramInstance()
        {
            Release();
        }
        public bool IsSingleInstance
        {
            get { return _owned; }
        }
        internal void Release()
        {
            // The check makes Release idempotent, so repeated calls release the mutex only once.
            if (_owned == true)
            {
                _processSync.ReleaseMutex();
                _owned = false;
            }
        }
        public void RaiseOtherProcess(string[] Args)
        {
            Process current = Process.GetCurrentProcess();
            string ppName = Assembly.GetExecutingAssembly().GetName().Name;

            IntPtr window = (IntPtr)0;
            Process[] processes = null;
            try
            {
                // Processes are matched by assembly name; if enumeration throws, the array stays
                // null and the window is looked up by class and title instead.
                processes = Process.GetProcessesByName(ppName);
            }
            catch
            { }
            if (processes != null)
            {
                foreach (Process p in processes)
                {
                    // The first process other than this one is taken; if there is none, window
                    // stays zero and nothing is raised or sent.
                    if (current.Id != p.Id)
                    {
                        window = p.MainWindowHandle;
                        break;
                    }
                }
            }
            else
            {
                window = NativeMethods.FindWindow("WindowsForms10.Window.8.app2", "ScanToPDF");
            }
            if ((IntPtr)0 != window)
            {
                if (NativeMethods.IsIconic(window))
                {
                    // window is minimized -> bring it back
                    NativeMethods.ShowWindowAsync(window, (int)Win32Interop.Enums.ShowWindowCommandEnum.SW_RESTORE);
                }
                NativeMethods.SetForegroundWindow(window);
                PassArguments(window, Args);
            }
        }
        private void PassArguments(IntPtr hWnd, string[] Args)
        {
            if (Args == null)
            {
                return;
            }
            string cmdArgs = null;
            string s = null;
            // The argument string from the core is preferred; joining Args with spaces, which
            // drops any original quoting, is only the fallback.
            if (ScanToPDFCore.GetCommandLineArguments(out s))
            {
                cmdArgs = s;
            }
            else
            {
                cmdArgs = string.Join(" ", Args);
            }
            // We have the command line arguments...now send them to the other instance of ScanToPDF
            if (!string.IsNullOrEmpty(cmdArgs))
            {
                // This is the byte count of UTF-16 text plus its two-byte terminator. For "a b" it
                // is 3 * 2 + 2 = 8 bytes, matching what StringToHGlobalUni allocates.
                int dataSize = (cmdArgs.Length * 2 + 2);
                IntPtr pMem = Marshal.StringToHGlobalUni(cmdArgs);
                if (pMem != (IntPtr)0)
                {
                    COPYDATASTRUCT SimpleStruct = new COPYDATASTRUCT();
                    SimpleStruct.dwData = (IntPtr)0;
                    SimpleStruct.cbData = dataSize;
                    SimpleStruct.lpData = pMem;

                    IntPtr ptrStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
                    if (ptrStruct != (IntPtr)0)
                    {
                        Marshal.StructureToPtr(SimpleStruct, ptrStruct, false);
                        // SendMessage returns only after the target window has handled
                        // WM_COPYDATA, so both buffers can be freed right after it.
                        NativeMethods.SendMessage(hWnd, (int)WindowsMessages.WM_COPYDATA, (IntPtr)0, ptrStruct);
                        Marshal.FreeHGlobal(ptrStruct);
                    }
                    Marshal.FreeHGlobal(pMem);
                }
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            Release();
            if (_processSync != null)
            {
                _processSync.Dispose();
                _processSync = null;
            }
            // The finalizer is not needed once ownership and the handle have been released here.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
