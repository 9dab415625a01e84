using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in: loaded and unloaded by the core.
    /// </summary>
    public interface IScanToPDFPlugIn
    {
        string Name { get; }
        string Comment { get; }
        void Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs);
        void Unload(Object sender, PlugInUnloadEventArgs plugInUnloadEventArgs);
    }
}
