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

        /// <summary>The producer of the document; when the output file exists, one that holds it open.</summary>
        public Vallator.ToolKit.PDF.IDocumentProducer DocumentProducer { get; set; }
    }
}
