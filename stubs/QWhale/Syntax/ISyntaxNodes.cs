// Stand-in for QWhale.Syntax.ISyntaxNodes of the commercial Quantum Whale Editor.NET (QWhale).
using System.Collections.Generic;

namespace QWhale.Syntax
{
    public interface ISyntaxNodes : IList<ISyntaxNode>
    {
    }
}
