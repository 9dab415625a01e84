using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The core's PDF document producer, and the PDF work the plug-ins ask of it.
    /// </summary>
    public class PDFEngine : PDFProducer
    {
        /// <summary>
        /// Writes the bitmap as a one-page PDF file of the size given in points, the image filling the page.
        /// </summary>
        public static bool SaveBitmapAsPDFSync(Bitmap bitmap, string path, float widthInPoints, float heightInPoints)
        {
            using (PdfDocument document = new PdfDocument())
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                PdfPage page = document.AddPage();
                page.Width = XUnit.FromPoint(widthInPoints);
                page.Height = XUnit.FromPoint(heightInPoints);
                using (XImage image = XImage.FromStream(stream))
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    gfx.DrawImage(image, 0, 0, widthInPoints, heightInPoints);
                document.Save(path);
            }
            return File.Exists(path);
        }

        public static double InchesToPoints(double inches)
        {
            return inches * 72.0;
        }

        public static double PointsToInches(double points)
        {
            return points / 72.0;
        }
    }
}
