using O2S.Components.PDF4NET;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The signing of the PDF once all its pages and bookmarks are in it, before it is written; a plug-in that can't sign cancels the save.
    /// </summary>
    public class PDFDigitalSignatureEventArgs : DocumentProductionEventArgs
    {
        public PDFDigitalSignatureEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, PDFDocument pdfDocument)
            : base(scanToPDFInstance, document)
        {
            PDFDocument = pdfDocument;
        }

        /// <summary>
        /// The PDF being built.
        /// </summary>
        public PDFDocument PDFDocument { get; private set; }
    }
}
