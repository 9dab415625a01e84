// Stand-in for QWhale.Syntax.SyntaxConsts of the commercial Quantum Whale Editor.NET (QWhale): attribute names
// of scopes and the default style colours.
using System.Drawing;

namespace QWhale.Syntax
{
    public static class SyntaxConsts
    {
        public const string BlockScope = "BlockScope";
        public const string DefinitionScope = "DefinitionScope";
        public const string DefinitionScopeEnd = "DefinitionScopeEnd";

        public static readonly Color DefaultNumbersForeColor = Color.DarkCyan;
        public static readonly Color DefaultReswordForeColor = Color.Blue;
        public static readonly Color DefaultCommentsForeColor = Color.Green;
        public static readonly Color DefaultXmlCommentsForeColor = Color.Gray;
        public static readonly Color DefaultStringsForeColor = Color.Maroon;
        public static readonly Color DefaultDirectivesForeColor = Color.Blue;
        public static readonly Color DefaultHtmlParamsForeColor = Color.Red;
        public static readonly Color DefaultSyntaxErrorsForeColor = Color.Red;
        public static readonly Color DefaultCodeSnippetBackColor = Color.LightGray;
    }
}
