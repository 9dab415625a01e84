// Stand-in for O2S.Components.PDF4NET.PDFFile.PDFFile of the commercial O2S PDF4NET library: an existing PDF file
// whose pages are taken out for import into another document (read by PDFsharp).
using System.IO;

namespace O2S.Components.PDF4NET.PDFFile
{
    public class PDFFile
    {
        private readonly PDFDocument document;

        private PDFFile(Stream stream)
        {
            document = new PDFDocument(stream);
        }

        /// <summary>
        /// The licence key of the library; this stand-in needs none.
        /// </summary>
        public static string SerialNumber { get; set; }

        public static PDFFile FromStream(Stream stream)
        {
            return new PDFFile(stream);
        }

        /// <summary>
        /// The page (from 0), ready to be added to another document.
        /// </summary>
        public PDFImportedPage ExtractPage(int pageIndex, bool importResources)
        {
            return (PDFImportedPage)document.Pages[pageIndex];
        }
    }
}
