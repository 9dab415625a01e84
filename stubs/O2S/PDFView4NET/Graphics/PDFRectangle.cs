// Stand-in for O2S.Components.PDFView4NET.Graphics.PDFRectangle of the commercial O2S PDFView4NET library: a
// rectangle in PDF points, origin at the bottom left of the page (lower-left and upper-right corners).
using System.Drawing;

namespace O2S.Components.PDFView4NET.Graphics
{
    public class PDFRectangle
    {
        /// <summary>
        /// From a rectangle whose X, Y is its lower-left corner.
        /// </summary>
        public PDFRectangle(RectangleF rectangle)
        {
            LLX = rectangle.X;
            LLY = rectangle.Y;
            URX = rectangle.Right;
            URY = rectangle.Bottom;
        }

        public double LLX { get; private set; }

        public double LLY { get; private set; }

        public double URX { get; private set; }

        public double URY { get; private set; }

        public double Width { get { return System.Math.Abs(URX - LLX); } }

        public double Height { get { return System.Math.Abs(URY - LLY); } }
    }
}
