// Stand-in for QWhale.Syntax.SyntaxTree of the commercial Quantum Whale Editor.NET (QWhale): the root node and
// the stack of nodes that the parser is inside; Current is the top of the stack, or the root.
using System.Collections.Generic;
using System.Drawing;

namespace QWhale.Syntax
{
    public class SyntaxTree : ISyntaxTree
    {
        private readonly Stack<ISyntaxNode> stack = new Stack<ISyntaxNode>();

        public SyntaxTree()
        {
            Clear();
        }

        public ISyntaxNode Root { get; private set; }

        public ISyntaxNode Current
        {
            get { return stack.Count > 0 ? stack.Peek() : Root; }
        }

        public void Push(ISyntaxNode node)
        {
            stack.Push(node);
        }

        public ISyntaxNode Pop()
        {
            return stack.Pop();
        }

        public void Clear()
        {
            stack.Clear();
            Root = new SyntaxNode(Point.Empty, string.Empty, (int)SyntaxNodeType.Unit);
        }
    }
}
