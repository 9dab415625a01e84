using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// What is done when the output file exists already; the flags of the choices a user may make.
    /// </summary>
    [Flags]
    public enum AppendChoice
    {
        InsertAtStart = 1,
        InsertAtEnd = 2,
        InsertAfterPage = 4,
        OverWrite = 8,
    }
}
