// Stand-in for QWhale.Syntax.SyntaxNodes of the commercial Quantum Whale Editor.NET (QWhale).
using System.Collections.Generic;

namespace QWhale.Syntax
{
    public class SyntaxNodes : List<ISyntaxNode>, ISyntaxNodes
    {
    }
}
