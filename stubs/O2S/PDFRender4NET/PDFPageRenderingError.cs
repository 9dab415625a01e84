// Stand-in for O2S.Components.PDFRender4NET.PDFPageRenderingError of the commercial O2S PDFRender4NET library: why
// a page could not be rendered.
namespace O2S.Components.PDFRender4NET
{
    public enum PDFPageRenderingError
    {
        None,
        /// <summary>A font of the page could not be read.</summary>
        InvalidFontData,
        /// <summary>Any other failure of the renderer.</summary>
        RenderingFailed
    }
}
