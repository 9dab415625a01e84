// Stand-in for O2S.Components.PDFView4NET.Annotations.PDFHighlightAnnotation of the commercial O2S PDFView4NET
// library: a coloured rectangle over the page.
using O2S.Components.PDFView4NET.Graphics;

namespace O2S.Components.PDFView4NET.Annotations
{
    public class PDFHighlightAnnotation : PDFAnnotation
    {
        public PDFRgbColor Color { get; set; }

        /// <summary>
        /// From 0 (clear) to 1 (opaque); the view shows the rectangle half see-through over the page either way.
        /// </summary>
        public float Opacity { get; set; }
    }
}
