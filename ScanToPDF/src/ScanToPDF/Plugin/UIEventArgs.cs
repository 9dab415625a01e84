namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The main window is built or its state changes: the panel plug-ins add their controls to and the UI state.
    /// </summary>
    public class UIEventArgs : ScanToPDFBaseEventArgs
    {
        public UIEventArgs(IScanToPDF scanToPDFInstance, IClientAreaPanel clientAreaPanel, ScanToPDFUIState uiState)
            : base(scanToPDFInstance)
        {
            ClientAreaPanel = clientAreaPanel;
            UIState = uiState;
        }

        public IClientAreaPanel ClientAreaPanel { get; private set; }

        public ScanToPDFUIState UIState { get; private set; }

        /// <summary>The command the main window carries out when the state changes for one (EXIT_PROGRAM as it closes).</summary>
        public UICommand? UICommand { get; set; }
    }
}
