// Stand-in for QWhale.Syntax.ISyntaxNode of the commercial Quantum Whale Editor.NET (QWhale).
using System.Drawing;

namespace QWhale.Syntax
{
    public interface ISyntaxNode
    {
        string Name { get; set; }
        string Text { get; }
        int NodeType { get; set; }
        Point Position { get; set; }
        SyntaxNodeOptions Options { get; set; }
        SyntaxRange Range { get; }
        ISyntaxNodes Nodes { get; }
        ISyntaxAttributes Attributes { get; }
        void AddAttribute(ISyntaxAttribute attribute);
        void AddAttributes(ISyntaxAttributes attributes);
        ISyntaxAttribute FindAttribute(string name);
    }
}
