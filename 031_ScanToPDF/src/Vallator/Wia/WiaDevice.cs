using System;
using Vallator.Capture;

namespace Vallator.Wia
{
    /// <summary>
    /// A WIA device, identified by its WIA device id.
    /// </summary>
    public class WiaDevice : CaptureDevice
    {
        public WiaDevice(string deviceId, string displayName)
            : base(ImageCaptureEngine.Wia, deviceId, displayName)
        {
        }

        public override bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities)
        {
            throw new NotImplementedException();
        }
    }
}
