// Stand-in for O2S.Components.PDFView4NET.PDFZoomMode of the commercial O2S PDFView4NET library: how the page view
// scales the page.
namespace O2S.Components.PDFView4NET
{
    public enum PDFZoomMode
    {
        FitWidth,
        FitHeight,
        Custom
    }
}
