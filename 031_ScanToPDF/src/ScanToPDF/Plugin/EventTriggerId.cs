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
        /// <summary>A captured page (its page file written) goes to the plug-ins.</summary>
        CaptureFile,
        /// <summary>A captured page before the plug-ins work on it (they may split or drop it).</summary>
        PreprocessBitmap,
        /// <summary>The capture has ended: the plug-ins' tasks on the captured pages are waited for.</summary>
        PostCapture,
        LoadDocument,
        StartOfSave,
        FileLoad,
        BatchSeparation,
        ShowMetaDataDialog,
        SetMetaData,
        GetOutputPath,
        ResolveAppendSituation,
        OutputFileSave,
        EtBuildOutputDocument_Output,
        DocumentSaved,
        DocumentSend,
        EndOfSaveBatch,
        DocumentCanceled,
        None,
        OnPage,
        OledragDrop,
        ParameratersLoad,
        GlobalParameratersLoad,
        DocumentProfileChanged,
        DocumentProfileCreate,
        DocumentProfileCopy,
        DocumentProfileRename,
        DocumentProfileDelete,
        ApplicationStartup,
        FileOpenComplete,
        FileCloseComplete,
        CreateMainWindow,
        UpdateUIState,
        StartDocument,
        PageDone,
        EndDocument,
        OnCapturing,
        OnSaving,
        BeforeResumeBatch,
        AfterResumeBatch,
        BeginBatch,
        EndBatch,
        VisualisationPreparation,
        Workflow_Automation,
        AtStartOfAcquisition,
        SinglePagePDF,
        SaveFileWorkerTIF,
        SaveFileWorkerImages,
        FormatPages,
        BeforeAppendOperation,
        FileImport,
        RequestMainWindowState,
        RequestDocumentObjectState,
        RequestToolbarState,
        CloseMainWindow,
        UILanguageChanged,
        FileBatchLoadComplete,
        /// <summary>The main window is built and ready for capture: <see cref="CreateMainWindow"/> under another name.</summary>
        DocumentOpenedForScanning = CreateMainWindow,
        /// <summary>Plug-in work to finish while capturing (older settings' name): <see cref="OnCapturing"/>.</summary>
        OnScanStarted = OnCapturing,
        /// <summary>The main window's user interface is built: <see cref="CreateMainWindow"/> under another name.</summary>
        BuildUIView = CreateMainWindow,
        /// <summary>The context menu of the page thumbnails: <see cref="FileListContextMenuClick"/> under another name.</summary>
        BuildMenuPageThumbnailPane = FileListContextMenuClick,
        BuildThumbnailMenu = FileListContextMenuClick,
        /// <summary>No trigger: <see cref="None"/> under another name.</summary>
        UnSpecified = None,
        /// <summary>The saved document is sent (or printed): <see cref="DocumentSend"/> under another name.</summary>
        DocumentPrint = DocumentSend,
        DOCUMENT_PROFILE_MANAGEMENT_CREATE = DocumentProfileCreate,
        DOCUMENT_PROFILE_MANAGEMENT_COPY = DocumentProfileCopy,
        DOCUMENT_PROFILE_MANAGEMENT_RENAME = DocumentProfileRename,
        DOCUMENT_PROFILE_MANAGEMENT_DELETE = DocumentProfileDelete,
        /// <summary>The main window's user interface is built: <see cref="CreateMainWindow"/> under another name.</summary>
        BuildUI = CreateMainWindow,
        /// <summary>The plug-ins load the current profile's settings: <see cref="ParameratersLoad"/> under another name.</summary>
        DocumentProfileLoad = ParameratersLoad,
        /// <summary>The settings are loaded after the command line is known: <see cref="ParameratersLoad"/> under another name.</summary>
        CommandLineLoad = ParameratersLoad,
        /// <summary>The application state changed (plugInUpdateUIState): <see cref="UpdateUIState"/> under another name.</summary>
        UIActivationChanged = UpdateUIState,
        /// <summary>The main window is built and the plug-ins loaded: <see cref="CreateMainWindow"/> under another name.</summary>
        BuildUIAfterLoad = CreateMainWindow,
        /// <summary>A captured page is handed to the plug-ins before it joins the batch: <see cref="PreprocessBitmap"/> under another name.</summary>
        BitmapChanging = PreprocessBitmap,
    }
}
