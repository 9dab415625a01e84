// Stand-in for QWhale.Syntax.Parsers.CsParser of the commercial Quantum Whale Editor.NET (QWhale): a small C#
// lexer and parser. It builds nodes for namespaces, types, methods with their parameters, fields,
// properties, blocks and local variables, which is what code completion looks up; other statements are
// skipped up to their semicolon or closing block.
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using QWhale.Syntax.CodeCompletion;
using QWhale.Syntax.Lexer;

namespace QWhale.Syntax.Parsers
{
    public class CsParser : SyntaxParser
    {
        private const int stateNormal = 0;
        private const int stateComment = 1;

        private static readonly HashSet<string> keywords = new HashSet<string>((
            "abstract as base bool break byte case catch char checked class const continue decimal default delegate do double else enum " +
            "event explicit extern false finally fixed float for foreach goto if implicit in int interface internal is lock long namespace " +
            "new null object operator out override params partial private protected public readonly ref return sbyte sealed short sizeof " +
            "stackalloc static string struct switch this throw true try typeof uint ulong unchecked unsafe ushort using var virtual void " +
            "volatile while").Split(' '));
        private static readonly HashSet<string> builtInTypes = new HashSet<string>((
            "bool byte char decimal double float int long object sbyte short string uint ulong ushort var void").Split(' '));
        private static readonly HashSet<string> modifiers = new HashSet<string>((
            "public private protected internal static partial abstract sealed virtual override readonly const extern unsafe new volatile event delegate").Split(' '));
        private static readonly HashSet<string> parameterModifiers = new HashSet<string>("ref out in params this".Split(' '));
        private static readonly HashSet<string> continuations = new HashSet<string>("else catch finally while".Split(' '));

        public CsParser()
        {
            CaseSensitive = true;
            Options = SyntaxOptions.Completion | SyntaxOptions.AutoUpdate;
            CodeCompletionChars = new[] { '.' };
        }

        public override ICodeCompletionRepository CreateRepository()
        {
            return new CsRepository(CaseSensitive, SyntaxTree);
        }

        #region lexer

        protected override void InitLexer()
        {
            base.InitLexer();
            RegisterLexerProc(stateNormal, new LexerProc(LexOther));
            RegisterLexerProc(stateNormal, '!', '~', new LexerProc(LexSymbol));
            RegisterLexerProc(stateNormal, 'a', 'z', new LexerProc(LexIdentifier));
            RegisterLexerProc(stateNormal, 'A', 'Z', new LexerProc(LexIdentifier));
            RegisterLexerProc(stateNormal, '_', new LexerProc(LexIdentifier));
            RegisterLexerProc(stateNormal, '@', new LexerProc(LexIdentifier));
            RegisterLexerProc(stateNormal, '0', '9', new LexerProc(LexNumber));
            RegisterLexerProc(stateNormal, '"', new LexerProc(LexString));
            RegisterLexerProc(stateNormal, '\'', new LexerProc(LexString));
            RegisterLexerProc(stateNormal, '/', new LexerProc(LexSlash));
            RegisterLexerProc(stateNormal, '#', new LexerProc(LexDirective));
            RegisterLexerProc(stateComment, new LexerProc(LexCommentEnd));
        }

        protected override int GetLexerStyle(int token)
        {
            switch ((CsLexerToken)token)
            {
                case CsLexerToken.Whitespace: return (int)LexToken.WhiteSpace;
                case CsLexerToken.Comment: return (int)LexToken.Comment;
                case CsLexerToken.XmlComment: return (int)LexToken.XmlComment;
                case CsLexerToken.Directive: return (int)LexToken.Directive;
                case CsLexerToken.Identifier: return (int)LexToken.Identifier;
                case CsLexerToken.Resword: return (int)LexToken.Resword;
                case CsLexerToken.Number: return (int)LexToken.Number;
                case CsLexerToken.String: return (int)LexToken.String;
                default: return (int)LexToken.Symbol;
            }
        }

        private int LexOther()
        {
            if (char.IsWhiteSpace(CurChar()))
            {
                LexSpace();
                return (int)CsLexerToken.Whitespace;
            }
            if (char.IsLetter(CurChar()))
                return LexIdentifier();
            currentPos++;
            return (int)CsLexerToken.Symbol;
        }

        private int LexSymbol()
        {
            switch (source[currentPos++])
            {
                case '{': return (int)CsLexerToken.LeftBrace;
                case '}': return (int)CsLexerToken.RightBrace;
                case '(': return (int)CsLexerToken.LeftParen;
                case ')': return (int)CsLexerToken.RightParen;
                case ';': return (int)CsLexerToken.Semicolon;
                case ',': return (int)CsLexerToken.Comma;
                default: return (int)CsLexerToken.Symbol;
            }
        }

        private int LexIdentifier()
        {
            if (CurChar() == '@' && currentPos + 1 < source.Length && source[currentPos + 1] == '"')
            {
                currentPos += 2;
                while (currentPos < source.Length)
                {
                    if (source[currentPos++] != '"')
                        continue;
                    if (CurChar() != '"')
                        break;
                    currentPos++;
                }
                return (int)CsLexerToken.String;
            }
            int start = currentPos;
            currentPos++;
            while (currentPos < source.Length && (char.IsLetterOrDigit(source[currentPos]) || source[currentPos] == '_'))
                currentPos++;
            return keywords.Contains(source.Substring(start, currentPos - start)) ? (int)CsLexerToken.Resword : (int)CsLexerToken.Identifier;
        }

        private int LexNumber()
        {
            while (currentPos < source.Length && (char.IsLetterOrDigit(source[currentPos]) || source[currentPos] == '_'
                || (source[currentPos] == '.' && currentPos + 1 < source.Length && char.IsDigit(source[currentPos + 1]))))
                currentPos++;
            return (int)CsLexerToken.Number;
        }

        private int LexString()
        {
            char quote = source[currentPos++];
            while (currentPos < source.Length)
            {
                char ch = source[currentPos++];
                if (ch == '\\')
                    currentPos++;
                else if (ch == quote)
                    break;
            }
            return (int)CsLexerToken.String;
        }

        private int LexSlash()
        {
            char next = currentPos + 1 < source.Length ? source[currentPos + 1] : '\0';
            if (next == '/')
            {
                bool xml = currentPos + 2 < source.Length && source[currentPos + 2] == '/';
                currentPos = source.Length;
                return xml ? (int)CsLexerToken.XmlComment : (int)CsLexerToken.Comment;
            }
            if (next == '*')
            {
                currentPos += 2;
                State = stateComment;
                return LexCommentEnd();
            }
            currentPos++;
            return (int)CsLexerToken.Symbol;
        }

        private int LexCommentEnd()
        {
            int end = source.IndexOf("*/", currentPos, System.StringComparison.Ordinal);
            if (end < 0)
                currentPos = source.Length;
            else
            {
                currentPos = end + 2;
                State = stateNormal;
            }
            return (int)CsLexerToken.Comment;
        }

        private int LexDirective()
        {
            currentPos = source.Length;
            return (int)CsLexerToken.Directive;
        }

        #endregion lexer

        #region parser

        protected bool Expected(CsLexerToken token)
        {
            if (Token != (int)token)
                return false;
            MoveNext();
            return true;
        }

        protected override bool ParseUnit()
        {
            bool result = ParseDeclarations();
            while (!Eof)
            {
                // a stray closing brace at the top level
                MoveNext();
                result = false;
                if (!ParseDeclarations())
                    result = false;
            }
            SyntaxTree.Root.Range.EndPoint = prevPosition;
            if (!ClearStack())
                result = false;
            if (!FixupRegions(SyntaxTree.Root))
                result = false;
            return result;
        }

        // Namespace or type members up to a closing brace or the end of the text.
        private bool ParseDeclarations()
        {
            bool result = true;
            while (!Eof && Token != (int)CsLexerToken.RightBrace)
                if (!ParseDeclaration())
                    result = false;
            return result;
        }

        private bool ParseDeclaration()
        {
            Point pos = TokenPosition;
            if (TokenString == "using")
            {
                SkipStatement();
                return true;
            }
            if (Expected(CsLexerToken.Semicolon))
                return true;
            if (TokenString == "[")
            {
                SkipBalanced("[", "]");
                return true;
            }
            if (TokenString == "namespace")
            {
                MoveNext();
                return ParseContainer(pos, NetNodeType.Namespace, ReadQualifiedName(), null);
            }
            SyntaxAttributes specifiers = new SyntaxAttributes();
            while ((Token == (int)CsLexerToken.Resword && modifiers.Contains(TokenString))
                || (TokenString == "async" && NextTokenIs(CsLexerToken.Identifier)))
            {
                specifiers.Add(new SyntaxAttribute(TokenPosition, NetNodeType.ClassSpecifier.ToString(), TokenString));
                MoveNext();
            }
            string kind = TokenString;
            if (kind == "class" || kind == "struct" || kind == "interface" || kind == "enum")
            {
                MoveNext();
                string name = Token == (int)CsLexerToken.Identifier ? TokenString : null;
                while (!Eof && Token != (int)CsLexerToken.LeftBrace && Token != (int)CsLexerToken.Semicolon)
                    MoveNext();
                if (kind != "enum")
                    return ParseContainer(pos, NetNodeType.Class, name, specifiers);
                ISyntaxNode node = NewNode(pos, NetNodeType.Class, name, specifiers, null);
                bool result = Token == (int)CsLexerToken.LeftBrace && SkipBalanced("{", "}");
                node.Range.EndPoint = prevPosition;
                return result;
            }
            return ParseMember(pos, specifiers);
        }

        private ISyntaxNode NewNode(Point pos, NetNodeType type, string name, ISyntaxAttributes specifiers, string typeName)
        {
            ISyntaxNode node = new SyntaxNode(pos, string.Empty, (int)type, SyntaxNodeOptions.Outline | SyntaxNodeOptions.Indentation);
            node.Name = name;
            if (specifiers != null)
                node.AddAttributes(specifiers);
            if (typeName != null)
                node.AddAttribute(new SyntaxAttribute(pos, NetNodeType.TypeName.ToString(), typeName));
            AddNode(node);
            return node;
        }

        private bool ParseContainer(Point pos, NetNodeType type, string name, ISyntaxAttributes specifiers)
        {
            ISyntaxNode node = NewNode(pos, type, name, specifiers, null);
            bool result = name != null && Expected(CsLexerToken.LeftBrace);
            if (result)
            {
                SyntaxTree.Push(node);
                try
                {
                    result = ParseDeclarations();
                }
                finally
                {
                    SyntaxTree.Pop();
                }
                if (!Expected(CsLexerToken.RightBrace))
                    result = false;
            }
            node.Range.EndPoint = prevPosition;
            return result;
        }

        private bool ParseMember(Point pos, ISyntaxAttributes specifiers)
        {
            string type = ReadTypeName();
            if (type == null)
            {
                MoveNext();
                return false;
            }
            string name;
            if (Token == (int)CsLexerToken.LeftParen)
            {
                // a constructor
                name = type;
                type = null;
            }
            else if ((name = ReadQualifiedName()) == null)
            {
                SkipMember();
                return false;
            }
            if (TokenString == "<")
                SkipBalanced("<", ">");

            bool result = true;
            ISyntaxNode node;
            if (Token == (int)CsLexerToken.LeftParen)
            {
                node = NewNode(pos, NetNodeType.Method, name, specifiers, type);
                SyntaxTree.Push(node);
                try
                {
                    result = ParseParameterListDeclaration();
                    while (!Eof && Token != (int)CsLexerToken.LeftBrace && Token != (int)CsLexerToken.Semicolon && TokenString != "=")
                        MoveNext();
                    if (TokenString == "=")
                        SkipStatement();
                    else if (!ParseMethodBody())
                        result = false;
                }
                finally
                {
                    SyntaxTree.Pop();
                }
            }
            else if (Token == (int)CsLexerToken.LeftBrace || TokenString == "=" && NextTokenString() == ">")
            {
                node = NewNode(pos, NetNodeType.Property, name, specifiers, type);
                if (Token == (int)CsLexerToken.LeftBrace)
                    result = SkipBalanced("{", "}");
                if (TokenString == "=")
                    SkipStatement();
            }
            else
            {
                while (true)
                {
                    node = NewNode(pos, NetNodeType.Field, name, specifiers, type);
                    if (TokenString == "=")
                        SkipExpression();
                    node.Range.EndPoint = prevPosition;
                    if (!Expected(CsLexerToken.Comma))
                        break;
                    pos = TokenPosition;
                    if ((name = ReadQualifiedName()) == null)
                        break;
                }
                if (!Expected(CsLexerToken.Semicolon))
                    result = false;
            }
            node.Range.EndPoint = prevPosition;
            return result;
        }

        protected virtual bool ParseParameterListDeclaration()
        {
            ISyntaxNode parameters = new SyntaxNode(TokenPosition, string.Empty, (int)NetNodeType.Parameters);
            AddNode(parameters);
            if (!Expected(CsLexerToken.LeftParen))
            {
                parameters.Range.EndPoint = prevPosition;
                return false;
            }
            bool result = true;
            SyntaxTree.Push(parameters);
            try
            {
                while (!Eof && Token != (int)CsLexerToken.RightParen && Token != (int)CsLexerToken.LeftBrace && Token != (int)CsLexerToken.Semicolon)
                {
                    int before = TokenIndex;
                    Point pos = TokenPosition;
                    if (TokenString == "[")
                        SkipBalanced("[", "]");
                    while (Token == (int)CsLexerToken.Resword && parameterModifiers.Contains(TokenString))
                        MoveNext();
                    string type = ReadTypeName();
                    if (type != null && Token == (int)CsLexerToken.Identifier)
                    {
                        ISyntaxNode parameter = new SyntaxNode(pos, string.Empty, (int)NetNodeType.Parameter, SyntaxNodeOptions.None);
                        parameter.Name = TokenString;
                        parameter.AddAttribute(new SyntaxAttribute(pos, NetNodeType.TypeName.ToString(), type));
                        AddNode(parameter);
                        MoveNext();
                        parameter.Range.EndPoint = prevPosition;
                    }
                    else
                        result = false;
                    SkipExpression();
                    if (!Expected(CsLexerToken.Comma) && TokenIndex == before)
                        MoveNext();
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }
            if (!Expected(CsLexerToken.RightParen))
                result = false;
            parameters.Range.EndPoint = prevPosition;
            return result;
        }

        protected virtual bool ParseMethodBody()
        {
            if (Expected(CsLexerToken.Semicolon))
                return true;
            return ParseBlockStatement();
        }

        protected bool ParseBlockStatement()
        {
            ISyntaxNode node;
            return ParseBlockStatement(null, SyntaxNodeOptions.Outline | SyntaxNodeOptions.Indentation, out node);
        }

        protected virtual bool ParseBlockStatement(ISyntaxAttributes attrs, SyntaxNodeOptions options, out ISyntaxNode node)
        {
            node = new SyntaxNode(TokenPosition, string.Empty, (int)NetNodeType.BlockStatement, options);
            AddNode(node);
            if (attrs != null)
                node.AddAttributes(attrs);
            bool result;
            SyntaxTree.Push(node);
            try
            {
                result = ParseBlock();
            }
            finally
            {
                SyntaxTree.Pop();
            }
            node.Range.EndPoint = prevPosition;
            return result;
        }

        protected virtual bool ParseBlock()
        {
            Point pos = TokenPosition;
            if (!Expected(CsLexerToken.LeftBrace))
                return false;
            AddAttribute(new SyntaxAttribute(pos, SyntaxConsts.BlockScope, null));
            AddAttribute(new SyntaxAttribute(pos, SyntaxConsts.DefinitionScope, null));
            bool result = ParseStatementList();
            if (!Expected(CsLexerToken.RightBrace))
                return false;
            AddAttribute(new SyntaxAttribute(prevPosition, SyntaxConsts.DefinitionScopeEnd, null));
            return result;
        }

        protected bool ParseStatementList()
        {
            bool result = true;
            while (!Eof && Token != (int)CsLexerToken.RightBrace)
                if (!ParseStatement())
                    result = false;
            return result;
        }

        // One statement: a block, or a local declaration or other statement up to its semicolon, or up to
        // the end of a block that closes it (if, for, while, try ... with their else, catch and finally).
        private bool ParseStatement()
        {
            if (Token == (int)CsLexerToken.LeftBrace)
                return ParseBlockStatement();
            if (Expected(CsLexerToken.Semicolon))
                return true;
            ParseLocalDeclaration();
            bool result = true;
            int depth = 0;
            while (!Eof)
            {
                if (Token == (int)CsLexerToken.RightBrace)
                    return false;
                if (Token == (int)CsLexerToken.LeftBrace)
                {
                    if (!ParseBlockStatement())
                        result = false;
                    if (depth <= 0 && !continuations.Contains(TokenString))
                        return result;
                    continue;
                }
                if (Token == (int)CsLexerToken.Semicolon && depth <= 0)
                {
                    MoveNext();
                    return result;
                }
                if (Token == (int)CsLexerToken.LeftParen || TokenString == "[")
                    depth++;
                else if (Token == (int)CsLexerToken.RightParen || TokenString == "]")
                    depth--;
                MoveNext();
            }
            return false;
        }

        // "Type name = ...", "Type name;" or "Type a, b;" at the start of a statement adds local variables.
        private void ParseLocalDeclaration()
        {
            int mark = TokenIndex;
            Point pos = TokenPosition;
            string type = ReadTypeName();
            if (type == null || Token != (int)CsLexerToken.Identifier
                || (NextTokenString() != "=" && NextTokenString() != ";" && NextTokenString() != ","))
            {
                TokenIndex = mark;
                return;
            }
            while (Token == (int)CsLexerToken.Identifier)
            {
                ISyntaxNode node = new SyntaxNode(pos, string.Empty, (int)NetNodeType.LocalVariable, SyntaxNodeOptions.None);
                node.Name = TokenString;
                node.AddAttribute(new SyntaxAttribute(pos, NetNodeType.TypeName.ToString(), type));
                AddNode(node);
                MoveNext();
                SkipExpression();
                node.Range.EndPoint = prevPosition;
                if (!Expected(CsLexerToken.Comma))
                    break;
                pos = TokenPosition;
            }
        }

        private string NextTokenString()
        {
            int mark = TokenIndex;
            MoveNext();
            string next = TokenString;
            TokenIndex = mark;
            return next;
        }

        // A type such as int, string[], List<int> or System.IO.Stream; null, with nothing read, if there is none.
        private string ReadTypeName()
        {
            if (!(Token == (int)CsLexerToken.Identifier || (Token == (int)CsLexerToken.Resword && builtInTypes.Contains(TokenString))))
                return null;
            StringBuilder type = new StringBuilder(TokenString);
            MoveNext();
            while (!Eof)
            {
                if (TokenString == "." && NextTokenIs(CsLexerToken.Identifier))
                {
                    MoveNext();
                    type.Append('.').Append(TokenString);
                    MoveNext();
                }
                else if (TokenString == "<")
                {
                    int depth = 0;
                    do
                    {
                        if (TokenString == "<")
                            depth++;
                        else if (TokenString == ">")
                            depth--;
                        type.Append(TokenString);
                        MoveNext();
                    }
                    while (depth > 0 && !Eof && Token != (int)CsLexerToken.Semicolon && Token != (int)CsLexerToken.LeftBrace);
                }
                else if (TokenString == "[" && (NextTokenString() == "]" || NextTokenString() == ","))
                {
                    while (!Eof && TokenString != "]")
                    {
                        type.Append(TokenString);
                        MoveNext();
                    }
                    type.Append(']');
                    MoveNext();
                }
                else if ((TokenString == "?" || TokenString == "*") && NextTokenIs(CsLexerToken.Identifier))
                {
                    type.Append(TokenString);
                    MoveNext();
                }
                else
                    break;
            }
            return type.ToString();
        }

        private bool NextTokenIs(CsLexerToken token)
        {
            int mark = TokenIndex;
            MoveNext();
            bool result = Token == (int)token;
            TokenIndex = mark;
            return result;
        }

        // A name such as Name, System.IO or IList.Count; null if the token is no identifier.
        private string ReadQualifiedName()
        {
            if (Token != (int)CsLexerToken.Identifier)
                return null;
            StringBuilder name = new StringBuilder(TokenString);
            MoveNext();
            while (TokenString == "." && NextTokenIs(CsLexerToken.Identifier))
            {
                MoveNext();
                name.Append('.').Append(TokenString);
                MoveNext();
            }
            return name.ToString();
        }

        // Skips an initializer or default value up to a comma, semicolon or closing bracket outside brackets.
        private void SkipExpression()
        {
            int depth = 0;
            while (!Eof)
            {
                if (depth == 0 && (Token == (int)CsLexerToken.Comma || Token == (int)CsLexerToken.Semicolon
                    || Token == (int)CsLexerToken.RightParen || Token == (int)CsLexerToken.RightBrace || TokenString == "]"))
                    return;
                if (Token == (int)CsLexerToken.LeftParen || Token == (int)CsLexerToken.LeftBrace || TokenString == "[")
                    depth++;
                else if (Token == (int)CsLexerToken.RightParen || Token == (int)CsLexerToken.RightBrace || TokenString == "]")
                    depth--;
                MoveNext();
            }
        }

        // Skips up to and with the next semicolon outside brackets.
        private void SkipStatement()
        {
            SkipExpression();
            while (!Eof && Token != (int)CsLexerToken.RightBrace && !Expected(CsLexerToken.Semicolon))
            {
                MoveNext();
                SkipExpression();
            }
        }

        // Skips a member that couldn't be read: up to its semicolon, or through its body.
        private void SkipMember()
        {
            while (!Eof && Token != (int)CsLexerToken.RightBrace)
            {
                if (Token == (int)CsLexerToken.LeftBrace)
                {
                    SkipBalanced("{", "}");
                    return;
                }
                if (Expected(CsLexerToken.Semicolon))
                    return;
                MoveNext();
            }
        }

        // Skips from an opening bracket through its closing one; false if the text ends first.
        private bool SkipBalanced(string open, string close)
        {
            int depth = 0;
            while (!Eof)
            {
                if (TokenString == open)
                    depth++;
                else if (TokenString == close)
                    depth--;
                MoveNext();
                if (depth <= 0)
                    return true;
            }
            return false;
        }

        #endregion parser
    }
}
