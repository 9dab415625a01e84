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

        /// <summary>The last document saved.</summary>
        public ScanToPDFDocument Document { get; set; }
    }
}
