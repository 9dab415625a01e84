using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Vallator.Wia
{
    /// <summary>
    /// The WIA automation object model (DeviceManager, DeviceInfo, Device, Item, Property, ImageFile), called by late
    /// binding: the Windows one (COM "WIA.DeviceManager") where it is registered, else the virtual scanner's
    /// (ScanToPDF.Stubs, VirtualScanner.WiaDeviceManager).
    /// </summary>
    internal static class WiaAutomation
    {
        public const int ScannerDeviceType = 1;
        public const string FormatBmp = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
        public const int PaperEmpty = unchecked((int)0x80210003);
        // Property ids: WIA_DIP_DEV_NAME, WIA_DPS_DOCUMENT_HANDLING_CAPABILITIES / _SELECT, WIA_DPS_PAGES,
        // WIA_IPA_DATATYPE, WIA_IPS_XRES / YRES, WIA_IPS_BRIGHTNESS / CONTRAST.
        public const int DeviceName = 7, HandlingCapabilities = 3086, HandlingSelect = 3088, Pages = 3096;
        public const int DataType = 4103, XResolution = 6147, YResolution = 6148, Brightness = 6154, Contrast = 6155;
        // Document handling: FEEDER, FLATBED, DUPLEX. Data types: THRESHOLD, GRAYSCALE, COLOR.
        public const int Feeder = 1, Flatbed = 2, Duplex = 4;
        public const int DataThreshold = 0, DataGrayscale = 2, DataColor = 3;

        private static object deviceManager;

        public static object DeviceManager
        {
            get
            {
                if (deviceManager == null)
                {
                    Type type = null;
                    try
                    {
                        type = Type.GetTypeFromProgID("WIA.DeviceManager");
                    }
                    catch (Exception)
                    {
                    }
                    deviceManager = type != null ? Activator.CreateInstance(type) : new VirtualScanner.WiaDeviceManager();
                }
                return deviceManager;
            }
        }

        public static object Get(object target, string name, params object[] args)
        {
            return Invoke(target, name, BindingFlags.GetProperty, args);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return Invoke(target, name, BindingFlags.InvokeMethod, args);
        }

        // The items of a WIA collection, counted from 1.
        public static IEnumerable<object> Items(object collection)
        {
            int count = Convert.ToInt32(Get(collection, "Count"), CultureInfo.InvariantCulture);
            for (int i = 1; i <= count; i++)
                yield return Get(collection, "Item", i);
        }

        // The property of a device, device info or item with the id, or null.
        public static object Property(object owner, int id)
        {
            foreach (object property in Items(Get(owner, "Properties")))
                if (Convert.ToInt32(Get(property, "PropertyID"), CultureInfo.InvariantCulture) == id)
                    return property;
            return null;
        }

        public static int Value(object owner, int id, int absent)
        {
            object property = Property(owner, id);
            return property == null ? absent : Convert.ToInt32(Get(property, "Value"), CultureInfo.InvariantCulture);
        }

        // Sets the property where the owner has it; false when it has not.
        public static bool SetValue(object owner, int id, int value)
        {
            object property = Property(owner, id);
            if (property == null)
                return false;
            Invoke(property, "Value", BindingFlags.SetProperty, new object[] { value });
            return true;
        }

        // The device of the id, connected, or null when no such device is there.
        public static object Connect(string deviceId)
        {
            foreach (object info in Items(Get(DeviceManager, "DeviceInfos")))
                if (Convert.ToString(Get(info, "DeviceID"), CultureInfo.InvariantCulture) == deviceId)
                    return Call(info, "Connect");
            return null;
        }

        private static object Invoke(object target, string name, BindingFlags flags, object[] args)
        {
            try
            {
                return target.GetType().InvokeMember(name, flags, null, target, args, CultureInfo.InvariantCulture);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
