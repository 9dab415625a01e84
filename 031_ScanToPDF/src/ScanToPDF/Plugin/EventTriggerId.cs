using System;

namespace ScanToPDF.Plugin
{
    public enum EventTriggerId
    {
        AfterApplicationInit,
        Default,
        DestinationListContextMenuClick,
        DocSeparatorPCPConfidence,
        DragBegin,
        FileListContextMenuClick,
        FileListContextMenuClickForScanToEmail,
        FileListContextMenuShowToolTip,
        PlugIn,
        PlugInActivated,
        Thumbnails,
        UpdateProfileAfterSettingsActivation,
        mouseClickOverImage,
        plugInButtonClick,
        plugInDocumentVisualisation,
        plugInGetImportSource,
        profilePrefsCommit,
        JobBegun,
        CaptureComplete,
        PoolImages,
        LoadDocument,
    }
}
