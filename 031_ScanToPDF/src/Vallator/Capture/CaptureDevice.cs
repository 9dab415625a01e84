using System;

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

        public abstract bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities);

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
