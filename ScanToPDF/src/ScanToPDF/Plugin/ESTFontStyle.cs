namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The style bits of a word's font as the OCR engine reports them.
    /// </summary>
    [System.Flags]
    public enum ESTFontStyle
    {
        NORMAL = 1,
        ITALIC = 2,
        UNDERLINE = 4
    }
}
