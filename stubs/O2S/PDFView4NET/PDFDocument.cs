// Stand-in for O2S.Components.PDFView4NET.PDFDocument of the commercial O2S PDFView4NET library: the PDF file shown
// in a page view, its pages' sizes read with PDFsharp.
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace O2S.Components.PDFView4NET
{
    public class PDFDocument
    {
        public PDFDocument()
        {
            Pages = new List<PDFPage>();
        }

        /// <summary>
        /// The licence key of the viewer; the stand-in has no licence of its own to check.
        /// </summary>
        public string SerialNumber { get; set; }

        public List<PDFPage> Pages { get; private set; }

        internal string FilePath { get; private set; }

        public void Load(string path)
        {
            Pages.Clear();
            using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                for (int i = 0; i < document.PageCount; i++)
                    Pages.Add(new PDFPage(i, document.Pages[i].Width.Point, document.Pages[i].Height.Point));
            FilePath = path;
        }
    }
}
