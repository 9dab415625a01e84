/*
 * A C# parser for a bare method body. ParseUnit builds a namespace, a partial class and a method
 * as synthetic syntax nodes, using names and parameters given to the constructor, then parses the
 * user's text as that method's block. Each push onto the tree stack is paired with a pop in a
 * finally block, so the stack stays balanced when parsing fails. A reparse request always re-reads
 * the whole text.
 */
using System;
using System.Drawing;
using QWhale.Syntax;
using QWhale.Syntax.CodeCompletion;
using QWhale.Syntax.Parsers;

namespace ScanToPDFUI.WinForms.Controls
{
    public class CsMethodBodyParser : CsParser
    {
        private String namespaceName = string.Empty;
        private String className = string.Empty;
        private String methodName = string.Empty;
        /// <summary>
        /// Parameters arrive as semicolon-separated "type name" pairs, for example "int a; string
        /// b".
        /// </summary>
        private String methodParameters = string.Empty;

        public CsMethodBodyParser(String namespaceName, String className, String methodName, String methodParameters)
        {
            this.namespaceName = namespaceName;
            this.className = className;
            this.methodName = methodName;
            this.methodParameters = methodParameters;

            // XOR toggles SkipUnknownDirectives relative to the base constructor's setting rather
            // than forcing it on.
            this.Options ^= SyntaxOptions.SkipUnknownDirectives;
        }

        /// <summary>
        /// 名前空間と、クラスの定義を作成する。
        /// 名前空間とクラスは、呼び出し元で指定する。
        /// </summary>
        protected Boolean ParseEmptyClass()
        {
            Boolean result = true;

            // The wrappers have no place in the text, so they start at (-1, -1).
            Point pos = new Point(-1, -1);
            ISyntaxNode namespaceNode = new SyntaxNode(pos, TokenString, (int)NetNodeType.Namespace, SyntaxNodeOptions.LookAhead);
            namespaceNode.Name = namespaceName;
            namespaceNode.Options |= SyntaxNodeOptions.Persistent;

            ISyntaxNode classNode = new SyntaxNode(pos, TokenString, (int)NetNodeType.Class, SyntaxNodeOptions.LookAhead);
            classNode.Name = className;
            classNode.Options |= SyntaxNodeOptions.Persistent;
            classNode.AddAttribute(new SyntaxAttribute(TokenPosition, NetNodeType.ClassSpecifier.ToString(), "partial"));

            // no compilation unit
            AddNode(namespaceNode);
            // The namespace is pushed before the class is added, which makes the class its child.
            // The nested finally blocks pop both nodes even if method parsing throws.
            SyntaxTree.Push(namespaceNode);
            try
            {
                AddNode(classNode);
                SyntaxTree.Push(classNode);
                try
                {
                    if (!ParseEmptyMethod())
                        result = false;
                }
                finally
                {
                    SyntaxTree.Pop();
                }

                // Each wrapper ends one line below the token where the inner parse stopped, so it
                // encloses the whole body.
                classNode.Range.EndPoint = new Point(TokenPosition.X, TokenPosition.Y + 1);
            }
            finally
            {
                SyntaxTree.Pop();
            }

            namespaceNode.Range.EndPoint = new Point(TokenPosition.X, TokenPosition.Y + 1);

            return result;
        }

        /// <summary>
        /// 個々の引数を解釈する。
        /// </summary>
        private Boolean ParseParameterDeclaration(string parameter)
        {
            string tmp = parameter.Trim();
            // The text before the first space is the type, and the trimmed rest is the name: " int
            // count " gives type "int" and name "count". An entry with no space, including an
            // empty one, returns false and adds no node.
            int pos = tmp.IndexOf(' ');

            Boolean result = true;
            ISyntaxNode parameterNode = new SyntaxNode(new Point(-1, -1), string.Empty, (int)NetNodeType.Parameter, SyntaxNodeOptions.Persistent);
            if (pos >= 0)
            {
                string type = tmp.Substring(0, pos).Trim();
                string paraName = tmp.Substring(pos).Trim();

                parameterNode.Name = paraName;
                parameterNode.AddAttribute(new SyntaxAttribute(new Point(-1, -1), NetNodeType.TypeName.ToString(), type));

                AddNode(parameterNode);
            }
            else
            {
                result = false;
            }

            parameterNode.Range.EndPoint = new Point(-1, -1);

            return result;
        }

        protected override bool ParseParameterListDeclaration()
        {
            Boolean result = true;
            ISyntaxNode parametersNode = new SyntaxNode(new Point(-1, -1), String.Empty, (int)NetNodeType.Parameters);
            AddNode(parametersNode);
            SyntaxTree.Push(parametersNode);
            try
            {
                // "int a;string b" splits into two entries. An empty string gives one empty entry,
                // which adds nothing. Entry results are not checked, so this always returns true.
                String[] args = methodParameters.Split(';');
                for (int i = 0; i < args.Length; i++)
                {
                    ParseParameterDeclaration(args[i]);
                }
            }
            finally
            {
                SyntaxTree.Pop();
            }

            parametersNode.Range.EndPoint = new Point(-1, -1);

            return result;
        }

        /// <summary>
        /// メソッドの定義を作成する。
        /// メソッド名や引数は、呼び出し元で指定する。
        /// </summary>
        protected Boolean ParseEmptyMethod()
        {
            Boolean result = true;

            ISyntaxNode methodNode = new SyntaxNode(TokenPosition, String.Empty, (int)NetNodeType.Method, SyntaxNodeOptions.LookAhead);
            methodNode.Name = methodName;
            methodNode.Options |= SyntaxNodeOptions.Outline | SyntaxNodeOptions.Indentation | SyntaxNodeOptions.Persistent;

            AddNode(methodNode);

            SyntaxTree.Push(methodNode);
            try
            {
                // Parameters are added before the body. A failure in either step only clears the
                // result; parsing goes on.
                if (!ParseParameterListDeclaration())
                    result = false;

                if (!ParseMethodBody())
                    result = false;
            }
            finally
            {
                SyntaxTree.Pop();
            }

            methodNode.Range.EndPoint = new Point(TokenPosition.X, TokenPosition.Y + 1);

            return result;
        }

        protected override Boolean ParseMethodBody()
        {
            Boolean result = true;
            if (!ParseBlockStatement())
                result = false;

            return result;
        }

        /// <summary>
        /// Ignores text and completionType and reparses everything. Returns true only if a node
        /// exists at position, which is left unchanged.
        /// </summary>
        public override Boolean ReparseBlock(ref Point position, String text, out ISyntaxNode node, CodeCompletionType completionType)
        {
            ReparseText();
            node = GetNodeAt(position);

            return node != null;
        }

        protected override Boolean ParseBlockStatement(ISyntaxAttributes attrs, SyntaxNodeOptions options, out ISyntaxNode node)
        {
            Boolean result = false;
            node = new SyntaxNode(TokenPosition, String.Empty, (int)NetNodeType.BlockStatement, options);
            AddNode(node);

            if (attrs != null)
                node.AddAttributes(attrs);

            SyntaxTree.Push(node);
            try
            {
                result = ParseBlock();
            }
            finally
            {
                SyntaxTree.Pop();
            }

            node.Range.EndPoint = new Point(TokenPosition.X, TokenPosition.Y + 1);

            // After the pop, the scope start and end markers that ParseBlock set are added again
            // through AddAttribute, outside the block node.
            ISyntaxAttribute scopeNode = node.FindAttribute(SyntaxConsts.DefinitionScope);
            if (scopeNode != null)
                AddAttribute(scopeNode);

            scopeNode = node.FindAttribute(SyntaxConsts.DefinitionScopeEnd);
            if (scopeNode != null)
                AddAttribute(scopeNode);

            return result;
        }

        protected override Boolean ParseBlock()
        {
            Boolean result = true;

            Point pos = TokenPosition;
            // Braces are optional. For a body such as "x = 1; return x;" no left brace is
            // consumed, hasFirstBrace stays false, and the statements are parsed with no closing
            // brace required.
            Boolean hasFirstBrace = false;
            if (Token == (int)CsLexerToken.LeftBrace)
            {
                MoveNext();

                hasFirstBrace = true;
            }

            AddAttribute(new SyntaxAttribute(pos, SyntaxConsts.BlockScope, null));
            AddAttribute(new SyntaxAttribute(pos, SyntaxConsts.DefinitionScope, null));

            if ((Token != (int)CsLexerToken.RightBrace) && !ParseStatementList())
                result = false;

            if (hasFirstBrace)
            {
                // After a leading brace, a matching right brace is required; without one the
                // result is false. The scope-end marker is added only when that brace is found.
                if (Expected(CsLexerToken.RightBrace))
                {
                    AddAttribute(new SyntaxAttribute(prevPosition, SyntaxConsts.DefinitionScopeEnd, null));
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        protected override Boolean ParseUnit()
        {
            Boolean result = true;

            // No compilation unit is built: the root is retyped as a plain block at the origin,
            // and the wrappers become its children.
            ISyntaxNode rootNode = SyntaxTree.Root;
            rootNode.NodeType = (Int16)SyntaxNodeType.Block;
            rootNode.Position = Point.Empty;

            result = ParseEmptyClass();

            SyntaxTree.Root.Range.EndPoint = prevPosition;

            // ClearStack and FixupRegions run even after a failed parse; each failure only turns
            // the result false.
            Boolean popped = ClearStack();
            if (!popped)
                result = false;

            Boolean fixupRegion = FixupRegions(SyntaxTree.Current);
            if (!fixupRegion)
                result = false;

            return result;
        }

        protected override Int32 GetSmartIndent(ISyntaxNodes nodes, Int32 index, Boolean autoIndent)
        {
            Int32 indent = base.GetSmartIndent(nodes, index, autoIndent);

            // A negative base indent is clamped to 0 before 3 is added, so -2 gives 3 and 8 gives
            // 11.
            indent = Math.Max(0, indent);

            return indent + (4 - 1);
        }
    }
}
