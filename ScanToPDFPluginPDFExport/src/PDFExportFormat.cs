/*
 * Lists the image formats a PDF's pages can be exported to.
 */
namespace ScanToPDF.Plugin.PDFExport
{
    public enum PDFExportFormat
    {
        Tiff,
        Jpeg,
        Png,
        Gif,
        Bmp
    }
}
