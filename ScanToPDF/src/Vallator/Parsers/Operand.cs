namespace Vallator.Parsers
{
    /// <summary>
    /// An evaluated argument of a function call in an expression.
    /// </summary>
    public class Operand
    {
        public Operand(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
