namespace Vallator.Core
{
    /// <summary>
    /// The brackets that group the parts of an expression or a script, so that the separators inside them don't split it.
    /// </summary>
    public enum ReservedChar
    {
        Parenth_Open = '(',
        Parenth_Close = ')',
        CurlyBracket_Open = '{',
        CurlyBracket_Close = '}',
    }
}
