// Stand-in for QWhale.Syntax.SyntaxNode of the commercial Quantum Whale Editor.NET (QWhale): a node of the
// syntax tree; its range starts at its position.
using System.Drawing;

namespace QWhale.Syntax
{
    public class SyntaxNode : ISyntaxNode
    {
        public SyntaxNode(Point position, string text, int nodeType)
            : this(position, text, nodeType, SyntaxNodeOptions.None)
        {
        }

        public SyntaxNode(Point position, string text, int nodeType, SyntaxNodeOptions options)
        {
            Range = new SyntaxRange { StartPoint = position, EndPoint = position };
            Text = text;
            NodeType = nodeType;
            Options = options;
            Nodes = new SyntaxNodes();
            Attributes = new SyntaxAttributes();
        }

        public string Name { get; set; }
        public string Text { get; }
        public int NodeType { get; set; }
        public SyntaxNodeOptions Options { get; set; }
        public SyntaxRange Range { get; }
        public ISyntaxNodes Nodes { get; }
        public ISyntaxAttributes Attributes { get; }

        public Point Position
        {
            get { return Range.StartPoint; }
            set { Range.StartPoint = value; }
        }

        public void AddAttribute(ISyntaxAttribute attribute)
        {
            Attributes.Add(attribute);
        }

        public void AddAttributes(ISyntaxAttributes attributes)
        {
            foreach (ISyntaxAttribute attribute in attributes)
                Attributes.Add(attribute);
        }

        public ISyntaxAttribute FindAttribute(string name)
        {
            foreach (ISyntaxAttribute attribute in Attributes)
                if (attribute.Name == name)
                    return attribute;
            return null;
        }
    }
}
