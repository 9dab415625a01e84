// Stand-in for QWhale.Syntax.XmlParser of the commercial Quantum Whale Editor.NET (QWhale): an XML lexer for
// text, tags, attribute names and values, and comments that may span lines.
using System;
using QWhale.Syntax.Lexer;

namespace QWhale.Syntax
{
    public class XmlParser : SyntaxParser
    {
        private enum XmlToken
        {
            Text,
            Whitespace,
            TagName,
            AttributeName,
            String,
            Symbol,
            Comment
        }

        private const int stateText = 0;
        private const int stateTag = 1;
        private const int stateComment = 2;

        public XmlParser()
        {
            CaseSensitive = true;
        }

        protected override void InitLexer()
        {
            base.InitLexer();
            RegisterLexerProc(stateText, new LexerProc(LexText));
            RegisterLexerProc(stateText, '<', new LexerProc(LexTagStart));
            RegisterLexerProc(stateTag, new LexerProc(LexInTag));
            RegisterLexerProc(stateTag, '"', new LexerProc(LexString));
            RegisterLexerProc(stateTag, '\'', new LexerProc(LexString));
            RegisterLexerProc(stateTag, '/', new LexerProc(LexTagEnd));
            RegisterLexerProc(stateTag, '?', new LexerProc(LexTagEnd));
            RegisterLexerProc(stateTag, '>', new LexerProc(LexTagEnd));
            RegisterLexerProc(stateComment, new LexerProc(LexComment));
        }

        protected override int GetLexerStyle(int token)
        {
            switch ((XmlToken)token)
            {
                case XmlToken.TagName: return (int)LexToken.Resword;
                case XmlToken.AttributeName: return (int)LexToken.HtmlParam;
                case XmlToken.String: return (int)LexToken.String;
                case XmlToken.Symbol: return (int)LexToken.Symbol;
                case XmlToken.Comment: return (int)LexToken.Comment;
                default: return (int)LexToken.WhiteSpace;
            }
        }

        private int LexText()
        {
            while (currentPos < source.Length && source[currentPos] != '<')
                currentPos++;
            return (int)XmlToken.Text;
        }

        private int LexTagStart()
        {
            if (string.CompareOrdinal(source, currentPos, "<!--", 0, 4) == 0)
            {
                currentPos += 4;
                State = stateComment;
                return LexComment();
            }
            currentPos++;
            while (currentPos < source.Length && (char.IsLetterOrDigit(CurChar()) || "/?!:_-.".IndexOf(CurChar()) >= 0))
                currentPos++;
            State = stateTag;
            return (int)XmlToken.TagName;
        }

        private int LexInTag()
        {
            if (char.IsWhiteSpace(CurChar()))
            {
                LexSpace();
                return (int)XmlToken.Whitespace;
            }
            if (CurChar() == '=')
            {
                currentPos++;
                return (int)XmlToken.Symbol;
            }
            while (currentPos < source.Length && !char.IsWhiteSpace(CurChar()) && "=/?>\"'".IndexOf(CurChar()) < 0)
                currentPos++;
            return (int)XmlToken.AttributeName;
        }

        private int LexString()
        {
            int end = source.IndexOf(CurChar(), currentPos + 1);
            currentPos = end < 0 ? source.Length : end + 1;
            return (int)XmlToken.String;
        }

        private int LexTagEnd()
        {
            if (CurChar() != '>')
                currentPos++;
            if (CurChar() == '>')
            {
                currentPos++;
                State = stateText;
            }
            return (int)XmlToken.Symbol;
        }

        private int LexComment()
        {
            int end = source.IndexOf("-->", currentPos, StringComparison.Ordinal);
            if (end < 0)
                currentPos = source.Length;
            else
            {
                currentPos = end + 3;
                State = stateText;
            }
            return (int)XmlToken.Comment;
        }
    }
}
