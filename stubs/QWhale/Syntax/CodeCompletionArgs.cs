// Stand-in for QWhale.Syntax.CodeCompletionArgs of the commercial Quantum Whale Editor.NET (QWhale).
using System;
using System.Drawing;
using QWhale.Syntax.CodeCompletion;
using QWhale.Syntax.Lexer;

namespace QWhale.Syntax
{
    public class CodeCompletionArgs : EventArgs
    {
        public CodeCompletionType CompletionType { get; set; }
        public char KeyChar { get; set; }
        public ICodeCompletionProvider Provider { get; set; }
        public bool NeedShow { get; set; }
        public Point DisplayPosition { get; set; }
        public Point StartPosition { get; set; }
        public Point EndPosition { get; set; }
        public ILexer Lexer { get; set; }
    }
}
