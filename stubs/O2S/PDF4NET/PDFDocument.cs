// Stand-in for O2S.Components.PDF4NET.PDFDocument of the commercial O2S PDF4NET library: the PDF being built,
// handed on to the PDFsharp document that holds it, with the members that the plug-ins call.
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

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
        /// An existing PDF file read from the stream, its pages to be imported into other documents.
        /// </summary>
        public PDFDocument(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            FileData = copy.ToArray();
            Document = PdfReader.Open(new MemoryStream(FileData), PdfDocumentOpenMode.Import);
            Pages = new PDFPageCollection(this);
            Bookmarks = new PDFBookmarkCollection(this, null);
        }

        /// <summary>
        /// The licence key of the library; this stand-in needs none.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// The bytes of the file the document was read from (null for a new document).
        /// </summary>
        internal byte[] FileData { get; private set; }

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
