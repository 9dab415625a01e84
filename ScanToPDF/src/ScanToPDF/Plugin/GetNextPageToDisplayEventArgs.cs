namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Asks the plug-ins which page to show after a capture.
    /// </summary>
    public class GetNextPageToDisplayEventArgs : ScanToPDFBaseEventArgs
    {
        public GetNextPageToDisplayEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, bool userManuallySelectedPages)
            : base(scanToPDFInstance)
        {
            Document = document;
            UserManuallySelectedPages = userManuallySelectedPages;
        }

        public ScanToPDFDocument Document { get; private set; }

        public bool DocumentHasPages { get { return Document != null && Document.Count > 0; } }

        public bool UserManuallySelectedPages { get; private set; }

        public ScanToPDFPage PageToSelect { get; set; }
    }
}
