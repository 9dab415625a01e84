namespace ScanToPDF.Plugin.AutoDocumentRecognition
{
    /// <summary>
    /// When the recognised document switches the document profile: never, once the capture is complete, or
    /// while the pages are analysed (once, or again for each document found).
    /// </summary>
    public enum ProfileSwitchMode
    {
        None,
        ProfileSwitchAfterCapture,
        ProfileSwitchDuringPageAnalysis,
        MultipleProfileSwitchDuringPageAnalysis
    }
}
