using System;

namespace ScanToPDF.Plugin
{
    public enum UICommand
    {
        ActivationPageSelected,
        Destroy,
        NavigateTo,
        OpenUrl,
        OpenWebPageBrowser,
        RefreshCoreSettings,
        RefreshSubscribers,
        SetLangString,
        SetScanSideButtonWarningMessage,
        ShowAboutBox,
        WindowStateShow,
        DisableDocumentWatcher,
        EXIT_PROGRAM,
        EnableDocumentWatcher,
        REDRAW_ALL_COMPONENTS,
        RebuildPlugInsTabs,
        Refresh,
        RefreshAllPages,
        RefreshUI,
        RefreshUIState,
        SetError,
        SetStatusBarText,
        SetStatusBarZoneMessageText,
        SetUIUnavailable,
        ShowFloatingBarcodeEditingWindow,
        StartProgressBarMarquee,
        StopProgressBarMarquee,
        ToolBar_Hide,
        cmdActivated,
        cmdExit,
        cmdIncreaseProcessingPriority,
        cmdRefreshActivations,
        cmdRunning,
        GetSelectedPages,
    }
}
