// Stand-in for O2S.Components.PDF4NET.Graphics.PDFBrush of the commercial O2S PDF4NET library: a solid colour to fill with.
namespace O2S.Components.PDF4NET.Graphics
{
    public class PDFBrush
    {
        public PDFBrush(PDFRgbColor color)
        {
            Color = color;
        }

        internal PDFRgbColor Color { get; private set; }
    }
}
