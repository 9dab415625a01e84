// Stand-in for O2S.Components.PDFView4NET.UserInteractiveWorkMode of the commercial O2S PDFView4NET library: what a
// drag on the page view does.
namespace O2S.Components.PDFView4NET
{
    public enum UserInteractiveWorkMode
    {
        /// <summary>
        /// Select, move and resize (bottom-right corner) annotations.
        /// </summary>
        SelectAnnotation,

        /// <summary>
        /// Draw a new highlight annotation.
        /// </summary>
        AddAnnotation
    }
}
