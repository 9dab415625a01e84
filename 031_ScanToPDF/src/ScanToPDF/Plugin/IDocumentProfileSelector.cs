using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A control that selects the document profile (the profile selector plug-in's frame).
    /// </summary>
    public interface IDocumentProfileSelector
    {
        bool Enabled { get; set; }
    }
}
