namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// The kinds of stamp zone. The stamp classes name them PDFText, PDFBarcode and MaskStamp, the editor Barcode
    /// and Mask: the short names stand for the same values.
    /// </summary>
    public enum StampType
    {
        PDFText,
        PDFBarcode,
        MaskStamp,
        Barcode = PDFBarcode,
        Mask = MaskStamp
    }
}
