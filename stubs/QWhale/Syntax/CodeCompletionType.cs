// Stand-in for QWhale.Syntax.CodeCompletionType of the commercial Quantum Whale Editor.NET (QWhale): what
// asked for code completion, a typed completion character or the user (Ctrl+Space).
namespace QWhale.Syntax
{
    public enum CodeCompletionType
    {
        None,
        AddChar,
        User
    }
}
