using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// What the user interface allows at the moment; plug-ins change it through plugInUpdateUIState.
    /// </summary>
    public class ScanToPDFUIState
    {
        public bool AllowCapture { get; set; } = true;
        public bool AllowCaptureInterruption { get; set; }
        public bool AllowOptionsEditing { get; set; } = true;
        public bool AllowDocumentRelease { get; set; } = true;
        public bool AllowPageDelete { get; set; } = true;
        public bool AllowDocumentProfileChange { get; set; } = true;
        public bool AllowActivationKeyEditing { get; set; } = true;
        public bool IsDisplayingDocumentView { get; set; }
        public bool OverrideSaveOptions { get; set; }
        public string OverrideSaveOptionsComment { get; set; }
        public bool OverrideDeviceOptions { get; set; }
        public string OverrideDeviceOptionsComment { get; set; }

        /// <summary>
        /// The command of the Save button (a plug-in may make another release command the default); None leaves Save.
        /// </summary>
        public ScanToPDFCommand DefaultRelease { get; set; } = ScanToPDFCommand.None;

        /// <summary>
        /// Whether the last saved file exists, so that it can be viewed or printed.
        /// </summary>
        public bool AllowViewLastSavedFile { get; set; }

        public ScanToPDFUIState Clone()
        {
            return (ScanToPDFUIState)MemberwiseClone();
        }
    }
}
