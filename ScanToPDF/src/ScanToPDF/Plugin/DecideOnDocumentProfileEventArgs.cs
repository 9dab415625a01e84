namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The core asks which document profile the document at hand belongs to.
    /// </summary>
    public class DecideOnDocumentProfileEventArgs : ScanToPDFBaseEventArgs
    {
        public DecideOnDocumentProfileEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }
    }
}
