// Stand-in for QWhale.Syntax.Parsers.CsLexerToken of the commercial Quantum Whale Editor.NET (QWhale): the
// tokens of the C# lexer.
namespace QWhale.Syntax.Parsers
{
    public enum CsLexerToken
    {
        Whitespace,
        Comment,
        XmlComment,
        Directive,
        Identifier,
        Resword,
        Number,
        String,
        Symbol,
        LeftBrace,
        RightBrace,
        LeftParen,
        RightParen,
        Semicolon,
        Comma
    }
}
