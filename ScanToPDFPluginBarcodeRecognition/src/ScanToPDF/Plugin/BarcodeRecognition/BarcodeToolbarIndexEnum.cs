namespace ScanToPDF.Plugin.BarcodeRecognition
{
    /// <summary>
    /// The buttons of the barcode edit window's toolbar, in the order of their images in the "BarcodeBar" image list.
    /// </summary>
    public enum BarcodeToolbarIndexEnum
    {
        PreviewBarcodeZones,
        AddBarcode,
        DeleteBarcode,
        EditBarcode,
        AutodiscoverBarcodes,
    }
}
