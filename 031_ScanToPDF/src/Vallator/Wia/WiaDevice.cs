using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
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

        // WIA is Windows COM (the WIA automation library), which is not there on this platform.
        public override IEnumerable<Bitmap> Acquire(CaptureDeviceSettings settings, bool showDeviceUI, CancellationToken cancellationToken)
        {
            throw new PlatformNotSupportedException("WIA capture is not available in this build.");
        }
    }
}
