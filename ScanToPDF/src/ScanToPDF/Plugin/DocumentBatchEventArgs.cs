using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The batch and the output documents it is split into.
    /// </summary>
    public class DocumentBatchEventArgs : DocumentJobEventArgs
    {
        public DocumentBatchEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance, document)
        {
        }

        public bool DocumentHasPages { get { return Document != null && Document.Count > 0; } }

        public List<ScanToPDFDocument> OutputDocuments { get; set; }

        /// <summary>A text for the status bar, set by a plug-in.</summary>
        public string StatusBarMessage { get; set; }
    }
}
