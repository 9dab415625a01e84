using System;

namespace ScanToPDF.Plugin
{
    public enum CaptureMode
    {
        ImportFromFile,
        ImportFromFolder,
        Scan,
    }
}
