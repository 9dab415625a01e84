// Stand-in for QWhale.Syntax.SyntaxOptions of the commercial Quantum Whale Editor.NET (QWhale).
using System;

namespace QWhale.Syntax
{
    [Flags]
    public enum SyntaxOptions
    {
        None = 0,
        Completion = 1,
        AutoUpdate = 2,
        SkipUnknownDirectives = 4
    }
}
