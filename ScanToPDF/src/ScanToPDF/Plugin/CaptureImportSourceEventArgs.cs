namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Asks the plug-ins whether one of them supplies the import source instead of the folder settings.
    /// </summary>
    public class CaptureImportSourceEventArgs : ScanToPDFBaseEventArgs
    {
        public CaptureImportSourceEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }

        public bool OverrideImportSource { get; set; }

        public string OverrideImportSourceComment { get; set; }
    }
}
