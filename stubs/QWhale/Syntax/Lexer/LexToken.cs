// Stand-in for QWhale.Syntax.Lexer.LexToken of the commercial Quantum Whale Editor.NET (QWhale): a style
// number, in the order in which SyntaxParser.InitStyles adds the styles.
namespace QWhale.Syntax.Lexer
{
    public enum LexToken
    {
        Identifier,
        Number,
        Resword,
        Comment,
        XmlComment,
        Symbol,
        WhiteSpace,
        String,
        Directive,
        HtmlParam,
        SyntaxError,
        CodeSnippet
    }
}
