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
        private readonly PDFDocument owner;

        internal PDFPageCollection(PDFDocument owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.Document.PageCount; }
        }

        public PDFPage this[int index]
        {
            get
            {
                return owner.FileData != null ? new PDFImportedPage(owner, owner.Document.Pages[index], owner.FileData, index)
                    : new PDFPage(owner, owner.Document.Pages[index]);
            }
        }

        /// <summary>
        /// The index of the page in the document; -1 when it is not one of its pages.
        /// </summary>
        public int IndexOf(PDFPage page)
        {
            for (int i = 0; page != null && i < owner.Document.PageCount; i++)
                if (owner.Document.Pages[i] == page.Page)
                    return i;
            return -1;
        }
    }
}
