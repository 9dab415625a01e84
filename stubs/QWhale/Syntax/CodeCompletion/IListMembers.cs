// Stand-in for QWhale.Syntax.CodeCompletion.IListMembers of the commercial Quantum Whale Editor.NET (QWhale):
// the names offered by code completion.
namespace QWhale.Syntax.CodeCompletion
{
    public interface IListMembers : ICodeCompletionProvider
    {
        IListMember this[int index] { get; }
        void Add(string name);
        void RemoveAt(int index);
    }
}
