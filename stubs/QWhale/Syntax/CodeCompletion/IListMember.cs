// Stand-in for QWhale.Syntax.CodeCompletion.IListMember of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Syntax.CodeCompletion
{
    public interface IListMember
    {
        string Name { get; }
    }
}
