using System;

namespace ScanToPDF.UI
{
    public enum ModuleType
    {
        Internal,
        Invisible,
        Main,
        Optional,
    }
}
