namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A job on one document: captured, saved, sent.
    /// </summary>
    public class DocumentJobEventArgs : ScanToPDFBaseEventArgs
    {
        public DocumentJobEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance)
        {
            Document = document;
        }

        public ScanToPDFDocument Document { get; set; }
    }
}
