namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The document profile has changed.
    /// </summary>
    public class DocumentProfileEventArgs : ScanToPDFBaseEventArgs
    {
        public DocumentProfileEventArgs(IScanToPDF scanToPDFInstance, string documentProfile)
            : base(scanToPDFInstance)
        {
            DocumentProfile = documentProfile;
        }

        public string DocumentProfile { get; private set; }
    }
}
