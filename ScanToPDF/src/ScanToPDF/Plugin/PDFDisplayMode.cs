using System;

namespace ScanToPDF.Plugin
{
    public enum PDFDisplayMode
    {
        DisplayAttachments,
        DisplayFullScreen,
        DisplayNone,
        DisplayOC,
        DisplayOutlines,
        DisplayThumbs,
    }
}
