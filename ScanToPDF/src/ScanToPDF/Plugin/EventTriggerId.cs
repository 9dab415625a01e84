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
        /// <summary>A page is written to the output document (plugInGetPageMetricsAndContent).</summary>
        PerformOCR,
        DocumentCreated,
        DocumentOpen,
        ImportDocument,
        NewPage,
        RequestDocumentObjectState,
        RequestToolbarState,
        CloseMainWindow,
        UILanguageChanged,
        FileBatchLoadComplete,
        InitializeProfileChange,
        FinalizeProfileChange,
        BuildMenu,
        ApplicationTermination,
        ScannedDib,
        BitmapCapture,
        FileCapture,
        PageAnalysis,
        ClearBatch,
        ButtonClick,
        DeleteImage,
        CaptureStart,
        DocumentSupervision,
        DecideOnDocumentProfile,
        EvaluateFunction,
        LoadLanguageResourceManagers,
        BuildOutputDocument,
        StampingPDFPages,
        BookmarkingPDFPages,
        OnManageCustomPluginClientArea,
        OnClientAreaVisibilityChange,
        PageDeleted,
        /// <summary>The main window's user interface is built again.</summary>
        ReBuildingUI,
        /// <summary>A device-settings profile is chosen (plug-in 011): its settings go to the scanner at the next capture.</summary>
        SelectingDeviceProfile,
        NewDeviceProfile,
        CopyDeviceProfile,
        RenameDeviceProfile,
        DeleteDeviceProfile,
        /// <summary>A device-settings profile is copied into another document profile.</summary>
        ExportParametersProfile,
        /// <summary>The main window is built and ready for capture: <see cref="CreateMainWindow"/> under another name.</summary>
        DocumentOpenedForScanning = CreateMainWindow,
        /// <summary>Plug-in work to finish while capturing (older settings' name): <see cref="OnCapturing"/>.</summary>
        OnScanStarted = OnCapturing,
        /// <summary>The main window's user interface is built: <see cref="CreateMainWindow"/> under another name.</summary>
        BuildUIView = CreateMainWindow,
        /// <summary>The context menu of the page thumbnails: <see cref="FileListContextMenuClick"/> under another name.</summary>
        BuildMenuPageThumbnailPane = FileListContextMenuClick,
        BuildThumbnailMenu = FileListContextMenuClick,
        BuildMenuSelectedPage = FileListContextMenuClick,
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
        /// <summary>A captured page is opened and read by the plug-ins: <see cref="PageAnalysis"/> under another name.</summary>
        FileOpenSucceeded = PageAnalysis,
        /// <summary>The main window's user interface is built: <see cref="CreateMainWindow"/> under another name.</summary>
        BuildingUI = CreateMainWindow,
        /// <summary>The plug-ins load the current profile's settings: <see cref="ParameratersLoad"/> under another name.</summary>
        LoadingProfile = ParameratersLoad,
        /// <summary>The settings are read again after a settings vault was restored: <see cref="UpdateProfileAfterSettingsActivation"/> under another name.</summary>
        ReloadingProfile = UpdateProfileAfterSettingsActivation,
        /// <summary>The plug-ins write the current profile's settings: <see cref="profilePrefsCommit"/> under another name.</summary>
        FlushingCurrentProfile = profilePrefsCommit,
        NewDocumentProfile = DocumentProfileCreate,
        CopyDocumentProfile = DocumentProfileCopy,
        RenameDocumentProfile = DocumentProfileRename,
        DeleteDocumentProfile = DocumentProfileDelete,
        /// <summary>The device profile selector's actions (plug-in 011): the device-profile triggers under other names.</summary>
        CreateProfile = NewDeviceProfile,
        DuplicateProfile = CopyDeviceProfile,
        RenameProfile = RenameDeviceProfile,
        DeleteProfile = DeleteDeviceProfile,
        /// <summary>The main window's user interface is built: <see cref="CreateMainWindow"/> under another name.</summary>
        INITIALISE_UI_COMPONENTS = CreateMainWindow,
        /// <summary>The plug-ins join their controls to the main window as it is built: <see cref="CreateMainWindow"/> under another name.</summary>
        CREATE_UI_RELATIONSHIPS = CreateMainWindow,
        /// <summary>The plug-ins load the current profile's values: <see cref="ParameratersLoad"/> under another name.</summary>
        PAGE_HANDLING_CLEAR = ParameratersLoad,
        /// <summary>The plug-ins write the current profile's values: <see cref="profilePrefsCommit"/> under another name.</summary>
        PAGE_HANDLING_DELETE = profilePrefsCommit,
    }
}
