using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Vallator.Wia
{
    /// <summary>
    /// Lists the WIA scanners that the WIA device manager offers (see WiaAutomation).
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
            List<WiaDevice> devices = new List<WiaDevice>();
            try
            {
                foreach (object info in WiaAutomation.Items(WiaAutomation.Get(WiaAutomation.DeviceManager, "DeviceInfos")))
                {
                    if (Convert.ToInt32(WiaAutomation.Get(info, "Type"), CultureInfo.InvariantCulture) != WiaAutomation.ScannerDeviceType)
                        continue;
                    object name = WiaAutomation.Property(info, WiaAutomation.DeviceName);
                    string id = Convert.ToString(WiaAutomation.Get(info, "DeviceID"), CultureInfo.InvariantCulture);
                    devices.Add(new WiaDevice(id, name != null ? Convert.ToString(WiaAutomation.Get(name, "Value"), CultureInfo.InvariantCulture) : id));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("WIA: " + ex.Message);
            }
            return devices;
        }
    }
}
