using System;

namespace ScanToPDF.Plugin
{
    public enum UIEvent
    {
        BuildPDF,
        PlugInWaitUntilIdle,
        OCRStart,
    }
}
