using System;

namespace ScanToPDF.Plugin
{
    public enum PDFPageLayout
    {
        OneColumn,
        SinglePage,
        TwoColumnLeft,
        TwoColumnRight,
        TwoPageLeft,
        TwoPageRight,
    }
}
