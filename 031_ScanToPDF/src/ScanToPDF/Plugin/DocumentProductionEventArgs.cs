namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The production of an output document.
    /// </summary>
    public class DocumentProductionEventArgs : DocumentJobEventArgs
    {
        public DocumentProductionEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance, document)
        {
        }
    }
}
