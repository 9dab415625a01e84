// Stand-in for QWhale.Syntax.ISyntaxTree of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Syntax
{
    public interface ISyntaxTree
    {
        ISyntaxNode Root { get; }
        ISyntaxNode Current { get; }
        void Push(ISyntaxNode node);
        ISyntaxNode Pop();
        void Clear();
    }
}
