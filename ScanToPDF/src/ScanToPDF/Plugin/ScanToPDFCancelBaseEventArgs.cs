namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in event that a plug-in may cancel (<see cref="ScanToPDFBaseEventArgs.Cancel"/>).
    /// </summary>
    public class ScanToPDFCancelBaseEventArgs : ScanToPDFBaseEventArgs
    {
        public ScanToPDFCancelBaseEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }
    }
}
