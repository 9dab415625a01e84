// Stand-in for O2S.Components.PDFRender4NET.PDFSize of the commercial O2S PDFRender4NET library: the size of a
// page as it is shown (rotation applied), in points.
namespace O2S.Components.PDFRender4NET
{
    /// <summary>
    /// The width and height of a page, in points (1/72 inch).
    /// </summary>
    public struct PDFSize
    {
        public PDFSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}
