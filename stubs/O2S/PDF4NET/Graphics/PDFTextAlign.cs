// Stand-in for O2S.Components.PDF4NET.Graphics.PDFTextAlign of the commercial O2S PDF4NET library: where a text
// box places its text.
namespace O2S.Components.PDF4NET.Graphics
{
    public enum PDFTextAlign
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
