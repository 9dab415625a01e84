namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A file about to be imported; a plug-in may cancel its import.
    /// </summary>
    public class ImportFileEventArgs : ScanToPDFBaseEventArgs
    {
        public ImportFileEventArgs(IScanToPDF scanToPDFInstance, string filePath)
            : base(scanToPDFInstance)
        {
            FilePath = filePath;
            IsImportingPDF = System.IO.Path.GetExtension(filePath ?? string.Empty).Equals(".pdf", System.StringComparison.OrdinalIgnoreCase);
        }

        public string FilePath { get; private set; }

        public bool IsImportingPDF { get; set; }

        public bool RenderText { get; set; }
    }
}
