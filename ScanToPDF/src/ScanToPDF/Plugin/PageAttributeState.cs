namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page attribute that is set, unset, or not worked out yet.
    /// </summary>
    public enum PageAttributeState
    {
        Unknown,
        No,
        Yes,
    }
}
