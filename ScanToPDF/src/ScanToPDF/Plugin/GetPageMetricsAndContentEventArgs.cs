namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page about to be written to the output document: a plug-in may give the original content to write instead
    /// of the page's image (Value), and say whether the recognised text is still to be laid over it.
    /// </summary>
    public class GetPageMetricsAndContentEventArgs : ScanToPDFBaseEventArgs
    {
        public GetPageMetricsAndContentEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page)
            : base(scanToPDFInstance)
        {
            Page = page;
            AllowOCRContent = true;
        }

        public ScanToPDFPage Page { get; private set; }

        public object Value { get; set; }

        public bool AllowOCRContent { get; set; }
    }
}
