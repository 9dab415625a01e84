// Stand-in for QWhale.Syntax.CodeCompletion.INetNamespace of the commercial Quantum Whale Editor.NET (QWhale):
// a namespace of a registered assembly with its public top-level types.
using System;
using System.Collections.Generic;

namespace QWhale.Syntax.CodeCompletion
{
    public interface INetNamespace
    {
        string Name { get; }
        IList<Type> Types { get; }
    }
}
