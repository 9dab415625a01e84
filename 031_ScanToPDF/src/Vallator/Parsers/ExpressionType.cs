namespace Vallator.Parsers
{
    /// <summary>
    /// What the text of an expression is: text with {expression} blocks, one formula, or a condition.
    /// </summary>
    public enum ExpressionType
    {
        Text,
        Formula,
        BinaryExpression,
    }
}
