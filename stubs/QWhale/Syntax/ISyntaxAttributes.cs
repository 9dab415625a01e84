// Stand-in for QWhale.Syntax.ISyntaxAttributes of the commercial Quantum Whale Editor.NET (QWhale).
using System.Collections.Generic;

namespace QWhale.Syntax
{
    public interface ISyntaxAttributes : IList<ISyntaxAttribute>
    {
    }
}
