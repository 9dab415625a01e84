namespace Vallator.Parsers
{
    /// <summary>
    /// How the parser reads its text when it lists the variables: a text with {expression} blocks and %name% variables
    /// (Formula), or one expression (BinaryExpression).
    /// </summary>
    public enum ExpressionType
    {
        Formula,
        BinaryExpression,
    }
}
