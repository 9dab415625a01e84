using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The reading directions of a barcode on the page; as flags, the directions a search looks for.
    /// Forward, RightSideUp, Backwards and UpsideDown name the same four directions by the turn that puts the page
    /// upright: Forward (top to bottom) needs 270 degrees, RightSideUp (right to left) 180, Backwards (bottom to top) 90,
    /// UpsideDown (left to right) none.
    /// </summary>
    [Flags]
    public enum BarcodeDirection
    {
        None = 0,
        LeftToRight = 1,
        RightToLeft = 2,
        TopToBottom = 4,
        BottomToTop = 8,
        UpsideDown = LeftToRight,
        RightSideUp = RightToLeft,
        Forward = TopToBottom,
        Backwards = BottomToTop,
    }
}
