// Stand-in for DTKBarReader.BarcodeTypeEnum of the commercial DTK Barcode Reader SDK: the symbologies a reader looks for.
using System;

namespace DTKBarReader
{
    [Flags]
    public enum BarcodeTypeEnum : long
    {
        bcNone = 0,
        i2of5 = 1L << 0,
        Code3of9 = 1L << 1,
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
        CodeRSS = 1L << 13,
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
        Code93 = 1L << 27,
    }
}
