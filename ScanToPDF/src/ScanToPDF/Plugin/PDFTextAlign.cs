namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Where a text is placed in its box: vertically top, middle or bottom, horizontally left, centre or right.
    /// </summary>
    public enum PDFTextAlign
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
