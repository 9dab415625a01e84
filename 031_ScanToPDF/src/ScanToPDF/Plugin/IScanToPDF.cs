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
        List<ScanToPDFDocument> DocumentSavedCollection { get; }
        ApplicationState CurrentApplicationState { get; set; }
        IDictionary<string, List<string>> DynamicVariablesDictionary { get; }
        string TemplatesFolder { get; }
        bool RemoveBlankPages { get; }
        bool UseDocumentTemplates { get; }
        string LastOutputFilePath { get; }
        void QueueCommand(ScanToPDFCommand command);
        void Scan(CaptureMode captureMode);
        void ExitApplication(TerminationMode terminationMode);
        void TriggerSpecificPlugInEvent(string eventName, EventArgs args, EventTriggerId eventTriggerId);
        bool TriggerSpecificPlugInEvent<T>(string eventName, object sender, T args, EventTriggerId eventTriggerId) where T : EventArgs;
        void TriggerPlugInMessage(string message, object data = null);
        bool BroadcastUICommand(UICommand uiCommand);
        bool BroadcastUICommand(UICommand uiCommand, out object result, params object[] parameters);
    }
}
