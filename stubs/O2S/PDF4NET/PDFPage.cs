// Stand-in for O2S.Components.PDF4NET.PDFPage of the commercial O2S PDF4NET library: one page of a document,
// the PDFsharp page it wraps.
using O2S.Components.PDF4NET.Forms;
using O2S.Components.PDF4NET.Graphics;
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    /// <summary>
    /// One page of a PDFDocument.
    /// </summary>
    public class PDFPage
    {
        internal PDFPage(PdfPage page)
        {
            Page = page;
            Fields = new PDFFieldCollection(page);
            Canvas = new PDFGraphics(page);
        }

        /// <summary>
        /// The canvas that draws over the page's content.
        /// </summary>
        public PDFGraphics Canvas { get; private set; }

        /// <summary>
        /// The form fields of the page.
        /// </summary>
        public PDFFieldCollection Fields { get; private set; }

        /// <summary>
        /// The PDFsharp page.
        /// </summary>
        internal PdfPage Page { get; private set; }
    }
}
