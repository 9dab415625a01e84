using System;

namespace ScanToPDF.Plugin
{
    public enum ScanToPDFCommand
    {
        ClearCapturedPages,
        ImportNextFolderFile,
        ImportSingleFile,
        None,
        Print,
        PrintOnly,
        ReprocessCapture,
        Restart,
        Save,
        SaveSelected,
        SaveSelectedRetain,
        ScanAndSend,
        ScanFromFileSystemFolder,
        ScanFromSelectedDevice,
        SelectCaptureDevice,
        Send,
        StatusSummaryReProcessCapture,
    }
}
