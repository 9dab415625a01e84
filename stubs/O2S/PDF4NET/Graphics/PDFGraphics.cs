// Stand-in for O2S.Components.PDF4NET.Graphics.PDFGraphics of the commercial O2S PDF4NET library: the canvas of a
// page, drawing over what the page holds with PDFsharp's XGraphics (points, origin at the top left).
using System.Collections.Generic;
using System.Drawing;
using O2S.Components.PDF4NET.Graphics.Barcodes;
using O2S.Components.PDF4NET.Graphics.Fonts;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET.Graphics
{
    public class PDFGraphics
    {
        private const double TwoDimensionalModule = 2, LinearModule = 1, LinearHeight = 40, LinearTextSize = 8;

        private readonly PdfPage page;

        internal PDFGraphics(PdfPage page)
        {
            this.page = page;
        }

        private static XColor ToXColor(PDFRgbColor color)
        {
            return color == null ? XColors.Black : XColor.FromArgb(color.Color.A, color.Color.R, color.Color.G, color.Color.B);
        }

        /// <summary>
        /// Fills the rectangle with the brush's colour.
        /// </summary>
        public void DrawRectangle(PDFBrush brush, RectangleF rectangle)
        {
            using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                gfx.DrawRectangle(new XSolidBrush(ToXColor(brush.Color)), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        /// <summary>
        /// Writes the text in the box, its words wrapped to the box's width, placed as the alignment says (no outline pen
        /// and no rotation are drawn).
        /// </summary>
        public void DrawTextBox(string text, PDFFont font, object pen, PDFBrush brush, double x, double y, double width, double height, double rotation, PDFTextAlign align)
        {
            using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                XFont xfont = font.ToXFont();
                List<string> lines = new List<string>();
                foreach (string paragraph in (text ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
                {
                    string line = null;
                    foreach (string word in paragraph.Split(' '))
                    {
                        string longer = line == null ? word : line + " " + word;
                        if (line != null && gfx.MeasureString(longer, xfont).Width > width)
                        {
                            lines.Add(line);
                            line = word;
                        }
                        else
                            line = longer;
                    }
                    lines.Add(line ?? string.Empty);
                }
                double lineHeight = xfont.GetHeight();
                double top = y;
                int row = (int)align / 3, column = (int)align % 3;
                if (row == 1)
                    top = y + (height - lines.Count * lineHeight) / 2;
                else if (row == 2)
                    top = y + height - lines.Count * lineHeight;
                XBrush xbrush = new XSolidBrush(ToXColor(brush == null ? null : brush.Color));
                XStringFormat format = column == 0 ? XStringFormats.TopLeft : column == 1 ? XStringFormats.TopCenter : XStringFormats.TopRight;
                double left = column == 0 ? x : column == 1 ? x + width / 2 : x + width;
                for (int i = 0; i < lines.Count; i++)
                    gfx.DrawString(lines[i], xfont, xbrush, left, top + i * lineHeight, format);
            }
        }

        /// <summary>
        /// Draws the barcode with its top left corner at x, y: modules of two points for two-dimensional codes; for
        /// linear ones bars of one point by forty, with the data written below in the text colour.
        /// </summary>
        public void DrawBarcode(PDFBarcode barcode, double x, double y)
        {
            if (barcode.Matrix == null)
                return;
            bool linear = barcode.IsLinear;
            double module = linear ? LinearModule : TwoDimensionalModule;
            using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                XBrush bars = new XSolidBrush(ToXColor(barcode.BarColor));
                for (int row = 0; row < (linear ? 1 : barcode.Matrix.Height); row++)
                    for (int column = 0; column < barcode.Matrix.Width; column++)
                        if (barcode.Matrix[column, row])
                            gfx.DrawRectangle(bars, x + column * module, y + row * module, module, linear ? LinearHeight : module);
                if (linear)
                    gfx.DrawString(barcode.Data, new XFont("DejaVu Sans", LinearTextSize), new XSolidBrush(ToXColor(barcode.TextColor)),
                        x + barcode.Matrix.Width * module / 2, y + LinearHeight + 1, XStringFormats.TopCenter);
            }
        }
    }
}
