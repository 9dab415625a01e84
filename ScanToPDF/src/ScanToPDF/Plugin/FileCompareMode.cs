using System;

namespace ScanToPDF.Plugin
{
    public enum FileCompareMode
    {
        CreationDate,
        LastAccessDate,
        ModifiedDate,
        Name,
        None,
        Size,
    }
}
