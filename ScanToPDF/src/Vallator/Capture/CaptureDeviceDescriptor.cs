using System;

namespace Vallator.Capture
{
    /// <summary>
    /// Identifies a capture device (engine, device id and display name) so that it can be stored in the settings and found again.
    /// </summary>
    public class CaptureDeviceDescriptor
    {
        public CaptureDeviceDescriptor()
        {
            Engine = ImageCaptureEngine.Twain;
            DeviceId = string.Empty;
            DisplayName = string.Empty;
        }

        public CaptureDeviceDescriptor(ImageCaptureEngine engine, string deviceId, string displayName)
        {
            Engine = engine;
            DeviceId = deviceId ?? string.Empty;
            DisplayName = displayName ?? string.Empty;
        }

        public ImageCaptureEngine Engine { get; set; }
        public string DeviceId { get; set; }
        public string DisplayName { get; set; }
    }
}
