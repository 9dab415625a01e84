namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page copied; plug-ins copy their own data from the source page to the clone.
    /// </summary>
    public class ClonePageEventArgs : ScanToPDFBaseEventArgs
    {
        public ClonePageEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage sourcePage, ScanToPDFPage clonePage)
            : base(scanToPDFInstance)
        {
            SourcePage = sourcePage;
            ClonePage = clonePage;
        }

        public ScanToPDFPage SourcePage { get; private set; }

        public ScanToPDFPage ClonePage { get; private set; }
    }
}
