// Stand-in for QWhale.Syntax.SyntaxNodeType of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Syntax
{
    public enum SyntaxNodeType
    {
        Unit,
        Block,
        Region
    }
}
