// Stand-in for QWhale.Syntax.NetNodeType of the commercial Quantum Whale Editor.NET (QWhale): node types of
// the .NET language parsers, numbered after those of SyntaxNodeType.
namespace QWhale.Syntax
{
    public enum NetNodeType
    {
        Namespace = 100,
        Class,
        ClassSpecifier,
        Method,
        Parameters,
        Parameter,
        TypeName,
        Field,
        Property,
        LocalVariable,
        BlockStatement
    }
}
