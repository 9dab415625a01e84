namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A dialog a plug-in shows on a document; DialogResult false stops the job (null: no answer).
    /// </summary>
    public class DocumentDialogEventArgs : DocumentJobEventArgs
    {
        public DocumentDialogEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
            : base(scanToPDFInstance, document)
        {
            DialogResult = true;
        }

        public bool? DialogResult { get; set; }
    }
}
