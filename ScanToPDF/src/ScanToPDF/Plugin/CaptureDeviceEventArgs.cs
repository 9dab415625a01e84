using Vallator.Capture;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A capture device added or removed (a scanner plugged in or out).
    /// </summary>
    public class CaptureDeviceEventArgs : ScanToPDFBaseEventArgs
    {
        public CaptureDeviceEventArgs(IScanToPDF scanToPDFInstance, CaptureDevice captureDevice, CaptureDeviceEventAction action)
            : base(scanToPDFInstance)
        {
            CaptureDevice = captureDevice;
            Action = action;
        }

        public CaptureDevice CaptureDevice { get; private set; }

        public CaptureDeviceEventAction Action { get; private set; }
    }
}
