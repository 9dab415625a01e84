namespace ScanToPDF.UI
{
    /// <summary>
    /// The column a licence list is sorted by.
    /// </summary>
    internal enum Comparison
    {
        Date,
        Product
    }
}
