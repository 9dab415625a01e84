// Stand-in for QWhale.Common.StringConsts of the commercial Quantum Whale Editor.NET (QWhale): the internal
// names of the lexer styles.
namespace QWhale.Common
{
    public static class StringConsts
    {
        public const string IdentsInternalName = "idents";
        public const string NumbersInternalName = "numbers";
        public const string ReswordsInternalName = "reswords";
        public const string CommentsInternalName = "comments";
        public const string XMLCommentsInternalName = "xmlcomments";
        public const string SymbolsInternalName = "symbols";
        public const string WhiteSpaceInternalName = "whitespace";
        public const string StringsInternalName = "strings";
        public const string DirectivesInternalName = "directives";
        public const string HTMLParamsInternalName = "htmlparams";
        public const string SyntaxErrorsInternalName = "syntaxerrors";
        public const string CodeSnippetsInternalName = "codesnippets";
    }
}
