// Stand-in for QWhale.Syntax.SyntaxAttributes of the commercial Quantum Whale Editor.NET (QWhale).
using System.Collections.Generic;

namespace QWhale.Syntax
{
    public class SyntaxAttributes : List<ISyntaxAttribute>, ISyntaxAttributes
    {
    }
}
