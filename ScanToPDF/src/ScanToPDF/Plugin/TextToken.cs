using System.Drawing;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A word read on a page (by OCR or from a PDF's text): its text, its box in inches from the page's top left
    /// corner, its angle and font.
    /// </summary>
    public class TextToken : IOCRToken
    {
        private readonly string fontName;
        private readonly double fontSize;

        public TextToken(string text, RectangleF coordinates, float angle, bool absolute, string fontName, float fontSize)
        {
            Text = text;
            Coordinates = coordinates;
            Angle = angle;
            AbsoluteCoordinates = absolute;
            this.fontName = fontName;
            this.fontSize = fontSize;
        }

        public TextToken(TextToken token)
            : this(token.Text, token.Coordinates, token.Angle, token.AbsoluteCoordinates, token.FontName, (float)token.FontSize)
        {
            IsBoxed = token.IsBoxed;
        }

        public string Text { get; set; }

        public RectangleF Coordinates { get; set; }

        public float Angle { get; set; }

        public bool AbsoluteCoordinates { get; set; }

        /// <summary>Whether the word was read inside a box drawn on the page.</summary>
        public bool IsBoxed { get; set; }

        public virtual string FontName { get { return fontName; } }

        public virtual double FontSize { get { return fontSize; } }

        public bool ContainedIn(RectangleF coordinates)
        {
            return coordinates.Contains(Coordinates);
        }
    }
}
