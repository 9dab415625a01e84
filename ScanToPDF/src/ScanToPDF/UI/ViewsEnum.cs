namespace ScanToPDF.UI
{
    /// <summary>
    /// Images of the plug-in list's view buttons.
    /// </summary>
    public enum ViewsEnum
    {
        Icon,
        Row,
    }
}
