using System;

namespace ScanToPDF.Plugin
{
    public enum PDFDocumentSaveFormat
    {
        PDFA1B,
        PDFA2B,
        PDFA2U,
        PDFA3B,
        PDFA3U,
        PDFRegular,
    }
}
