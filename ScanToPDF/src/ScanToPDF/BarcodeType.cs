using System;

namespace ScanToPDF
{
    /// <summary>
    /// Barcode symbologies, one flag each, whatever engine reads them; a set of flags is the types a search looks for.
    /// (No second name for None: Mono's enum formatting garbles flags enums with two names of 0.)
    /// </summary>
    [Flags]
    public enum BarcodeType : long
    {
        None = 0,
        I_2_of_5 = 1L << 0,
        CODE_3_of_9 = 1L << 1,
        Codabar = 1L << 2,
        EAN128 = 1L << 3,
        Postnet = 1L << 4,
        UPCA = 1L << 5,
        UPCE = 1L << 6,
        Code11 = 1L << 7,
        EAN13 = 1L << 8,
        EAN8 = 1L << 9,
        Code128 = 1L << 10,
        Code16K = 1L << 11,
        CBF410 = 1L << 12,
        CODE_RSS = 1L << 13,
        dmtxRectangles = 1L << 14,
        dmtxSquare = 1L << 15,
        GS1Composite = 1L << 16,
        GS1DataBar = 1L << 17,
        GS1DataBarExpanded = 1L << 18,
        GS1DataBarExpandedStacked = 1L << 19,
        GS1DataBarLimited = 1L << 20,
        GS1DataBarStacked = 1L << 21,
        MicroPDF417 = 1L << 22,
        MSI = 1L << 23,
        PDF417 = 1L << 24,
        QRCode = 1L << 25,
        DataMatrix = 1L << 26,
        FreightCode = 1L << 27,
        const2of5 = 1L << 28,
    }
}
