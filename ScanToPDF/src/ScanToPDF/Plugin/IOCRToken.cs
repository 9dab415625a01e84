namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A word recognised on a page; a token whose text is "\n" marks the end of a paragraph.
    /// </summary>
    public interface IOCRToken : IToken
    {
    }
}
