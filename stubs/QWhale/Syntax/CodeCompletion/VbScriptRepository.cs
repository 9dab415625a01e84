// Stand-in for QWhale.Syntax.CodeCompletion.VbScriptRepository of the commercial Quantum Whale Editor.NET
// (QWhale): the same lookups as CsRepository.
namespace QWhale.Syntax.CodeCompletion
{
    public class VbScriptRepository : CsRepository
    {
        public VbScriptRepository(bool caseSensitive, ISyntaxTree syntaxTree)
            : base(caseSensitive, syntaxTree)
        {
        }
    }
}
