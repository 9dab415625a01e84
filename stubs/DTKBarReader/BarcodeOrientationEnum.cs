// Stand-in for DTKBarReader.BarcodeOrientationEnum of the commercial DTK Barcode Reader SDK: reading directions.
using System;

namespace DTKBarReader
{
    [Flags]
    public enum BarcodeOrientationEnum
    {
        boNone = 0,
        boLeftToRight = 1,
        boRightToLeft = 2,
        boTopToBottom = 4,
        boBottomToTop = 8,
        boAll = boLeftToRight | boRightToLeft | boTopToBottom | boBottomToTop,
    }
}
