// Stand-in for O2S.Components.PDF4NET.PageObjects.PDFImagePageObject of the commercial O2S PDF4NET library: an
// image a page draws, with the box it is shown in (points), read by PdfPig.
using System.Drawing;

namespace O2S.Components.PDF4NET.PageObjects
{
    public class PDFImagePageObject : PDFPageObject
    {
        public PDFImagePageObject(Bitmap image, RectangleF displayBounds, int orientation)
        {
            Image = image;
            DisplayBounds = displayBounds;
            Orientation = orientation;
        }

        public Bitmap Image { get; private set; }

        /// <summary>The box the image is shown in on the page, in points.</summary>
        public RectangleF DisplayBounds { get; private set; }

        /// <summary>The turn of the image on the page, in degrees.</summary>
        public int Orientation { get; private set; }
    }
}
