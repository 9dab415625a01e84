// Stand-in for O2S.Components.PDFView4NET.Graphics.PDFRgbColor of the commercial O2S PDFView4NET library: an RGB colour.
using System.Drawing;

namespace O2S.Components.PDFView4NET.Graphics
{
    public class PDFRgbColor
    {
        public PDFRgbColor(byte r, byte g, byte b)
        {
            Color = Color.FromArgb(r, g, b);
        }

        internal Color Color { get; private set; }
    }
}
