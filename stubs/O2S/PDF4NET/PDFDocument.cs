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
            Document = document;
            Pages = new PDFPageCollection(this);
            Bookmarks = new PDFBookmarkCollection(this, null);
        }

        /// <summary>
        /// The PDFsharp document.
        /// </summary>
        public PdfDocument Document { get; private set; }

        /// <summary>
        /// The pages of the document, in order.
        /// </summary>
        public PDFPageCollection Pages { get; private set; }

        /// <summary>
        /// The bookmarks at the top of the outline tree (those the document had when it was opened, then those added);
        /// they are the document's outlines.
        /// </summary>
        public PDFBookmarkCollection Bookmarks { get; private set; }
    }
}
