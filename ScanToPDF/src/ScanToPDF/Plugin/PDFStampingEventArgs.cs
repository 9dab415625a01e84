using Vallator.ToolKit.PDF;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The stamping of one page of the PDF being built, once its image and text layer are on it.
    /// </summary>
    public class PDFStampingEventArgs : DocumentProductionEventArgs
    {
        public PDFStampingEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, IDocumentProducer documentProducer, ScanToPDFPage page, int pageNumber)
            : base(scanToPDFInstance, document)
        {
            DocumentProducer = documentProducer;
            Page = page;
            PageNumber = pageNumber;
        }

        /// <summary>
        /// The producer building the PDF.
        /// </summary>
        public IDocumentProducer DocumentProducer { get; private set; }

        /// <summary>
        /// The page being stamped.
        /// </summary>
        public ScanToPDFPage Page { get; private set; }

        /// <summary>
        /// The number (from 1) of that page in the PDF.
        /// </summary>
        public int PageNumber { get; private set; }
    }
}
