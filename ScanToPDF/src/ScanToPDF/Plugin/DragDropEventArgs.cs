namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page moved or copied by dragging in the thumbnail list.
    /// </summary>
    public class DragDropEventArgs : ScanToPDFBaseEventArgs
    {
        public DragDropEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page)
            : base(scanToPDFInstance)
        {
            Page = page;
        }

        public ScanToPDFPage Page { get; private set; }
    }
}
