using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Vallator.Capture;
using Vallator.Twain;

namespace Vallator.Wia
{
    /// <summary>
    /// A WIA device, identified by its WIA device id: reports its capabilities, and scans with the given settings.
    /// </summary>
    public class WiaDevice : CaptureDevice
    {
        public WiaDevice(string deviceId, string displayName)
            : base(ImageCaptureEngine.Wia, deviceId, displayName)
        {
        }

        public override bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities)
        {
            captureDeviceCapabilities = null;
            try
            {
                object device = WiaAutomation.Connect(DeviceId);
                if (device == null)
                    return false;
                captureDeviceCapabilities = new WiaDeviceCapabilities(device, ScanItem(device));
                return true;
            }
            catch (Exception ex) when (ex is COMException || ex is ArgumentException || ex is MissingMemberException)
            {
                return false;
            }
        }

        // Connects, sets the paper source, colour mode, resolution, brightness and contrast of the settings and yields the
        // pages as the device transfers them (BMP files): from the feeder until it is empty, from the flatbed one page.
        // The device's own dialog is not shown: the pages are transferred with the settings.
        public override IEnumerable<Bitmap> Acquire(CaptureDeviceSettings settings, bool showDeviceUI, CancellationToken cancellationToken)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            object device = WiaAutomation.Connect(DeviceId);
            if (device == null)
                throw new InvalidOperationException("WIA device not found: " + DisplayName);
            object item = ScanItem(device);
            int handling = WiaAutomation.Value(device, WiaAutomation.HandlingCapabilities, WiaAutomation.Flatbed);
            bool feeder = (handling & WiaAutomation.Feeder) != 0 && (settings.UseADF || (handling & WiaAutomation.Flatbed) == 0);
            int select = feeder ? WiaAutomation.Feeder | (settings.EnableDuplex && (handling & WiaAutomation.Duplex) != 0 ? WiaAutomation.Duplex : 0) : WiaAutomation.Flatbed;
            WiaAutomation.SetValue(device, WiaAutomation.HandlingSelect, select);
            if (feeder)
                WiaAutomation.SetValue(device, WiaAutomation.Pages, 0);
            WiaAutomation.SetValue(item, WiaAutomation.DataType, settings.PixelType == TwPT.TWPT_BW ? WiaAutomation.DataThreshold
                : settings.PixelType == TwPT.TWPT_GRAY ? WiaAutomation.DataGrayscale : WiaAutomation.DataColor);
            WiaAutomation.SetValue(item, WiaAutomation.XResolution, (int)settings.Resolution);
            WiaAutomation.SetValue(item, WiaAutomation.YResolution, (int)settings.Resolution);
            if (!settings.AutoBrightness)
            {
                WiaAutomation.SetValue(item, WiaAutomation.Brightness, (int)settings.Brightness);
                WiaAutomation.SetValue(item, WiaAutomation.Contrast, (int)settings.Contrast);
            }
            float xResolution = WiaAutomation.Value(item, WiaAutomation.XResolution, 0), yResolution = WiaAutomation.Value(item, WiaAutomation.YResolution, 0);
            while (!cancellationToken.IsCancellationRequested)
            {
                byte[] file = Transfer(item);
                if (file == null)
                    yield break;
                Bitmap bitmap = new Bitmap(new MemoryStream(file));
                if (xResolution > 0F && yResolution > 0F)
                    bitmap.SetResolution(xResolution, yResolution);
                yield return bitmap;
                if (!feeder)
                    yield break;
            }
        }

        // The next page as the bytes of a BMP file; null when the feeder is empty.
        private static byte[] Transfer(object item)
        {
            try
            {
                object image = WiaAutomation.Call(item, "Transfer", WiaAutomation.FormatBmp);
                return (byte[])WiaAutomation.Get(WiaAutomation.Get(image, "FileData"), "BinaryData");
            }
            catch (COMException ex) when (ex.ErrorCode == WiaAutomation.PaperEmpty)
            {
                return null;
            }
        }

        // The device's first item, the one that scans.
        private static object ScanItem(object device)
        {
            object item = WiaAutomation.Items(WiaAutomation.Get(device, "Items")).FirstOrDefault();
            if (item == null)
                throw new InvalidOperationException("The WIA device has no item to scan with.");
            return item;
        }
    }
}
