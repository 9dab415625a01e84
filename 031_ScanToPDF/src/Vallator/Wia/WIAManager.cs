using System;
using System.Collections.Generic;

namespace Vallator.Wia
{
    /// <summary>
    /// Lists the WIA devices that are connected.
    /// </summary>
    public static class WIAManager
    {
        public static bool IsAvailable
        {
            get { return Devices.Count > 0; }
        }

        public static List<WiaDevice> Devices
        {
            get { return EnumerateDevices(); }
        }

        private static List<WiaDevice> EnumerateDevices()
        {
            // No WIA device manager is connected in this build yet, so no device is listed.
            return new List<WiaDevice>();
        }
    }
}
