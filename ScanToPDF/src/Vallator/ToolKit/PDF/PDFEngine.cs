using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using O2S.Components.PDF4NET.Graphics.Barcodes;
using ScanToPDF.Plugin;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using UglyToad.PdfPig.Content;
using PdfRectangle = UglyToad.PdfPig.Core.PdfRectangle;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The core's PDF document producer, the conversions the plug-ins drawing on its pages use, and the PDF work the
    /// plug-ins ask of it.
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

        /// <summary>
        /// A rectangle in inches turned into points (72 to the inch); the origin stays at the top left.
        /// </summary>
        public static RectangleF GetPointsRectangleFromInchesCoordinates(RectangleF inches)
        {
            return new RectangleF(inches.X * 72f, inches.Y * 72f, inches.Width * 72f, inches.Height * 72f);
        }

        /// <summary>
        /// A rectangle in points turned into inches.
        /// </summary>
        public static RectangleF GetInchesRectangleFromPointsCoordinates(RectangleF points)
        {
            return new RectangleF(points.X / 72f, points.Y / 72f, points.Width / 72f, points.Height / 72f);
        }

        public static O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace TranslateFontFace(PDFFontFace fontFace)
        {
            switch (fontFace)
            {
                case PDFFontFace.HelveticaBold: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.HelveticaBold;
                case PDFFontFace.TimesRoman: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.TimesRoman;
                case PDFFontFace.TimesBold: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.TimesBold;
                case PDFFontFace.Courier: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.Courier;
                case PDFFontFace.CourierBold: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.CourierBold;
                default: return O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.Helvetica;
            }
        }

        public static O2S.Components.PDF4NET.Graphics.PDFTextAlign TranslatePDFTextAlign(PDFTextAlign align)
        {
            // Both name the nine places of a box in the same order.
            return (O2S.Components.PDF4NET.Graphics.PDFTextAlign)(int)align;
        }

        /// <summary>
        /// An empty barcode of the symbology asked; its data is set by the caller.
        /// </summary>
        public static PDFBarcode CreatePDFBarcodeObject(WriteBarcodeType barcodeType)
        {
            return new PDFBarcode(barcodeType.ToString());
        }

        /// <summary>
        /// The words of every page of the PDF file, one page after the other.
        /// </summary>
        public static IEnumerable<TextToken> ExtractTextTokensFromPDFFile(string pdfFilePath, bool absoluteCoordinates)
        {
            return ExtractTextTokenPageListFromPDFFile(pdfFilePath, absoluteCoordinates).SelectMany(page => page).Cast<TextToken>().ToList();
        }

        /// <summary>
        /// The words of each page of the PDF file's text, a list a page: each with its box in inches from the
        /// page's top left corner, its angle and its font.
        /// </summary>
        public static List<IEnumerable<IOCRToken>> ExtractTextTokenPageListFromPDFFile(string pdfFilePath, bool absoluteCoordinates)
        {
            List<IEnumerable<IOCRToken>> pages = new List<IEnumerable<IOCRToken>>();
            using (UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(pdfFilePath))
            {
                foreach (Page page in document.GetPages())
                {
                    PdfRectangle crop = page.CropBox.Bounds;
                    List<IOCRToken> tokens = new List<IOCRToken>();
                    foreach (Word word in page.GetWords())
                    {
                        if (string.IsNullOrWhiteSpace(word.Text))
                            continue;
                        PdfRectangle box = word.BoundingBox;
                        RectangleF inches = new RectangleF((float)PointsToInches(box.Left - crop.Left), (float)PointsToInches(crop.Top - box.Top),
                            (float)PointsToInches(box.Width), (float)PointsToInches(box.Height));
                        Letter first = word.Letters.FirstOrDefault();
                        tokens.Add(new TextToken(word.Text, inches, (float)box.Rotation, absoluteCoordinates,
                            first != null ? first.FontName : null, first != null ? (float)first.PointSize : 0f));
                    }
                    pages.Add(tokens);
                }
            }
            return pages;
        }

        /// <summary>
        /// The turn, in degrees clockwise, of a rotation.
        /// </summary>
        public static int GetNumericalRotation(RotateFlipType rotateFlipType)
        {
            switch (rotateFlipType)
            {
                case RotateFlipType.Rotate90FlipNone: return 90;
                case RotateFlipType.Rotate180FlipNone: return 180;
                case RotateFlipType.Rotate270FlipNone: return 270;
                default: return 0;
            }
        }

        /// <summary>
        /// Turns an image taken out of a PDF page as the page shows it (the page's turn less the image's own), and
        /// sets its resolution so that it fills the page's size in inches.
        /// </summary>
        public static void ProcessBitmapCorrections(SizeF pageSizeInInches, int pageRotation, Bitmap bitmap, int imageOrientation)
        {
            switch ((((pageRotation - imageOrientation) % 360) + 360) % 360)
            {
                case 90: bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 180: bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 270: bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            if (pageSizeInInches.Width > 0 && pageSizeInInches.Height > 0)
                bitmap.SetResolution(bitmap.Width / pageSizeInInches.Width, bitmap.Height / pageSizeInInches.Height);
        }
    }
}
