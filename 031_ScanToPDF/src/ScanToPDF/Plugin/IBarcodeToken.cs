namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A barcode read on a page.
    /// </summary>
    public interface IBarcodeToken
    {
        string Text { get; }
        string Type { get; }
    }
}
