using ScanToPDF;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// A stamp zone drawn on the output PDF's pages: text, barcode or mask.
    /// </summary>
    public interface IPDFStamp
    {
        string Name { get; set; }

        StampType StampType { get; }

        /// <summary>
        /// Draws the stamp on the page being built; false when there is nothing to draw.
        /// </summary>
        bool DrawOnPDFPage(IScanToPDF scanToPDF, IDocumentProducer pdfProducer, ScanToPDFPage page, PDFStampingEventArgs stampingEventArgs);
    }
}
