namespace ScanToPDF.UI
{
    /// <summary>
    /// Images of the Options dialog's include-all-plug-ins box: not all included, all included.
    /// </summary>
    public enum PluginsAddRemoveEnum
    {
        Add,
        Remove,
    }
}
