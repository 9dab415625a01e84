namespace ScanToPDF.Plugin
{
    /// <summary>
    /// An operation of a producer on an output document (before pages are added to an existing file, ...): the page it
    /// concerns and what it works on; Cancel stops it.
    /// </summary>
    public class DocumentOperationEventArgs : DocumentJobEventArgs
    {
        public DocumentOperationEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, int pageNumber, object data)
            : base(scanToPDFInstance, document)
        {
            PageNumber = pageNumber;
            Data = data;
        }

        public int PageNumber { get; private set; }

        public object Data { get; private set; }
    }
}
