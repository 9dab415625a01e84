// Stand-in for O2S.Components.PDFRender4NET.Printing.PDFPrintSettings of the commercial O2S PDFRender4NET library:
// the printer and how the pages are put on its paper.
using System.Drawing.Printing;

namespace O2S.Components.PDFRender4NET.Printing
{
    /// <summary>
    /// The settings of a print of a PDFFile.
    /// </summary>
    public class PDFPrintSettings
    {
        public PDFPrintSettings(PrinterSettings printerSettings)
        {
            PrinterSettings = printerSettings;
        }

        /// <summary>
        /// The printer, the copies and the pages.
        /// </summary>
        public PrinterSettings PrinterSettings { get; private set; }

        public PageScaling PageScaling { get; set; }

        /// <summary>
        /// Turns a page whose orientation differs from the paper's a quarter turn.
        /// </summary>
        public bool AutoRotate { get; set; }
    }
}
