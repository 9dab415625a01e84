using System;

namespace ScanToPDF.Plugin
{
    public enum NoiseMode
    {
        High,
        Low,
        Normal,
    }
}
