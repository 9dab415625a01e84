using System.Drawing;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Something read on a page at a place: a word or a barcode. Coordinates are in inches from the page's top left corner.
    /// </summary>
    public interface IToken
    {
        string Text { get; }
        bool AbsoluteCoordinates { get; }
        float Angle { get; }
        RectangleF Coordinates { get; }
        bool ContainedIn(RectangleF coordinates);
    }
}
