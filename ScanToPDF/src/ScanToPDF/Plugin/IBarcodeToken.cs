namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A barcode read on a page.
    /// </summary>
    public interface IBarcodeToken : IToken
    {
        BarcodeType Type { get; }
        BarcodeDirection Direction { get; }
    }
}
