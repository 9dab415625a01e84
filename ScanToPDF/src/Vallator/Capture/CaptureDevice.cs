using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace Vallator.Capture
{
    /// <summary>
    /// A capture device that is present (a TWAIN source or a WIA device); two devices are equal in order when engine and device id match.
    /// </summary>
    public abstract class CaptureDevice : CaptureDeviceDescriptor, IComparable<CaptureDevice>
    {
        protected CaptureDevice(ImageCaptureEngine engine, string deviceId, string displayName)
            : base(engine, deviceId, displayName)
        {
        }

        public bool IsTWAIN { get { return Engine == ImageCaptureEngine.Twain; } }

        public bool IsWIA { get { return Engine == ImageCaptureEngine.Wia; } }

        // Whether the device's own window, shown for a capture, stays open for the next one (until the user closes it).
        public bool KeepDeviceUIOpen { get; set; }

        public abstract bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities);

        // Scans with the settings and yields one bitmap a page, lazily, at the resolution used; B/W 1 bpp, grey 8 bpp indexed, colour 24 bpp.
        public abstract IEnumerable<Bitmap> Acquire(CaptureDeviceSettings settings, bool showDeviceUI, CancellationToken cancellationToken);

        public int CompareTo(CaptureDevice other)
        {
            if (other == null)
                return 1;
            int result = Engine.CompareTo(other.Engine);
            if (result == 0)
                result = string.CompareOrdinal(DeviceId, other.DeviceId);
            return result;
        }
    }
}
