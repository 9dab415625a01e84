namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The end of a save: the documents saved are in the core's DocumentSavedCollection.
    /// </summary>
    public class EndOfSaveBatchEventArgs : ScanToPDFBaseEventArgs
    {
        public EndOfSaveBatchEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }

        /// <summary>True when every document of the batch was saved.</summary>
        public bool Complete { get; set; }
        /// <summary>The last document saved.</summary>
        public ScanToPDFDocument Document { get; set; }
        /// <summary>What a plug-in reports of the batch; the status bar shows it once the save is over.</summary>
        public string StatusBarMessage { get; set; }
    }
}
