using System;
using System.Collections.Generic;
using System.Diagnostics;
using Vallator.Core.CommandLine;
using Vallator.Core.Localisation;
using ScanToPDF.Core;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The core as the plug-ins and pages see it.
    /// </summary>
    public interface IScanToPDF
    {
        string VallatorProductName { get; }
        string InternalName { get; }
        string ApplicationFolder { get; }
        bool IsScanToEmail { get; }
        bool IsService { get; }
        ILocaliser Localiser { get; }
        IResourcer Resourcer { get; }
        IScanToPDFUI ScanToPDFUI { get; }
        CoreSettings CoreSettings { get; }
        CommandLineArguments CommandLineArguments { get; }
        TraceSwitch TraceSwitch { get; }
        void WriteLine(string message);
        void WriteLine(string category, string message);
        Vallator.Capture.CaptureDevice SelectedDevice { get; }
        void SetCaptureDevice(Vallator.Capture.CaptureDevice captureDevice);
        bool IsTwainAvailable { get; }
        Vallator.Twain.ITwain TwainInterface { get; }
        ScanToPDFDocument CapturedPageCollection { get; }
        ScanToPDFDocumentCollection DocumentSavedCollection { get; }
        ApplicationState CurrentApplicationState { get; set; }
        IDictionary<string, List<string>> DynamicVariablesDictionary { get; }
        string TemplatesFolder { get; }
        bool RemoveBlankPages { get; }
        bool UseDocumentTemplates { get; set; }
        ScanToPDFDocument ActiveOutputDocument { get; }
        void LockProfileChange();
        void UnlockProfileChange();
        string LastOutputFilePath { get; }
        void QueueCommand(ScanToPDFCommand command);
        void Scan(CaptureMode captureMode);
        void ExitApplication(TerminationMode terminationMode);
        void TriggerSpecificPlugInEvent(string eventName, EventArgs args, EventTriggerId eventTriggerId);
        bool TriggerSpecificPlugInEvent<T>(string eventName, object sender, T args, EventTriggerId eventTriggerId) where T : EventArgs;
        void TriggerPlugInMessage(string message, object data = null);
        bool BroadcastUICommand(UICommand uiCommand);
        bool BroadcastUICommand(UICommand uiCommand, out object result, params object[] parameters);
        string PluginsDataFolder { get; }
        DocumentProfiles DocumentProfiles { get; }
        string DocumentProfile { get; set; }
        bool ParameterManagement(object sender, ParametersManagementEventArgs e, bool checkNames);
        bool SaveCurrentProfileValueToFile(string currentProfileValue);
        bool LoadCurrentProfileValueFromFile(out string currentProfileValue);
        bool GetApplicationData<T>(DataType dataType, string path, out T value);
        bool SaveApplicationData<T>(DataType dataType, string path, T value);
        event EventHandler<DocumentProfileEventArgs> plugInDocumentProfileChanged;
        event EventHandler<ParametersManagementEventArgs> plugInParametersManagement;
        event EventHandler<LanguageEventArgs> plugInLoadLanguageDependentResources;
        event EventHandler<ImagesEventArgs> plugInPreprocessBitmap;
        event EventHandler<ImageEventArgs> plugInBitmapCapture;
        event EventHandler<ImageEventArgs> plugInFileCapture;
        event EventHandler<ImageCaptureEventArgs> plugInCaptureStart;
        event EventHandler<ClonePageEventArgs> plugInClonePage;
        event EventHandler<ImageEventArgs> plugInSelectPage;
        event EventHandler<Vallator.Win32.StatusDocumentJobEventArgs> plugInCaptureComplete;
        /// <summary>Whether plug-ins may work on the captured pages in tasks of their own.</summary>
        bool UseTasks { get; }
        /// <summary>A length of time as text: the format given, else hours, minutes, seconds and milliseconds.</summary>
        string FormatTimeSpan(TimeSpan timeSpan, string format);
        /// <summary>Cancelled when the capture under way is stopped.</summary>
        System.Threading.CancellationToken CancellationToken { get; }
        event EventHandler<MessageEventArgs> plugInMessage;
        event EventHandler<UIEventArgs> plugInBuildUI;
        event EventHandler<BuildMenuEventArgs> plugInBuildMenu;
        event EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationTermination;
        event EventHandler<DocumentJobEventArgs> plugInDocumentSaved;
        event EventHandler<SaveCancelledEventArgs> plugInSaveCancelled;
        event EventHandler<ImportFileEventArgs> plugInFileImport;
        event EventHandler<DocumentImportEventArgs> plugInConvertTextBasedPDF;
        event EventHandler<DocumentOperationEventArgs> plugInDocumentOperation;
        event EventHandler<GetPageMetricsAndContentEventArgs> plugInGetPageMetricsAndContent;
        void TriggerBitmapImport(System.Drawing.Bitmap bitmap, string importFilePath, int importFilePageNo, IEnumerable<IOCRToken> tokens);
        void PushImageFile(object sender, ImportFileEventArgs e, string imageFile);
        event EventHandler<ImageEventArgs> plugInScannedDib;
        event EventHandler<ImageEventArgs> plugInPageAnalysis;
        event EventHandler<ImageEventArgs> plugInDocumentPagesAnalysis;
        event EventHandler<DocumentJobEventArgs> plugInTemplateDocumentSaved;
        event EventHandler<DocumentJobEventArgs> plugInClearBatch;
        event EventHandler<ImageEventArgs> plugInDeleteImage;
        event EventHandler<StartOfSaveBatchEventArgs> plugInStartOfSaveBatch;
        event EventHandler<EndOfSaveBatchEventArgs> plugInEndOfSaveBatch;
        event EventHandler<DocumentJobEventArgs> plugInDocumentSupervision;
        event EventHandler<DecideOnDocumentProfileEventArgs> plugInDecideOnDocumentProfile;
        event EventHandler<DocumentDialogEventArgs> plugInShowMetaDataDialog;
        event EventHandler<OutputPathEventArgs> plugInGetOutputPath;
        event EventHandler<DocumentProductionEventArgs> plugInResolveAppendSituation;
        event EventHandler<GetNextPageToDisplayEventArgs> plugInGetNextPageToDisplay;
        event EventHandler<DocumentDialogEventArgs> plugInDocumentSend;
        event EventHandler<LoadLanguageResourceManagersEventArgs> plugInLoadLanguageResourceManagers;
        event EventHandler<RunScriptEventArgs> plugInRunDynamicCode;
        event EventHandler<UIEventArgs> plugInUpdateUIState;
        event EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationStartup;
        event EventHandler<GetTasksToWaitForEventArgs> plugInGetTasksToWaitFor;
        ScanToPDFVariableCollection GlobalVars { get; }
        Dictionary<string, VariableDefinition> VariableDefinitions { get; }
        Dictionary<string, Vallator.Parsers.FunctionDefinition> FunctionDefinitions { get; }
        void AddFunction(string name, int minArgs, int maxArgs);
        void AddFunction(string name, int minArgs, int maxArgs, Vallator.Parsers.FunctionEvaluatorDelegate evaluator);
        Vallator.Parsers.ExpressionParser GetExpressionParser(string expression);
        Vallator.Parsers.ExpressionParser GetExpressionParser(string expression, IScanToPDFValueCollection localVariables);
        Vallator.Parsers.ExpressionParser GetExpressionParser(string expression, List<IScanToPDFValueCollection> localVariables);
        bool ExpandVariableExpression(string expression, out string result);
        object GetVariableValueFromDocument(ScanToPDFDocument document, string variableName);
        event EventHandler<GetVariableValueEventArgs> plugInGetVariableValue;
        event EventHandler<EvaluateFunctionEventArgs> plugInEvaluateFunction;
        event EventHandler<ActivationEventArgs> plugInGetActivationKey;
        event EventHandler<ButtonClickEventArgs> plugInButtonClick;
        event EventHandler<DocumentJobEventArgs> plugInSetMetaData;
        event EventHandler<BuildOutputDocumentEventArgs> plugInBuildOutputDocument;
        OutputProperties OutputProperties { get; }
        event EventHandler<DocumentJobEventArgs> plugInGetPossibleOutputFileFormats;
        ScanToPDFDocument CreateEmptyDocument();
        event EventHandler<BookmarkingEventArgs> plugInPDFPageBookmarking;
        event EventHandler<PDFStampingEventArgs> plugInPDFPageStamping;
        event EventHandler<PDFDigitalSignatureEventArgs> plugInPDFDigitalSignature;
        event EventHandler<DocumentBatchEventArgs> plugInBatchSeparation;
        event EventHandler<OutputPathEventArgs> plugInFormatOutputPath;
        object GetVariableValueFromPage(ScanToPDFPage page, string variableName);
        bool ComputeBlankPages { get; set; }
        event EventHandler<DocumentBatchEventArgs> plugInDocumentVisualisation;
        event EventHandler<ThumbnailListItemPaintEventArgs> plugInThumbnailListItemPaint;
        void SeparateOutputDocuments(DocumentBatchEventArgs e);
        List<ScanToPDFDocument> SeparatedOutputDocuments { get; }
        void PreviewOutputPath(object sender, OutputPathEventArgs e);
    }
}
