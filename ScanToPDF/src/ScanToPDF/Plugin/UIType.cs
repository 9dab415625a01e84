using System;

namespace ScanToPDF.Plugin
{
    public enum UIType
    {
        GUIFormsUI,
        None,
    }
}
