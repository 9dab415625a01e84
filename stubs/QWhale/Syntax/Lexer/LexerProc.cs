// Stand-in for QWhale.Syntax.Lexer.LexerProc of the commercial Quantum Whale Editor.NET (QWhale): lexes one
// token at the lexer's current position and returns its token number.
namespace QWhale.Syntax.Lexer
{
    public delegate int LexerProc();
}
