namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The asking for an output document's path: a plug-in that sets Document.OutputFilePath sets JobDoneByPlugIn.
    /// </summary>
    public class OutputPathEventArgs : DocumentJobEventArgs
    {
        public OutputPathEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document, string defaultSaveFolder)
            : base(scanToPDFInstance, document)
        {
            DefaultSaveFolder = defaultSaveFolder;
        }

        public string DefaultSaveFolder { get; private set; }

        /// <summary>False when a plug-in stops the save (with Cancel).</summary>
        public bool DialogResult { get; set; } = true;
    }
}
