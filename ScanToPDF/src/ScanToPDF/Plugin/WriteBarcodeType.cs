namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The barcode symbologies that can be written on PDF pages.
    /// </summary>
    public enum WriteBarcodeType
    {
        QRCode,
        DataMatrix,
        PDF417,
        Code128,
        Code39,
        EAN13
    }
}
