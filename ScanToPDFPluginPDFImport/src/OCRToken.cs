/*
 * Holds one recognized text fragment with its box, angle and font, and answers layout queries
 * about it. Region membership uses the box's center, and the PDF font is rebuilt from FontSize on
 * each read.
 */
using System.Drawing;
using O2S.Components.PDF4NET.Graphics.Fonts;

namespace ScanToPDF.Plugin.PDFImport
{
    public class OCRToken : IOCRToken, IToken
    {
        public string Text { get; set; }
        public bool AbsoluteCoordinates { get; set; }
        public RectangleF Coordinates { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; }
        public float Angle { get; set; }
        public bool IsBoxed { get; set; }

        /// <summary>
        /// A box that straddles a region's edge belongs to that region only if its midpoint lies
        /// inside; for example, X=10 and Width=20 give a center X of 20.
        /// </summary>
        public bool ContainedIn(RectangleF coordinates)
        {
            return coordinates.Contains(Center);
        }

        private PointF Center
        {
            get { return new PointF(Coordinates.X + Coordinates.Width / 2, Coordinates.Y + Coordinates.Height / 2); }
        }

        public bool IsEndOfLineMarker
        {
            // Only text that is exactly one newline counts as a line break.
            get { return this.Text == "\n"; }
        }

        public PDFFontBase Font
        {
            get
            {
                // FontName is not used here; each read builds a new Helvetica font, at size zero
                // unless the constructor that takes a font size ran.
                return new PDFFont(
                    O2S.Components.PDF4NET.Graphics.Fonts.PDFFontFace.Helvetica,
                    FontSize);
            }
        }

        /// <summary>
        /// parameterless Constructor
        /// </summary>
        private OCRToken()
        {
            this.Text = string.Empty;
            this.Angle = 0.0f;
            this.AbsoluteCoordinates = false;
            this.IsBoxed = false;
        }
        
        public OCRToken(string text, RectangleF coordinates, float angle, string fontName, float fontSize)
            : this(text, coordinates, angle)
        {
            FontName = fontName;
            FontSize = fontSize;
        }

        public OCRToken(string text, RectangleF coordinates, float angle)
        {
            Text = text;
            Coordinates = coordinates;
            Angle = angle;
            IsBoxed = false;
        }

        /// <summary>
        /// The other public constructors leave AbsoluteCoordinates false.
        /// </summary>
        public OCRToken(string text, RectangleF coordinates, float angle, bool absolute)
            : this(text, coordinates, angle)
        {
            AbsoluteCoordinates = absolute;
        }

    }
}
