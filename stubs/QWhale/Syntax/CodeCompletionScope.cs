// Stand-in for QWhale.Syntax.CodeCompletionScope of the commercial Quantum Whale Editor.NET (QWhale): whether
// the static or the instance members of a type are listed.
namespace QWhale.Syntax
{
    public enum CodeCompletionScope
    {
        Instance,
        Static
    }
}
