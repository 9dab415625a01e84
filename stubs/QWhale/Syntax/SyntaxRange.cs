// Stand-in for the range of a syntax node in the commercial Quantum Whale Editor.NET (QWhale): from StartPoint
// to EndPoint, X the column and Y the line.
using System.Drawing;

namespace QWhale.Syntax
{
    public class SyntaxRange
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }
}
