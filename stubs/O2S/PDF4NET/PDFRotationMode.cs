// Stand-in for O2S.Components.PDF4NET.PDFRotationMode of the commercial O2S PDF4NET library: the turn a page is
// shown with (its /Rotate entry).
namespace O2S.Components.PDF4NET
{
    public enum PDFRotationMode
    {
        NoRotation = 0,
        Rotate90Degrees = 90,
        Rotate180Degrees = 180,
        Rotate270Degrees = 270
    }
}
