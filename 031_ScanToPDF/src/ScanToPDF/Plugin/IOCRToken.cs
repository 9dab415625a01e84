namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A word recognised on a page.
    /// </summary>
    public interface IOCRToken
    {
        string Text { get; }
    }
}
