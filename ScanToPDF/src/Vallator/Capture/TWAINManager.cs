using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Vallator.Twain;

namespace Vallator.Capture
{
    /// <summary>
    /// Lists the TWAIN sources that the data source manager offers; the list is read once and kept until InvalidateSources.
    /// The DSM is the native one (TWAINDSM.dll / twain_32.dll) where it exists, else the virtual scanner's.
    /// </summary>
    public static class TWAINManager
    {
        private static readonly object sync = new object();
        private static List<TwainDevice> devices;
        private static ITwainDsm dsm;
        private static NativeWindow parentWindow;

        public static bool IsAvailable
        {
            get { return Devices.Count > 0; }
        }

        public static List<TwainDevice> Devices
        {
            get
            {
                lock (sync)
                {
                    if (devices == null)
                        devices = EnumerateSources();
                    return new List<TwainDevice>(devices);
                }
            }
        }

        public static void InvalidateSources()
        {
            lock (sync)
            {
                devices = null;
            }
        }

        public static ITwainDsm Dsm
        {
            get
            {
                lock (sync)
                {
                    return dsm;
                }
            }
        }

        // The window that owns the DSM and the source's dialogs: a hidden one on Windows, none for the virtual DSM.
        public static IntPtr ParentWindow
        {
            get { return parentWindow != null ? parentWindow.Handle : IntPtr.Zero; }
        }

        // A session with the DSM open (state 3); the first call finds out which DSM there is.
        public static TwainSession OpenSession()
        {
            ITwainDsm current;
            lock (sync)
            {
                current = dsm;
            }
            if (current == null)
            {
                TwainSession native = new TwainSession(new NativeTwainDsm());
                try
                {
                    if (parentWindow == null && Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        parentWindow = new NativeWindow();
                        parentWindow.CreateHandle(new CreateParams());
                    }
                    native.OpenDsm(ParentWindow);
                    lock (sync)
                    {
                        dsm = native.Dsm;
                    }
                    return native;
                }
                catch (Exception ex)
                {
                    native.Dispose();
                    if (!(ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is BadImageFormatException))
                        throw;
                    lock (sync)
                    {
                        dsm = new VirtualTwainDsm();
                        current = dsm;
                    }
                }
            }
            TwainSession session = new TwainSession(current);
            try
            {
                session.OpenDsm(ParentWindow);
            }
            catch
            {
                session.Dispose();
                throw;
            }
            return session;
        }

        private static List<TwainDevice> EnumerateSources()
        {
            List<TwainDevice> sources = new List<TwainDevice>();
            try
            {
                using (TwainSession session = OpenSession())
                {
                    foreach (TwIdentity identity in session.GetSources())
                        sources.Add(new TwainDevice(identity.ProductName));
                }
            }
            catch (TwainException ex)
            {
                Trace.WriteLine("TWAIN: " + ex.Message);
            }
            return sources;
        }
    }
}
