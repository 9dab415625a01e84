// Stand-in for QWhale.Syntax.Lexer.ILexer of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Syntax.Lexer
{
    public interface ILexer
    {
        int ParseText(int state, string text, ref short[] colorData);
    }
}
