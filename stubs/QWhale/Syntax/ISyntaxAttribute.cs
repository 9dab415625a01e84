// Stand-in for QWhale.Syntax.ISyntaxAttribute of the commercial Quantum Whale Editor.NET (QWhale).
using System.Drawing;

namespace QWhale.Syntax
{
    public interface ISyntaxAttribute
    {
        Point Position { get; }
        string Name { get; }
        string Value { get; }
    }
}
