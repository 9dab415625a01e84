using System;

namespace ScanToPDF.Plugin
{
    public enum CaptureMode
    {
        ImportFromFile,
        ImportFromFolder,
        Scan,
        /// <summary>A text-based PDF file the user picks, its pages carrying the file's text.</summary>
        PasteImage,
    }
}
