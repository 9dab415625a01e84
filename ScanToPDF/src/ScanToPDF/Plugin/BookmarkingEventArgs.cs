using Vallator.ToolKit.PDF;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The bookmarking of the PDF being built: at its start, after each page put into it, and at its end.
    /// </summary>
    public class BookmarkingEventArgs : DocumentProductionEventArgs
    {
        public BookmarkingEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, IDocumentProducer documentProducer, ScanToPDFPage page, int pageNumber)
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
        /// The page just put into the PDF; null at the start and the end of the document.
        /// </summary>
        public ScanToPDFPage Page { get; private set; }

        /// <summary>
        /// The number (from 1) of that page in the PDF; 0 at the start and the end of the document.
        /// </summary>
        public int PageNumber { get; private set; }
    }
}
