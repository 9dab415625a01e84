// Stand-in for O2S.Components.PDFView4NET.Annotations.PDFAnnotation of the commercial O2S PDFView4NET library: an
// annotation placed on a page of the view.
using O2S.Components.PDFView4NET.Graphics;

namespace O2S.Components.PDFView4NET.Annotations
{
    public class PDFAnnotation
    {
        /// <summary>
        /// Where it lies on the page, in points from the bottom left.
        /// </summary>
        public PDFRectangle PDFRectangle { get; set; }

        public string Contents { get; set; }

        public string Subject { get; set; }
    }
}
