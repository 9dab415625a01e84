// Stand-in for QWhale.Syntax.CodeCompletion.ICodeCompletionProvider of the commercial Quantum Whale
// Editor.NET (QWhale).
namespace QWhale.Syntax.CodeCompletion
{
    public interface ICodeCompletionProvider
    {
        int Count { get; }
    }
}
