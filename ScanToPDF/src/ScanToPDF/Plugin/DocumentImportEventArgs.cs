using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A document file (PDF) to be turned into pages by a plug-in.
    /// </summary>
    public class DocumentImportEventArgs : ScanToPDFBaseEventArgs
    {
        public DocumentImportEventArgs(IScanToPDF scanToPDFInstance, string importFilePath)
            : base(scanToPDFInstance)
        {
            ImportFilePath = importFilePath;
        }

        public string ImportFilePath { get; private set; }

        public Exception Exception { get; set; }

        public int RenderingError { get; set; }

        public int RenderingErrorPageNumber { get; set; }

        public string RenderingErrorMessage { get; set; }
    }
}
