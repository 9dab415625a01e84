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
            UICommandList = new System.Collections.Generic.List<UICommand>();
        }

        /// <summary>The user-interface commands the plug-ins have for the new profile.</summary>
        public System.Collections.Generic.List<UICommand> UICommandList { get; private set; }

        public string DocumentProfile { get; private set; }
    }
}
