namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A save that stopped, and why.
    /// </summary>
    public class SaveCancelledEventArgs : DocumentJobEventArgs
    {
        public SaveCancelledEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, SaveCancellationReason reason)
            : base(scanToPDFInstance, document)
        {
            Reason = reason;
        }

        public SaveCancellationReason Reason { get; private set; }
    }
}
