namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The start of a capture; a plug-in may hand the device settings to use (DeviceParameters with DoSetParameters).
    /// </summary>
    public class ImageCaptureEventArgs : ScanToPDFBaseEventArgs
    {
        public ImageCaptureEventArgs(IScanToPDF scanToPDFInstance, CaptureMode captureMode)
            : base(scanToPDFInstance)
        {
            CaptureMode = captureMode;
        }

        public CaptureMode CaptureMode { get; private set; }

        public Vallator.Capture.CaptureDeviceSettings DeviceParameters { get; set; }

        public bool DoSetParameters { get; set; }

        /// <summary>
        /// Whether the user has interrupted the capture under way.
        /// </summary>
        public bool CaptureInterruption
        {
            get { return ScanToPDFInstance.CancellationToken.IsCancellationRequested; }
        }
    }
}
