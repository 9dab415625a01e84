using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The batch and the output documents it is split into.
    /// </summary>
    public class DocumentBatchEventArgs : ScanToPDFBaseEventArgs
    {
        public DocumentBatchEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance)
        {
            Document = document;
        }

        public ScanToPDFDocument Document { get; private set; }

        public List<ScanToPDFDocument> OutputDocuments { get; set; }
    }
}
