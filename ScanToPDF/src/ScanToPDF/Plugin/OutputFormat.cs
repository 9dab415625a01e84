using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// File formats a document can be saved in; as flags, the formats offered. Each format has a second name that callers use.
    /// </summary>
    [Flags]
    public enum OutputFormat
    {
        NotSet = 0,
        Pdf = 1,
        Tiff = 2,
        Jpeg = 4,
        Png = 8,
        Bmp = 16,
        PDF = Pdf,
        Tif = Tiff,
        Jpg = Jpeg,
    }
}
