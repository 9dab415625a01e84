namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in being unloaded by the core.
    /// </summary>
    public class PlugInUnloadEventArgs : ScanToPDFBaseEventArgs
    {
        public PlugInUnloadEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }
    }
}
