// Stand-in for QWhale.Syntax.SyntaxNodeOptions of the commercial Quantum Whale Editor.NET (QWhale).
using System;

namespace QWhale.Syntax
{
    [Flags]
    public enum SyntaxNodeOptions
    {
        None = 0,
        LookAhead = 1,
        Persistent = 2,
        Outline = 4,
        Indentation = 8
    }
}
