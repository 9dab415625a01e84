// Stand-in for QWhale.Syntax.SyntaxAttribute of the commercial Quantum Whale Editor.NET (QWhale).
using System.Drawing;

namespace QWhale.Syntax
{
    public class SyntaxAttribute : ISyntaxAttribute
    {
        public SyntaxAttribute(Point position, string name, string value)
        {
            Position = position;
            Name = name;
            Value = value;
        }

        public Point Position { get; }
        public string Name { get; }
        public string Value { get; }
    }
}
