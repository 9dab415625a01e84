/*
 * Plugin for a scan-to-PDF host that decides where each produced document is saved, builds an
 * optional backup copy and keeps named counters used in file names. Load subscribes the handlers
 * to host events and registers the variables and functions this plugin answers. For each document,
 * GetOutputPath tries the primary namer through GetOutputPathDecision and BuildFilePath, switching
 * to the alternate namer on error. FormatOutputPath may then regenerate the path, and
 * DecideOnAppendChoice applies the namer's append choice. DocumentSaved copies the backup and
 * commits the working counter. The handlers share state across these calls (current namer, working
 * counter, suggested path, error flag), so GetOutputPath is expected to run before the others for
 * a document.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SD=System.Drawing;
using SM=System.Math;
using SWF=System.Windows.Forms;
using reflection = System.Reflection;
using Vallator;
using Vallator.Win32;
using Vallator.Parsers;
using Vallator.Core.Localisation;
using ScanToPDF;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.FileNamer
{
    /// <summary>
    /// Plugin entry class; the settings type, the settings page and the class itself are passed as
    /// the base's generic parameters.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<FileNamerSettings, FileNamerSettingsPage, PlugInMain>
    {
        #region Class Members

        #region constants

        /// <summary>
        /// Registered in Load as a Number variable.
        /// </summary>
        public static readonly string STR_Increment = "%increment%";
        /// <summary>
        /// Registered in Load as a String variable.
        /// </summary>
        public static readonly string STR_Version = "%version%";
        /// <summary>
        /// Registered as a Bool variable and answered by GetVariableValue with namingErrorCase, so
        /// expressions can tell whether the alternate namer produced the path.
        /// </summary>
        public static readonly string STR_ErrorCase = "NamingErrorCase";
        /// <summary>
        /// These three names are not registered in Load, but GetVariableValue answers each of them
        /// with the one shared CounterResetUserControl.
        /// </summary>
        public static readonly string STR_CounterResetControl = "CounterResetControl";
        public static readonly string STR_JobResetControl = "JobResetControl";
        public static readonly string STR_AlphaCounterResetControl = "AlphaCounterResetControl";

        /// <summary>
        /// Function names registered in Load and dispatched in EvaluateFunction by case-insensitive
        /// comparison.
        /// </summary>
        public static readonly string STR_Func_GetDoubleInputFileName = "GetDoubleInputFileName";
        public static readonly string STR_Func_IncrementCounter = "IncrementCounter";
        public static readonly string STR_Func_GetCounter = "GetCounter";

        #endregion

        #region private/protected fields

        /// <summary>
        /// Created on the first request for any reset-control variable and reused for all three
        /// names afterwards, so its alpha and offset settings come from whichever name created it
        /// first.
        /// </summary>
        private CounterResetUserControl _CounterResetUserControl {get;set;}
        /// <summary>
        /// Namer chosen by the latest GetOutputPath (primary, or alternate after an error);
        /// FormatOutputPath and DecideOnAppendChoice reuse it.
        /// </summary>
        private FileNamer currentFileNamer = null;
        /// <summary>
        /// Cleared at the start of each GetOutputPathDecision and set to the document's output
        /// folder once a path is built.
        /// </summary>
        private string fixedParentFolder = null;
        /// <summary>
        /// Default save folder seen by the last GetOutputPathDecision; DocumentSaved passes it to
        /// BuildFilePath for the backup namer.
        /// </summary>
        private string lastDefaultSaveFolder = string.Empty;
        /// <summary>
        /// True while the alternate namer is in use; reset at the start of each GetOutputPath.
        /// </summary>
        private bool namingErrorCase = false;
        /// <summary>
        /// Path proposed by GetOutputPath or FormatOutputPath; DocumentSaved commits counters only
        /// when the saved path matches it case-insensitively, then clears it.
        /// </summary>
        private string suggestedFilePath = string.Empty;

        #endregion

        #endregion

        #region Construction

        /// <summary>
        /// Construct this instance
        /// </summary>
        public PlugInMain()
            : base(reflection.Assembly.GetExecutingAssembly(), "FileNamer", "File Namer", ScanToPDFModule.ScanToPDFModuleID.AbilityDependentPlugIn, true, true)
        {
        }

        #endregion

        #region PlugIn members

        /// <summary>
        /// Created in Load; ParametersLoad, ParametersFlush and the counter functions all use it.
        /// </summary>
        internal CustomCounters customCounters;
        /// <summary>
        /// Working counter for the current document. GetOutputPath seeds it from the stored
        /// increment, and it is passed by reference to the namers and advanced by IncrementCounter
        /// on the base counter. It is written back to storage only in DocumentSaved.
        /// </summary>
        private long temporaryIncrementValue = 0;

        /// <summary>
        /// IPlugIn.Load implementation
        /// </summary>
        public override void Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            //Call to base is mandatory to setup some behind the scene start-up operation.
            base.Load(sender, plugInLoadEventArgs);

            //Additional modules
            customCounters = new CustomCounters(this);
            //Job options
            this.PlugInSettings = new FileNamerSettings(this);

            // Every handler subscribed here is removed again in Unload, so the two lists must stay
            // in step.
            plugInLoadEventArgs.ScanToPDFInstance.plugInUpdateUIState +=
                new EventHandler<UIEventArgs>(UpdateUIState);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue +=
                new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction +=
                new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInLoadEventArgs.ScanToPDFInstance.plugInResolveAppendSituation +=
                new EventHandler<DocumentProductionEventArgs>(DecideOnAppendChoice);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetOutputPath +=
                new EventHandler<OutputPathEventArgs>(GetOutputPath);
            plugInLoadEventArgs.ScanToPDFInstance.plugInFormatOutputPath +=
                new EventHandler<OutputPathEventArgs>(FormatOutputPath);
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved +=
                new EventHandler<DocumentJobEventArgs>(DocumentSaved);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Increment] = new VariableDefinition(PlugInMain.STR_Increment, VariableDataType.Number);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Version] = new VariableDefinition(PlugInMain.STR_Version, VariableDataType.String);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ErrorCase] = new VariableDefinition(PlugInMain.STR_ErrorCase, VariableDataType.Bool);
            plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetDoubleInputFileName, 0, 4);
            plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_IncrementCounter, 0, 3);
            plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_GetCounter, 0, 2);
        }

        /// <summary>
        /// Unsubscribes with new delegate instances; removal still works because delegate equality
        /// compares target and method.
        /// </summary>
        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            //Call to base is mandatory to setup some behind the scene start-up operation.
            base.Unload(sender, plugInUnloadEventArgs);

            plugInUnloadEventArgs.ScanToPDFInstance.plugInUpdateUIState -=
                new EventHandler<UIEventArgs>(UpdateUIState);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -=
                new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -=
                new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInResolveAppendSituation -=
                new EventHandler<DocumentProductionEventArgs>(DecideOnAppendChoice);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetOutputPath -=
                new EventHandler<OutputPathEventArgs>(GetOutputPath);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFormatOutputPath -=
                new EventHandler<OutputPathEventArgs>(FormatOutputPath);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -=
                new EventHandler<DocumentJobEventArgs>(DocumentSaved);
        }

        protected override void LoadLanguageDependentResources(Object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);

            // The reset control only exists after a reset-control variable was requested, so it
            // may still be null when the language changes.
            if (this._CounterResetUserControl != null)
                this._CounterResetUserControl.LoadLanguageDependentResources(e.Localiser);
        }

        #region UIControl

        private void UpdateUIState(object sender, UIEventArgs e)
        {
            // Only the start-of-acquisition trigger is handled. It tells the host that this plugin
            // overrides the save options and supplies a localised explanation.
            if (e.EventTriggerId != EventTriggerId.AtStartOfAcquisition)
                return;

            e.UIState.OverrideSaveOptions = true;
            e.UIState.OverrideSaveOptionsComment = e.ScanToPDFInstance.Localiser.ResourceString("FileNamer.OverrideSaveOptionsParameterComment.Text");
        }

        #endregion

        #region ParametersManagement
        protected override Boolean ParametersLoad(ParametersManagementEventArgs evArgs, string settingsPath)
        {
            // Counters are loaded before the base loads the remaining settings.
            customCounters.LoadCounters();
            return base.ParametersLoad(evArgs, settingsPath);
        }

        protected override Boolean ParametersFlush(ParametersManagementEventArgs evArgs, string settingsPath)
        {
            // Counters are flushed before the base writes the remaining settings.
            customCounters.FlushCounters();
            return base.ParametersFlush(evArgs, settingsPath);
        }
        #endregion

        #region DocumentProductionControl

        /// <summary>
        /// Sets the output path of a document. A path with valid characters is remembered as the
        /// suggestion. Otherwise the path is cleared; in service mode the failure is also logged
        /// and the job is marked as handled by the plugin.
        /// </summary>
        private void GetOutputPath(object sender, OutputPathEventArgs e)
        {
            // Not activated for this job
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "GetOutputPath"));
                return;
            }

            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, "GetOutputPath");

            // Reset for each document so the error-case variable reflects only the current one.
            namingErrorCase = false;

            // Both attempts share this value by reference, so any change made during the primary
            // attempt carries into the alternate one.
            temporaryIncrementValue = customCounters.GetStoredIncrement();
            currentFileNamer = PlugInSettings.FileNamer;
            // An already invalid document skips the primary namer through short-circuit
            // evaluation. The alternate call's return value is ignored, so there is no third
            // fallback.
            if (e.Document.Invalid || GetOutputPathDecision(currentFileNamer, ref temporaryIncrementValue, e, namingErrorCase, false))
            {
                namingErrorCase = true;
                currentFileNamer = PlugInSettings.FileNamerAlt;
                GetOutputPathDecision(currentFileNamer, ref temporaryIncrementValue, e, namingErrorCase, false);
            }

            if ( e.Document.OutputFilePathHasValidChars)
            {
                suggestedFilePath = e.Document.OutputFilePath;
                return;
            }

            //Is this an error case?
            if (e.ScanToPDFInstance.IsService)
            {
                // Nulls are replaced by empty strings before the localised message is formatted.
                string dumpPath = e.Document.OutputFilePath == null ? string.Empty : e.Document.OutputFilePath;
                string formatPattern = currentFileNamer.FileNameFormat == null ? string.Empty : currentFileNamer.FileNameFormatWithoutNewline;
                String msg = e.ScanToPDFInstance.Localiser.ResourceString("FileNamer.Error.InvalidOutputPath", new Object[] { formatPattern, dumpPath });
                e.ScanToPDFInstance.ScanToPDFUI.WriteLogMessage(InternalName + " " + msg);
                e.JobDoneByPlugIn = true;
            }

            // Reached for any path with invalid characters, whether or not the host runs as a
            // service.
            e.Document.OutputFilePath = null;
        }

        /// <summary>
        /// Second pass, run only when the namer asks for post reformatting: it regenerates the path
        /// with the final flag set to true, reusing the working counter. If GetOutputPath did not
        /// set a namer, the primary one is used. When the new path has invalid characters it is
        /// still assigned, but suggestedFilePath keeps its old value, so DocumentSaved will not
        /// commit the counter.
        /// </summary>
        private void FormatOutputPath(object sender, OutputPathEventArgs e)
        {
            // Not activated for this job
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "FormatOutputPath"));
                return;
            }

            if (currentFileNamer == null)
                currentFileNamer = PlugInSettings.FileNamer;
            if (currentFileNamer != null && currentFileNamer.DoPostReformat)
            {
                e.Document.OutputFilePath = currentFileNamer.GetSuggestionFilePath(e.DefaultSaveFolder, e.Document, ref temporaryIncrementValue, true);
                if ( e.Document.OutputFilePathHasValidChars)
                {
                    suggestedFilePath = e.Document.OutputFilePath;
                    if (currentFileNamer.AutoCreateFolder && !string.IsNullOrEmpty(e.Document.OutputFolder))
                    {
                        try
                        {
                            // Folder creation failures are ignored.
                            Directory.CreateDirectory(e.Document.OutputFolder);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only to ask GetOutputPath to retry with the alternate namer. False means
        /// the outcome is final: a path was set, the save was cancelled, or the path stays invalid.
        /// </summary>
        private bool GetOutputPathDecision(FileNamer fNamer, ref long incrementValue, OutputPathEventArgs e, bool errorCase, bool previewing)
        {

            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, string.Format("Resolving {0}", fNamer.FileNameFormatWithoutNewline));
            // Reset if not to remind too much
            fixedParentFolder = null;
            // Remembered for the backup copy in DocumentSaved.
            lastDefaultSaveFolder = e.DefaultSaveFolder;

            //Compute output file path
            string returnedPath;
            // When BuildFilePath fails, the document keeps its previous path, so the error check
            // below judges that earlier value.
            if (BuildFilePath(e, fNamer, errorCase, previewing, e.DefaultSaveFolder, ref incrementValue, out returnedPath))
            {
                e.Document.OutputFilePath = returnedPath;

                // Without the save dialog, the plugin takes over the job.
                e.JobDoneByPlugIn = !fNamer.ShowFileSaveDialog;

                //Output location
                fixedParentFolder = e.Document.OutputFolder;

                //Ensure no doublons
                if (!errorCase && e.Document.OutputFilePathHasValidChars)
                {
                    // Doblon exists for standard Naming operation -> Jump directly to alternate operation
                    if (fNamer.ForceErrorIfGeneratedFilenameAlreadyExist)
                    {
                        // The duplicate check runs only on the primary attempt with a valid path,
                        // and only if the namer forces an error for existing files; an exception
                        // from File.Exists counts as not existing.
                        var fileExists = false;
                        try
                        {
                            fileExists = File.Exists(returnedPath);
                        }
                        catch
                        {

                        }
                        if (fileExists)
                        {
                            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                ScanToPDFInstance.WriteLine(InternalName, string.Format("Path '{0}' already exists - triggering error case", returnedPath));

                            // Any other ProceedWithAction value falls through to the general check
                            // below, which is skipped because the path is valid, so an existing
                            // file is then accepted.
                            switch (fNamer.OnErrorProceedWith)
                            {
                                case ProceedWithAction.ErrorCase:
                                    {
                                        //Trigger Alternate plugin
                                        return true;
                                    }
                                case ProceedWithAction.CancelSave:
                                    {
                                        e.Cancel = true;
                                        e.DialogResult = false;
                                        e.JobDoneByPlugIn = true;
                                        return false;
                                    }
                            }
                        }
                    }
                }
            }

            #region Error case

            //No valid filepath : 
            if (!e.Document.OutputFilePathHasValidChars)
            {
                // Error case, no availibility to recover
                switch (fNamer.OnErrorProceedWith)
                {
                    // ErrorCase hands over to the alternate namer.
                    case ProceedWithAction.ErrorCase:
                        {
                            //Trigger Alternate plugin
                            return true;
                        }
                    // CancelSave cancels the job, reports a negative dialog result and marks the
                    // job as handled by the plugin.
                    case ProceedWithAction.CancelSave:
                        {
                            e.Cancel = true;
                            e.DialogResult = false;
                            e.JobDoneByPlugIn = true;
                            return false;
                        }
                }
            }

            #endregion

            // Reached on success, or on an invalid path whose action is neither ErrorCase nor
            // CancelSave.
            return false;
        }

        /// <summary>
        /// Generates a path with the given namer, rejects results without valid characters, roots
        /// relative paths in the default folder and may create the target directory. Exceptions
        /// from the namer are swallowed and leave returnedPath null. Returns false only for a
        /// rejected path.
        /// </summary>
        private bool BuildFilePath(DocumentJobEventArgs e, FileNamer fileNamer, bool errorCase, bool previewing, string defaultSaveFolder, ref long incrementValue, out string returnedPath)
        {
            returnedPath = null;

            try
            {
                returnedPath = fileNamer.GetSuggestionFilePath(defaultSaveFolder, e.Document, ref incrementValue, false);
            }
            catch
            {
            }

            if (!ScanToPDFDocument.HasValidChars(returnedPath))
            {
                if (!string.IsNullOrEmpty(returnedPath))
                {
                    // The message appears only for a non-empty invalid path, and only when the
                    // primary namer's action is not ErrorCase or this is already the error
                    // attempt. Example: primary action ErrorCase with errorCase false shows
                    // nothing, because the alternate namer runs next. The action is read from the
                    // primary namer even when another namer is passed.
                    if (PlugInSettings.FileNamer.OnErrorProceedWith != ProceedWithAction.ErrorCase || (PlugInSettings.FileNamer.OnErrorProceedWith == ProceedWithAction.ErrorCase && errorCase))
                    {
                        // Previews never show the message.
                        if (!previewing)
                        {
                            var msg = ScanToPDFInstance.Localiser.ResourceString("FileNamer.Error.EmptyOrInvalid", new Object[] { returnedPath });
                            if (!string.IsNullOrEmpty(msg))
                                ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Ok, msg);
                        }
                    }
                }

                return false;
            }

            // Example: "scan_12.pdf" with default folder "Out" becomes "Out\scan_12.pdf"; full
            // paths are kept as they are.
            if (!ScanToPDFDocument.IsFullPath(returnedPath) && !string.IsNullOrEmpty(defaultSaveFolder))
                returnedPath = Path.Combine(defaultSaveFolder, returnedPath);


            // The directory is created before the file is saved; failures are ignored.
            if (fileNamer.AutoCreateFolder && !previewing && !string.IsNullOrEmpty(returnedPath))
            {
                var dirName = Path.GetDirectoryName(returnedPath);
                if (!string.IsNullOrEmpty(dirName))
                {
                    try
                    {
                        Directory.CreateDirectory(dirName);
                    }
                    catch
                    {
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the current namer's append choice to the document. The plugin settles the choice
        /// itself unless that namer asks for the append dialog. Depends on GetOutputPath or
        /// FormatOutputPath having set currentFileNamer.
        /// </summary>
        private void DecideOnAppendChoice(object sender, DocumentProductionEventArgs e)
        {
            // Not activated for this job
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "DecideOnAppendChoice"));
                return;
            }
            e.Document.AppendChoice = currentFileNamer.AppendChoice;
            e.JobDoneByPlugIn = !currentFileNamer.ShowAppendChoiceDialog;
        }
        #endregion

        #region IScanToPDFPlugIn
        /// <summary>
        /// After a save, copies the file to a backup path built by the backup namer when the backup
        /// condition script evaluates true. It then commits the working counter if the saved path
        /// is the one this plugin suggested, and clears the suggestion for the next document.
        /// </summary>
        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            // Not activated for this job
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "DocumentSaved"));
                return;
            }

            if (!string.IsNullOrEmpty(e.Document.OutputFilePath))
            {
                var runCondition = false;
                var expressionParser = ScanToPDFInstance.GetExpressionParser(PlugInSettings.BackupConditionScript);
                // The saved document is the parser's context, so the condition can refer to its
                // properties.
                expressionParser.ContextualDocument = e.Document;

                // A condition that fails to parse counts as false and skips the backup.
                if (expressionParser.TryParseCondition(out runCondition)
                    && runCondition)
                {
                    string returnedPath;
                    // The backup path is built from the folder remembered in GetOutputPathDecision
                    // and the same working counter, never as an error attempt and never as a
                    // preview.
                    if (BuildFilePath(e, PlugInSettings.FileNamerBackup, false, false, lastDefaultSaveFolder, ref temporaryIncrementValue, out returnedPath))
                    {
                        if (!string.IsNullOrEmpty(returnedPath))
                        {
                            try
                            {
                                if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    e.ScanToPDFInstance.WriteLine(InternalName, String.Format("Copying {0} to {1}", e.Document.OutputFilePath, returnedPath));

                                // File.Copy without overwrite: an existing backup file makes it
                                // throw, and the exception is only logged.
                                File.Copy(e.Document.OutputFilePath, returnedPath);
                            }
                            catch (Exception ex)
                            {
                                if (e.ScanToPDFInstance.TraceSwitch.TraceError)
                                    e.ScanToPDFInstance.WriteLine(InternalName, String.Format("An exception has been thrown copying {0} to {1}\n{2} ", e.Document.OutputFilePath, returnedPath, ex.Message));
                            }
                        }
                    }
                }
            }
            // A path changed after the suggestion, for example in the save dialog, no longer
            // matches, so nothing is committed and stored counters keep their earlier values.
            if (string.Compare(suggestedFilePath, e.Document.OutputFilePath, true) == 0)
            {
                // The working counter is written back only when it differs from storage; pending
                // updates of other counters are flushed either way.
                if (customCounters.GetStoredIncrement() != temporaryIncrementValue)
                    customCounters.FlushCustomIncrementValue(null, temporaryIncrementValue);
                customCounters.FlushPendingUpdates();
            }
            suggestedFilePath = string.Empty;
        }
        #endregion

        #region Variable/Function support

        /// <summary>
        /// Answers the error-case flag and the three reset-control names, compared
        /// case-insensitively; any other name is left without a value.
        /// </summary>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            if (string.Compare(e.VariableName, STR_ErrorCase, true) == 0)
            {
                e.Value = namingErrorCase;
                e.HasValue = true;
                return;
            }

            if ( string.Compare(e.VariableName, STR_CounterResetControl, true) == 0 || string.Compare(e.VariableName, STR_JobResetControl, true) == 0 || string.Compare(e.VariableName, STR_AlphaCounterResetControl, true) == 0)
            {
                if (_CounterResetUserControl == null)
                {
                    // The job variant hides the value offset; IsAlpha is set from the alpha name.
                    _CounterResetUserControl = new CounterResetUserControl();
                    if ( string.Compare(e.VariableName, STR_JobResetControl, true) == 0)
                        _CounterResetUserControl.HasValueOffset = false;
                    _CounterResetUserControl.IsUIButton = true;
                    // The control reads and writes stored counters through these delegates, keyed
                    // by a counter name string.
                    _CounterResetUserControl.GetStoredIncrement = (Func<string, long>)customCounters.LoadCustomIncrementValue;
                    _CounterResetUserControl.SetStoredIncrement = (Action<string, long>)customCounters.FlushCustomIncrementValue;
                    _CounterResetUserControl.Localiser = ScanToPDFInstance.Localiser;
                    _CounterResetUserControl.LoadLanguageDependentResources(ScanToPDFInstance.Localiser);
                    // Starts at the stored base counter value.
                    _CounterResetUserControl.Counter = customCounters.GetStoredIncrement();
                    _CounterResetUserControl.IsAlpha = string.Compare(e.VariableName, STR_AlphaCounterResetControl, true) == 0;
                }
                e.Value = _CounterResetUserControl;
                e.HasValue = true;
                return;

            }
        }

        void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {

            if (string.Compare(e.FunctionName, STR_Func_GetDoubleInputFileName, true) == 0)
            {
                // The document watcher is off while the modal dialog is open; the finally block
                // turns it back on even if the dialog throws.
                e.ScanToPDFInstance.BroadcastUICommand(UICommand.DisableDocumentWatcher);
                try
                {
                    string fileNamerOnError = e.FunctionParameters.GetStringParameter(1);
                    string fileNamerOnErrorRecover1 = e.FunctionParameters.GetStringParameter(2);
                    string fileNamerOnErrorRecover2 = e.FunctionParameters.GetStringParameter(3);
                    string captionSuffix = e.FunctionParameters.GetStringParameter(4);

                    FilenameDoubleInputSaveFileDialog filenameDoubleInputDlg = new FilenameDoubleInputSaveFileDialog(this, fileNamerOnError, fileNamerOnErrorRecover1, fileNamerOnErrorRecover2, captionSuffix);
                    DialogResult dlgResult = filenameDoubleInputDlg.ShowDialog();
                    // FileName is returned even on cancel, but HasValue is true only for OK.
                    e.Value = filenameDoubleInputDlg.FileName;
                    e.HasValue = (dlgResult == DialogResult.OK);
                }
                finally
                {
                    e.ScanToPDFInstance.BroadcastUICommand(UICommand.EnableDocumentWatcher);
                }
            }
            // IncrementCounter and GetCounter share parameter parsing; GetCounter only reads the
            // value.
            if (string.Compare(e.FunctionName, STR_Func_IncrementCounter, true) == 0 || string.Compare(e.FunctionName, STR_Func_GetCounter, true) == 0)
            {
                var doIncrement = (string.Compare(e.FunctionName, STR_Func_IncrementCounter, true) == 0);
                // Captured before the filter is applied, so an IncrementCounter call still flushes
                // pending updates even when its filter suppresses the increment.
                var noFlush = doIncrement;
                string counterName = null;
                int stepValue = 1;
                bool applyIncrement = true;

                // Two parameter sources: evaluated FunctionParams (name, step, filter) when
                // operand parameters are not used, otherwise FunctionParameters read by position.
                if (!e.UseOperandParameters && e.FunctionParams != null && e.FunctionParams.Count > 0)
                {
                    counterName = (string)e.FunctionParams[0];
                    if (e.FunctionParams.Count > 1)
                        stepValue = (int)e.FunctionParams[1];
                    if (e.FunctionParams.Count > 2)
                    {
                        var filterValue = e.FunctionParams[2];
                        if (filterValue != null)
                            try
                            {
                                // A filter that cannot be converted to bool disables the
                                // increment.
                                applyIncrement = Convert.ToBoolean(filterValue);
                            }
                            catch
                            {
                                applyIncrement = false;
                            }
                    }
                }
                else if (e.FunctionParameters != null)
                {
                    counterName = e.FunctionParameters.GetStringParameter(1);
                    // The step is read only for IncrementCounter. A 64-bit value outside Int32
                    // range makes Convert.ToInt32 throw, which is caught and leaves the step at 1.
                    if (doIncrement)
                    {
                        var stepParameter = e.FunctionParameters.GetParameter(2);
                        if (stepParameter != null && stepParameter is Int32 || stepParameter is Int64)
                        {
                            try
                            {
                                stepValue = Convert.ToInt32(stepParameter);
                            }
                            catch
                            {
                            }
                        }

                    }
                    var filterParameter = e.FunctionParameters.GetParameter(3);
                    if (filterParameter != null)
                    {
                        // A present filter starts as false, so a failed conversion skips the
                        // increment.
                        applyIncrement = false;
                        try
                        {
                            applyIncrement = Convert.ToBoolean(filterParameter);
                        }
                        catch
                        {
                            applyIncrement = false;
                        }
                    }
                }

                // Example: IncrementCounter("Pages", 2, false) ends with doIncrement false, so the
                // stored "Pages" value is only read, yet pending updates are still flushed.
                doIncrement &= applyIncrement;

                long counterValue = -1;
                // An empty name or "Global" in any case selects the base counter. Only its
                // increment is mirrored into temporaryIncrementValue, the working value that
                // DocumentSaved later compares and commits.
                if (string.IsNullOrEmpty(counterName) || string.Compare(counterName, "Global", true) == 0)
                {
                    // Base counter
                    if (doIncrement)
                    {
                        counterValue = customCounters.GetIncrementedCustomCounter(null, stepValue);
                        temporaryIncrementValue = counterValue;
                    }
                    else
                        counterValue = customCounters.GetStoredIncrement((string)null);
                }
                else
                {
                    counterValue = doIncrement ? customCounters.GetIncrementedCustomCounter(counterName, stepValue) : customCounters.GetStoredIncrement(counterName);
                }
                // A value of -1 or below yields no result.
                if (counterValue > -1)
                {
                    e.Value = counterValue;
                    e.HasValue = true;

                    // Update global reference Updated control if associated
                    if (doIncrement && _CounterResetUserControl != null && _CounterResetUserControl.AssociatedId == counterName)
                    {
                        // From another thread, the update is marshalled to the control's UI
                        // thread.
                        if (_CounterResetUserControl.InvokeRequired)
                        {
                            Action<long> del = (v) => { _CounterResetUserControl.SetCounter(v); };
                            _CounterResetUserControl.Invoke(del, counterValue);
                        }
                        else
                            _CounterResetUserControl.Counter = counterValue;
                    }

                    if (noFlush && customCounters != null)
                        customCounters.FlushPendingUpdates();
                }
                else
                {
                    e.HasValue = false;
                }
            }
        }
        #endregion

        #endregion
    }
}
