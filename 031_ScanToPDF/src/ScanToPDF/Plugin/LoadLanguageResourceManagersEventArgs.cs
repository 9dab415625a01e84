namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The core asks the plug-ins for the resource managers of their texts in the language chosen.
    /// </summary>
    public class LoadLanguageResourceManagersEventArgs : ScanToPDFBaseEventArgs
    {
        public LoadLanguageResourceManagersEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }
    }
}
