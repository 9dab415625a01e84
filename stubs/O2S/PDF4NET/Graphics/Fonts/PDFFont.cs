// Stand-in for O2S.Components.PDF4NET.Graphics.Fonts.PDFFont of the commercial O2S PDF4NET library: a standard
// font at a size, drawn by PDFsharp with the matching DejaVu font (Helvetica: Sans, Times: Serif, Courier: Sans Mono).
using PdfSharp.Drawing;

namespace O2S.Components.PDF4NET.Graphics.Fonts
{
    public class PDFFont : PDFFontBase
    {
        public PDFFont(PDFFontFace face, double size)
        {
            Face = face;
            Size = size;
        }

        public PDFFontFace Face { get; private set; }

        public double Size { get; private set; }

        internal XFont ToXFont()
        {
            bool bold = Face == PDFFontFace.HelveticaBold || Face == PDFFontFace.TimesBold || Face == PDFFontFace.CourierBold;
            string family = Face == PDFFontFace.TimesRoman || Face == PDFFontFace.TimesBold ? "DejaVu Serif"
                : Face == PDFFontFace.Courier || Face == PDFFontFace.CourierBold ? "DejaVu Sans Mono" : "DejaVu Sans";
            return new XFont(family, Size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }
    }
}
