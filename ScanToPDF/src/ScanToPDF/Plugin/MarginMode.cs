using System;

namespace ScanToPDF.Plugin
{
    public enum MarginMode
    {
        Large,
        None,
        Normal,
    }
}
