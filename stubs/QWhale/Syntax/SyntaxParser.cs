// Stand-in for QWhale.Syntax.SyntaxParser of the commercial Quantum Whale Editor.NET (QWhale). The lexer runs
// the procedure registered for the current state and character; ReparseText lexes Strings into a token stream
// (white space, comments and directives left out) and calls ParseUnit, which builds SyntaxTree. Code
// completion asks CompletionRepository for the names that fit the text before the caret.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using QWhale.Common;
using QWhale.Syntax.CodeCompletion;
using QWhale.Syntax.Lexer;

namespace QWhale.Syntax
{
    public class SyntaxParser : ILexer
    {
        private struct LexedToken
        {
            public int Id;
            public Point Position;
            public string Text;
        }

        private struct Style
        {
            public string Name;
            public Color ForeColor;
            public Color BackColor;
            public FontStyle FontStyle;
            public bool PlainText;
        }

        private readonly Dictionary<int, LexerProc[]> charProcs = new Dictionary<int, LexerProc[]>();
        private readonly Dictionary<int, LexerProc> defaultProcs = new Dictionary<int, LexerProc>();
        private readonly List<Style> styles = new List<Style>();
        private readonly List<LexedToken> tokens = new List<LexedToken>();
        private readonly List<LexedToken> directives = new List<LexedToken>();
        private readonly SyntaxTree syntaxTree = new SyntaxTree();
        private ICodeCompletionRepository repository;
        private int tokenIndex;

        protected string source = string.Empty;
        protected int currentPos;
        protected Point prevPosition;

        public SyntaxParser()
        {
            Strings = new StringList();
            CodeCompletionChars = new char[0];
            InitStyles();
            InitLexer();
        }

        public int State { get; set; }
        public SyntaxOptions Options { get; set; }
        public StringList Strings { get; set; }
        public bool CaseSensitive { get; set; }
        public char[] CodeCompletionChars { get; set; }

        public ISyntaxTree SyntaxTree
        {
            get { return syntaxTree; }
        }

        public ICodeCompletionRepository CompletionRepository
        {
            get { return repository ?? (repository = CreateRepository()); }
        }

        protected int Token
        {
            get { return tokenIndex < tokens.Count ? tokens[tokenIndex].Id : -1; }
        }

        protected Point TokenPosition
        {
            get
            {
                if (tokenIndex < tokens.Count)
                    return tokens[tokenIndex].Position;
                int last = Strings.Count - 1;
                return last < 0 ? Point.Empty : new Point((Strings[last] ?? string.Empty).Length, last);
            }
        }

        protected string TokenString
        {
            get { return tokenIndex < tokens.Count ? tokens[tokenIndex].Text : string.Empty; }
        }

        protected bool Eof
        {
            get { return tokenIndex >= tokens.Count; }
        }

        // Moves back or forth in the token stream, for look-ahead.
        protected int TokenIndex
        {
            get { return tokenIndex; }
            set
            {
                tokenIndex = Math.Max(0, Math.Min(value, tokens.Count));
                prevPosition = tokenIndex > 0 ? EndOf(tokens[tokenIndex - 1]) : Point.Empty;
            }
        }

        public virtual ICodeCompletionRepository CreateRepository()
        {
            return null;
        }

        public void RegisterAssembly(Assembly assembly)
        {
            CompletionRepository?.RegisterAssembly(assembly);
        }

        protected virtual void InitStyles()
        {
            AddStyle(StringConsts.IdentsInternalName, Color.Black);
            AddStyle(StringConsts.NumbersInternalName, SyntaxConsts.DefaultNumbersForeColor);
            AddStyle(StringConsts.ReswordsInternalName, SyntaxConsts.DefaultReswordForeColor);
            AddStyle(StringConsts.CommentsInternalName, SyntaxConsts.DefaultCommentsForeColor, FontStyle.Regular, true);
            AddStyle(StringConsts.XMLCommentsInternalName, SyntaxConsts.DefaultXmlCommentsForeColor, FontStyle.Regular, false);
            AddStyle(StringConsts.SymbolsInternalName, Color.Black);
            AddStyle(StringConsts.WhiteSpaceInternalName, Color.Empty);
            AddStyle(StringConsts.StringsInternalName, SyntaxConsts.DefaultStringsForeColor, FontStyle.Regular, true);
            AddStyle(StringConsts.DirectivesInternalName, SyntaxConsts.DefaultDirectivesForeColor);
            AddStyle(StringConsts.HTMLParamsInternalName, SyntaxConsts.DefaultHtmlParamsForeColor);
            AddStyle(StringConsts.SyntaxErrorsInternalName, SyntaxConsts.DefaultSyntaxErrorsForeColor);
            AddStyle(StringConsts.CodeSnippetsInternalName, Color.Black, SyntaxConsts.DefaultCodeSnippetBackColor, FontStyle.Regular, false);
        }

        protected int AddStyle(string name, Color foreColor)
        {
            return AddStyle(name, foreColor, Color.Empty, FontStyle.Regular, false);
        }

        protected int AddStyle(string name, Color foreColor, FontStyle fontStyle, bool plainText)
        {
            return AddStyle(name, foreColor, Color.Empty, fontStyle, plainText);
        }

        protected int AddStyle(string name, Color foreColor, Color backColor, FontStyle fontStyle, bool plainText)
        {
            styles.Add(new Style { Name = name, ForeColor = foreColor, BackColor = backColor, FontStyle = fontStyle, PlainText = plainText });
            return styles.Count - 1;
        }

        protected virtual void InitLexer()
        {
            charProcs.Clear();
            defaultProcs.Clear();
        }

        // The procedure for every character of the state that has none of its own.
        protected void RegisterLexerProc(int state, LexerProc proc)
        {
            defaultProcs[state] = proc;
        }

        protected void RegisterLexerProc(int state, char ch, LexerProc proc)
        {
            RegisterLexerProc(state, ch, ch, proc);
        }

        protected void RegisterLexerProc(int state, char first, char last, LexerProc proc)
        {
            if (!charProcs.TryGetValue(state, out LexerProc[] table))
                charProcs[state] = table = new LexerProc[256];
            for (int ch = first; ch <= last && ch < table.Length; ch++)
                table[ch] = proc;
        }

        protected virtual int GetLexerStyle(int token)
        {
            return (int)LexToken.WhiteSpace;
        }

        protected char CurChar()
        {
            return currentPos < source.Length ? source[currentPos] : '\0';
        }

        protected void LexSpace()
        {
            while (currentPos < source.Length && char.IsWhiteSpace(source[currentPos]))
                currentPos++;
        }

        // Lexes one token at currentPos; a procedure that doesn't move on is moved on by one character.
        private int LexNext()
        {
            int start = currentPos;
            char ch = source[currentPos];
            LexerProc proc = null;
            if (charProcs.TryGetValue(State, out LexerProc[] table) && ch < table.Length)
                proc = table[ch];
            if (proc == null)
                defaultProcs.TryGetValue(State, out proc);
            int token = proc != null ? proc() : -1;
            if (currentPos <= start)
                currentPos = start + 1;
            if (currentPos > source.Length)
                currentPos = source.Length;
            return token;
        }

        // Gives each character of text its style number and returns the state at the end of the line.
        public int ParseText(int state, string text, ref short[] colorData)
        {
            State = state;
            source = text ?? string.Empty;
            currentPos = 0;
            if (colorData == null || colorData.Length < source.Length)
                Array.Resize(ref colorData, source.Length);
            while (currentPos < source.Length)
            {
                int start = currentPos;
                short style = (short)GetLexerStyle(LexNext());
                for (int i = start; i < currentPos; i++)
                    colorData[i] = style;
            }
            return State;
        }

        public virtual void ReparseText()
        {
            tokens.Clear();
            directives.Clear();
            State = 0;
            for (int line = 0; line < Strings.Count; line++)
            {
                source = Strings[line] ?? string.Empty;
                currentPos = 0;
                while (currentPos < source.Length)
                {
                    int start = currentPos;
                    int id = LexNext();
                    LexedToken token = new LexedToken { Id = id, Position = new Point(start, line), Text = source.Substring(start, currentPos - start) };
                    switch ((LexToken)GetLexerStyle(id))
                    {
                        case LexToken.WhiteSpace:
                        case LexToken.Comment:
                        case LexToken.XmlComment:
                            break;
                        case LexToken.Directive:
                            directives.Add(token);
                            break;
                        default:
                            tokens.Add(token);
                            break;
                    }
                }
            }
            syntaxTree.Clear();
            TokenIndex = 0;
            ParseUnit();
        }

        // Reads the text again with the line at position replaced by text.
        public virtual bool ReparseBlock(ref Point position, string text, out ISyntaxNode node, CodeCompletionType completionType)
        {
            if (text != null && position.Y >= 0 && position.Y < Strings.Count)
                Strings[position.Y] = text;
            ReparseText();
            node = GetNodeAt(position);
            return node != null;
        }

        protected virtual bool ParseUnit()
        {
            while (!Eof)
                MoveNext();
            SyntaxTree.Root.Range.EndPoint = prevPosition;
            return FixupRegions(SyntaxTree.Root);
        }

        protected void MoveNext()
        {
            if (Eof)
                return;
            prevPosition = EndOf(tokens[tokenIndex]);
            tokenIndex++;
        }

        private static Point EndOf(LexedToken token)
        {
            return new Point(token.Position.X + token.Text.Length, token.Position.Y);
        }

        protected void AddNode(ISyntaxNode node)
        {
            SyntaxTree.Current.Nodes.Add(node);
        }

        protected void AddAttribute(ISyntaxAttribute attribute)
        {
            SyntaxTree.Current.AddAttribute(attribute);
        }

        // Pops whatever is still pushed; true when nothing was.
        protected bool ClearStack()
        {
            bool balanced = SyntaxTree.Current == SyntaxTree.Root;
            while (SyntaxTree.Current != SyntaxTree.Root)
                SyntaxTree.Pop();
            return balanced;
        }

        // Adds a region node to node for each #region ... #endregion pair; false when they don't pair up.
        protected bool FixupRegions(ISyntaxNode node)
        {
            Stack<ISyntaxNode> open = new Stack<ISyntaxNode>();
            bool result = true;
            foreach (LexedToken directive in directives)
            {
                string text = directive.Text.TrimStart('#', ' ', '\t');
                if (text.StartsWith("endregion", StringComparison.Ordinal))
                {
                    if (open.Count == 0)
                    {
                        result = false;
                        continue;
                    }
                    ISyntaxNode region = open.Pop();
                    region.Range.EndPoint = EndOf(directive);
                    node.Nodes.Add(region);
                }
                else if (text.StartsWith("region", StringComparison.Ordinal))
                {
                    ISyntaxNode region = new SyntaxNode(directive.Position, directive.Text, (int)SyntaxNodeType.Region, SyntaxNodeOptions.Outline);
                    region.Name = text.Substring(6).Trim();
                    open.Push(region);
                }
            }
            return result && open.Count == 0;
        }

        // The deepest node whose range holds position, or null when the root's doesn't.
        public ISyntaxNode GetNodeAt(Point position)
        {
            ISyntaxNode node = SyntaxTree.Root;
            if (!Holds(node, position))
                return null;
            for (bool deeper = true; deeper;)
            {
                deeper = false;
                foreach (ISyntaxNode child in node.Nodes)
                {
                    if (Holds(child, position))
                    {
                        node = child;
                        deeper = true;
                        break;
                    }
                }
            }
            return node;
        }

        private static int Compare(Point a, Point b)
        {
            return a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X);
        }

        private static bool Holds(ISyntaxNode node, Point position)
        {
            return Compare(node.Range.StartPoint, position) <= 0 && Compare(position, node.Range.EndPoint) <= 0;
        }

        // The indentation of line index: 4 for each indenting node that opened on an earlier line and is
        // still open; -1 when there is nothing to go by.
        protected virtual int GetSmartIndent(ISyntaxNodes nodes, int index, bool autoIndent)
        {
            if (!autoIndent || nodes == null)
                return -1;
            int level = 0;
            for (ISyntaxNodes current = nodes; current != null;)
            {
                ISyntaxNodes inner = null;
                foreach (ISyntaxNode node in current)
                {
                    if (node.Range.StartPoint.Y < index && node.Range.EndPoint.Y >= index)
                    {
                        if ((node.Options & SyntaxNodeOptions.Indentation) != 0)
                            level++;
                        inner = node.Nodes;
                        break;
                    }
                }
                current = inner;
            }
            return level * 4;
        }

        // Fills e.Provider with the names that may follow the text before position (text is that line).
        public virtual void CodeCompletion(string text, short[] colorData, Point position, CodeCompletionArgs e)
        {
            ICodeCompletionRepository repo = CompletionRepository;
            if (repo == null || e == null)
                return;
            string line = text ?? string.Empty;
            int end = Math.Max(0, Math.Min(position.X, line.Length));
            int start = end;
            while (start > 0 && IsIdentChar(line[start - 1]))
                start--;
            string qualifier = null;
            if (start > 0 && line[start - 1] == '.')
            {
                int from = start - 1;
                while (from > 0 && (IsIdentChar(line[from - 1]) || line[from - 1] == '.'))
                    from--;
                qualifier = line.Substring(from, start - 1 - from);
            }
            ListMembers members = new ListMembers();
            repo.FillMembers(members, qualifier);
            e.StartPosition = new Point(start, position.Y);
            e.EndPosition = new Point(end, position.Y);
            if (e.Lexer == null)
                e.Lexer = this;
            e.Provider = members;
        }

        private static bool IsIdentChar(char ch)
        {
            return char.IsLetterOrDigit(ch) || ch == '_';
        }
    }
}
