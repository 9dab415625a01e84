using System;
using System.Collections.Generic;
using Vallator.Twain;

namespace Vallator.Capture
{
    /// <summary>
    /// Lists the TWAIN sources that the data source manager offers; the list is read once and kept until InvalidateSources.
    /// </summary>
    public static class TWAINManager
    {
        private static readonly object sync = new object();
        private static List<TwainDevice> devices;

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

        private static List<TwainDevice> EnumerateSources()
        {
            // No TWAIN data source manager is connected in this build yet, so no source is listed.
            return new List<TwainDevice>();
        }
    }
}
