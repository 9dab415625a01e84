namespace ScanToPDF.Plugin.PageStamper
{
    /// <summary>
    /// Where the page's content goes on the page once shrunk by the image resizing factor.
    /// </summary>
    public enum ImagePositioningMode
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Centered
    }
}
