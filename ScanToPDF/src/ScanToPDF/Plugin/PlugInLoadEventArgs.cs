namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in being loaded by the core.
    /// </summary>
    public class PlugInLoadEventArgs : ScanToPDFBaseEventArgs
    {
        public PlugInLoadEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }
    }
}
