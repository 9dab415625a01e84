using System.Drawing;
using O2S.Components.PDF4NET.Graphics.Barcodes;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The core's PDF document producer, and the conversions the plug-ins drawing on its pages use.
    /// </summary>
    public class PDFEngine : PDFProducer
    {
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
    }
}
