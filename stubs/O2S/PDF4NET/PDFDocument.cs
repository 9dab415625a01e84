// Stand-in for O2S.Components.PDF4NET.PDFDocument of the commercial O2S PDF4NET library: the PDF being built,
// handed on to the PDFsharp document that holds it, with the members that the plug-ins call.
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    /// <summary>
    /// A PDF document: the PDFsharp document it wraps.
    /// </summary>
    public class PDFDocument
    {
        public PDFDocument(PdfDocument document)
        {
            Pages = new PDFPageCollection(document);
        }

        /// <summary>
        /// The pages of the document, in order.
        /// </summary>
        public PDFPageCollection Pages { get; private set; }
    }
}
