// Stand-in for O2S.Components.PDF4NET.PDFPageCollection of the commercial O2S PDF4NET library: the pages of a
// document, read from the PDFsharp document's pages.
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    /// <summary>
    /// The pages of a PDFDocument.
    /// </summary>
    public class PDFPageCollection
    {
        private readonly PdfDocument document;

        internal PDFPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return document.PageCount; }
        }

        public PDFPage this[int index]
        {
            get { return new PDFPage(document.Pages[index]); }
        }
    }
}
