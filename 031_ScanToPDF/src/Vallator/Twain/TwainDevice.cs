using System;
using Vallator.Capture;

namespace Vallator.Twain
{
    /// <summary>
    /// A TWAIN data source, identified by its product name.
    /// </summary>
    public class TwainDevice : CaptureDevice
    {
        public TwainDevice(string productName)
            : base(ImageCaptureEngine.Twain, productName, productName)
        {
        }

        public override bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities)
        {
            throw new NotImplementedException();
        }
    }
}
