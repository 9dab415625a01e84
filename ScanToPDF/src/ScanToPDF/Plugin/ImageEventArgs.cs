namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page of the batch: captured, imported, selected, analysed.
    /// </summary>
    public class ImageEventArgs : ScanToPDFBaseEventArgs
    {
        public ImageEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page)
            : base(scanToPDFInstance)
        {
            Page = page;
        }

        public ScanToPDFPage Page { get; set; }
    }
}
