namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The fonts text is written in on PDF pages.
    /// </summary>
    public enum PDFFontFace
    {
        Helvetica,
        HelveticaBold,
        TimesRoman,
        TimesBold,
        Courier,
        CourierBold
    }
}
