// Stand-in for O2S.Components.PDF4NET.Graphics.PDFRgbColor of the commercial O2S PDF4NET library: an RGB colour.
using System.Drawing;

namespace O2S.Components.PDF4NET.Graphics
{
    public class PDFRgbColor
    {
        public PDFRgbColor(Color color)
        {
            Color = color;
        }

        internal Color Color { get; private set; }
    }
}
