using System;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// Writes an output document from the pages of a ScanToPDFDocument: a new file, or pages put into an existing one.
    /// </summary>
    public interface IDocumentProducer : IDisposable
    {
        bool Initialize(BuildOutputDocumentEventArgs evArgs);
        bool CreateAppendDoc(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason cancellationReason);
        bool BuildTheDocument(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason saveCancellationReason);
    }
}
