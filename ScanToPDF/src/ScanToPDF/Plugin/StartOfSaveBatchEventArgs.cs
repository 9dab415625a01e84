namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The start of a save of the batch's pages; Cancel stops it.
    /// </summary>
    public class StartOfSaveBatchEventArgs : DocumentJobEventArgs
    {
        public StartOfSaveBatchEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance, document)
        {
        }
    }
}
