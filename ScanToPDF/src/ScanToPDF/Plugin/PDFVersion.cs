using System;

namespace ScanToPDF.Plugin
{
    public enum PDFVersion
    {
        ePDFVersion10,
        ePDFVersion11,
        ePDFVersion12,
        ePDFVersion13,
        ePDFVersion14,
        ePDFVersion15,
        ePDFVersion16,
        ePDFVersion17,
    }
}
