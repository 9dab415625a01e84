/*
 * A plug-in that lets the user choose the active document profile, remembers that choice between
 * runs, and keeps the profile list, profile files and settings UI in step. Load subscribes
 * handlers to the host's events, registers the DocumentProfileName variable and the
 * SetDocumentProfile function, and then picks a starting profile from the command line, the last
 * saved value or the host's current profile. BuildUI creates the selector frame once and attaches
 * it to the profile collection, UpdateUIState enables or disables it, and DocumentProfileChanged
 * syncs the frame, saves the new profile to a file and runs the global script. Fixed settings
 * (frame visibility, global script, sort list) are read and written under configuration paths
 * built from the host's and the plug-in's internal names. ParametersManagement handles profile
 * create, delete, rename and copy events.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Vallator;
using Vallator.Win32;
using Vallator.Core;
using Vallator.Core.Localisation;
using Vallator.Parsers;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.DocumentProfileSelector
{
    /// <summary>
    ///  Main Document Profile Selector class.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DocumentProfileSelectorSettings,DocumentProfileSelectorSettingsPage,PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>, IScanToPDFPlugIn
    {
        #region Internal properties

        /// <summary>
        /// LoadFixedPluginSettings fills the SortList field directly through an out argument and
        /// then installs this object as the profile collection's comparer. SaveFixedPluginSettings
        /// writes the list back only when it has entries.
        /// </summary>
        internal DocumentProfileComparer DocumentProfileSorter;
        #endregion

        #region Private properties

        /// <summary>
        /// Starts as true here and is set to true again before each configuration read, so a
        /// missing entry leaves the frame visible. BuildUI and SaveEditSettings apply it to the
        /// main frame.
        /// </summary>
        internal bool ProfileSelectorVisibleOnUI { get; set; }

        /// <summary>
        /// Exposes the base class's property page. It can be null or already disposed, so every use
        /// in ParametersManagement checks both before calling it.
        /// </summary>
        private DocumentProfileSelectorSettingsPage settingsPage { get { return PropertyPage; } }

        #endregion

        #region Commands and Functions

        /// <summary>
        /// EvaluateFunction matches this name without regard to case.
        /// </summary>
        private const string STR_Func_SetDocumentProfile = "SetDocumentProfile";
        private const string STR_Visible = "visible";

        #endregion

        #region Loading and Unloading

        public PlugInMain() : base(Assembly.GetExecutingAssembly(), 
                                    "DocumentProfileSelector", "Document profile selector",
                                    ScanToPDFModule.ScanToPDFModuleID.DocumentProfileSelector, false, false)
        {
            // These defaults are in place before Load reads the stored settings, so anything
            // missing from configuration falls back to them.
            DocumentProfileSorter = new DocumentProfileComparer();
            ProfileSelectorVisibleOnUI = true;
            GlobalActionScript = string.Empty;
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);

            // The flag is cleared before the settings object is created on the next line.
            IsDocumentProfileDependent = false;

            PlugInSettings = new DocumentProfileSelectorSettings(this);

            // Each subscription here has a matching removal in Unload. A new handler has to be
            // added in both places, or it stays attached after the plug-in unloads.
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += new EventHandler<UIEventArgs>(BuildUI);
            plugInLoadEventArgs.ScanToPDFInstance.plugInUpdateUIState += new EventHandler<UIEventArgs>(UpdateUIState);
            plugInLoadEventArgs.ScanToPDFInstance.plugInApplicationStartup += new EventHandler<ScanToPDFCancelBaseEventArgs>(ApplicationStartup);
            plugInLoadEventArgs.ScanToPDFInstance.plugInMessage += new EventHandler<MessageEventArgs>(ProcessApplicationMessage);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor += new EventHandler<GetTasksToWaitForEventArgs>(GetTasksToWaitFor);
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += new EventHandler<GetVariableValueEventArgs>(GetVariableValue);

            // Defines this plugIn variables
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions.Add("DocumentProfileName", new VariableDefinition("DocumentProfileName", VariableDataType.String));

            // Defines this plugIn functions
            plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_SetDocumentProfile, 1, 2);

            // With force set to true, the starting profile falls back to the saved value or the
            // host's current profile when the command line names none. This runs after the
            // handlers are attached, so any profile-changed notification raised by the assignment
            // reaches DocumentProfileChanged.
            LoadDocumentProfileFromCommand(true);
        }

        /// <summary>
        /// Each removal passes a new delegate instance. This works because delegates compare equal
        /// when they have the same target object and method.
        /// </summary>
        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= new EventHandler<UIEventArgs>(BuildUI);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInUpdateUIState -= new EventHandler<UIEventArgs>(UpdateUIState);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInApplicationStartup -= new EventHandler<ScanToPDFCancelBaseEventArgs>(ApplicationStartup);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInMessage -= new EventHandler<MessageEventArgs>(ProcessApplicationMessage);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInApplicationStartup -= new EventHandler<ScanToPDFCancelBaseEventArgs>(ApplicationStartup);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor -= new EventHandler<GetTasksToWaitForEventArgs>(GetTasksToWaitFor);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= new EventHandler<EvaluateFunctionEventArgs>(EvaluateFunction);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= new EventHandler<GetVariableValueEventArgs>(GetVariableValue);
        }

        /// <summary>
        /// The main frame exists only after BuildUI has created it. Until then there is nothing to
        /// localise, and BuildUI loads the frame's resources itself once it has created it.
        /// </summary>
        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);

            if (uiDocumentProfileSelectorFrame != null)
            {
                // Load all resources from the upper control
                uiDocumentProfileSelectorFrame.LoadLanguageDependentResources(e.Localiser);
            }
        }

        #endregion

        #region Plugin settings management

        /// <summary>
        /// The three stored values are read independently. A missing value keeps its default and
        /// makes the result false, but the remaining values are still read. Example: visibility
        /// found, script missing, sort list found → the visibility is applied, the script stays
        /// empty, the sorter is installed, and the method returns false.
        /// </summary>
        protected override bool LoadFixedPluginSettings()
        {
            bool retVal = base.LoadFixedPluginSettings();

            // The default is restored before the read, so a failed read cannot keep a value left
            // over from an earlier load.
            ProfileSelectorVisibleOnUI = true;
            
            bool visibility;
            if (ScanToPDFInstance.GetApplicationData(DataType.Configuration,
                                                        ProfileSelectorVisibleOnUIPath,
                                                        out visibility))
            {
                ProfileSelectorVisibleOnUI = visibility;
            }
            else
            {
                retVal = false;
            }

            GlobalActionScript = string.Empty;

            string actionScript;
            if (ScanToPDFInstance.GetApplicationData(DataType.Configuration,
                                                        GlobalActionScriptPath,
                                                        out actionScript))
            {
                GlobalActionScript = actionScript;
            }
            else
            {
                retVal = false;
            }

            // On success the comparer is installed and the attached frames are refreshed, so their
            // lists show the new order. On failure the comparer is not assigned.
            if (ScanToPDFInstance.GetApplicationData(DataType.Configuration, SortListPath, out DocumentProfileSorter.SortList))
            {
                ScanToPDFInstance.DocumentProfiles.Comparer = DocumentProfileSorter;
                ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Mirrors LoadFixedPluginSettings. Every write is attempted even if an earlier one fails,
        /// and any failure makes the result false.
        /// </summary>
        protected override bool SaveFixedPluginSettings()
        {
            bool retVal = base.SaveFixedPluginSettings();

            if (!ScanToPDFInstance.SaveApplicationData(DataType.Configuration,
                                                        ProfileSelectorVisibleOnUIPath,
                                                        ProfileSelectorVisibleOnUI))
            {
                retVal = false;
            }

            if (!ScanToPDFInstance.SaveApplicationData(DataType.Configuration,
                                                        GlobalActionScriptPath,
                                                        GlobalActionScript))
            {
                retVal = false;
            }

            // A null or empty sort list is skipped without affecting the result, so this method
            // leaves any entry stored earlier untouched.
            if ((DocumentProfileSorter.SortList != null && DocumentProfileSorter.SortList.Count > 0) &&
                !ScanToPDFInstance.SaveApplicationData(DataType.Configuration, SortListPath, DocumentProfileSorter.SortList))
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Example: with host internal name "Host" and plug-in internal name "Plugin", the path is
        /// "/Host/Plugin/ProfileSelectorVisible". The other two paths follow the same pattern.
        /// </summary>
        private string ProfileSelectorVisibleOnUIPath
        {
            get { return string.Format("/{0}/{1}/ProfileSelectorVisible", ScanToPDFInstance.InternalName, InternalName); }
        }

        private string GlobalActionScriptPath
        {
            get { return string.Format("/{0}/{1}/Script", ScanToPDFInstance.InternalName, InternalName); }
        }

        private string SortListPath
        {
            // The path ends in Item, so each element of the sort list is stored under the same
            // repeated node name.
            get { return string.Format("/{0}/{1}/Sort/Item", ScanToPDFInstance.InternalName, InternalName); }
        }

        #endregion

        #region plugIn core

        #region Event handlers

        /// <summary>
        /// The main-window frame is created by BuildUI. The options frame is created on request by
        /// GetVariableValue, starts hidden, and is recreated if it has been disposed.
        /// </summary>
        private DocumentSelectorFrame uiDocumentProfileSelectorFrame = null;
        private DocumentSelectorFrame optionsDocumentProfileSelectorFrame = null;

        /// <summary>
        /// A new array is built on every access, so callers cannot change a shared list.
        /// </summary>
        internal string[] ValidTriggers => new string[] {
            EventTriggerId.ApplicationStartup.ToString(),
            EventTriggerId.FileOpenComplete.ToString(),
            EventTriggerId.FileCloseComplete.ToString()
        };

        /// <summary>
        /// An empty value means DocumentProfileChanged runs no script. The value is loaded from,
        /// and saved to, GlobalActionScriptPath.
        /// </summary>
        internal string GlobalActionScript
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing if BuildUI has not yet created the main frame.
        /// </summary>
        private void ApplicationStartup(object sender, ScanToPDFCancelBaseEventArgs e)
        {
            if(uiDocumentProfileSelectorFrame != null)
            {
                uiDocumentProfileSelectorFrame.ActivateProfileChange();
            }
        }

        /// <summary>
        /// Adds the UI elements of this plugin
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">UIEventArgs.</param>
        private void BuildUI(object sender, UIEventArgs e)
        {
            // The frame is created only while it is still null, on either of these two triggers.
            // It is created only if the UI reports a Size for the DocumentProfileFrameSize
            // element. If it does not, the frame stays null and a later event tries again.
            if (e.EventTriggerId == EventTriggerId.CreateMainWindow || e.EventTriggerId == EventTriggerId.UpdateUIState)
            {
                if (uiDocumentProfileSelectorFrame == null)
                {
                    try
                    {
                        object obj = e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.DocumentProfileFrameSize);
                        if (obj is System.Drawing.Size)
                        {
                            // The frame is attached under a fixed key and the lists are refreshed
                            // before it is sized and shown, so it already holds the profile names
                            // when it appears.
                            uiDocumentProfileSelectorFrame = new DocumentSelectorFrame(e.ScanToPDFInstance);
                            // We need to attach this frame of type IDocumentProfileSelector
                            ScanToPDFInstance.DocumentProfiles.AttachFrame("documentSelectorFrame", uiDocumentProfileSelectorFrame);

                            // Refresh the list of values
                            ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();

                            // Only the width is taken from the reported size, and the frame is
                            // docked at the top of its container.
                            uiDocumentProfileSelectorFrame.Width = ((System.Drawing.Size)obj).Width;
                            uiDocumentProfileSelectorFrame.Dock = System.Windows.Forms.DockStyle.Top;
                            // Update GUI elements
                            uiDocumentProfileSelectorFrame.Visible = ProfileSelectorVisibleOnUI;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are written to the trace only when error tracing is on.
                        // Otherwise they are swallowed.
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            ScanToPDFInstance.WriteLine(InternalName, "An unhandled exception has been thrown\n" + ex.Message);
                        }
                    }
                }
            }

            // Update the display language
            if (uiDocumentProfileSelectorFrame != null)
            {
                // Once the frame exists, it is added to the client panel on every BuildUI call,
                // whatever the trigger.
                try
                {
                    e.ClientAreaPanel.AddClientControls(uiDocumentProfileSelectorFrame);
                }
                catch (Exception ex)
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        ScanToPDFInstance.WriteLine(InternalName, "An unhandled exception has been thrown\n" + ex.Message);
                    }
                }

                // Load all resources from the upper control
                uiDocumentProfileSelectorFrame.LoadLanguageDependentResources(e.ScanToPDFInstance.Localiser);
            }
        }


        /// <summary>
        /// Only UpdateCommandLine is handled. It passes force as false, so the profile changes only
        /// when the new command line names one.
        /// </summary>
        private void ProcessApplicationMessage(object sender, MessageEventArgs e)
        {
            switch (e.MessageName)
            {
                case "UpdateCommandLine":
                    LoadDocumentProfileFromCommand(false);
                    break;

                default:
                    break;
            }


        }


        /// <summary>
        /// Runs the per-profile action script only when the event's trigger matches the configured
        /// one. The script is evaluated as an expression, and a non-blank result becomes the active
        /// profile. Example: a result of "Invoices" sets the profile to "Invoices", while a result
        /// of "  " leaves it unchanged.
        /// </summary>
        private void GetTasksToWaitFor(object sender, GetTasksToWaitForEventArgs e)
        {
            if (e.EventTriggerId == PlugInSettings.Trigger)
            {
                // The event that is being raised is for current plugIn
                // We need to check what to do
                string actionScript = PlugInSettings.ActionScript;
                if (!string.IsNullOrEmpty(actionScript))
                {
                    // The parser is obtained for the script, and the same script text is then
                    // passed again for evaluation.
                    ExpressionParser expressionParser = e.ScanToPDFInstance.GetExpressionParser(actionScript);
                    string profile;
                    if (expressionParser.TryParseExpression(actionScript, out profile))
                    {
                        if (!string.IsNullOrWhiteSpace(profile))
                        {
                            ScanToPDFInstance.DocumentProfile = profile;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The steps run in this order: show the new profile in the frame, persist it, then run the
        /// global script. LoadDocumentProfileFromCommand reads the persisted value at the next
        /// startup when the command line names no profile.
        /// </summary>
        private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
        {
            if(uiDocumentProfileSelectorFrame != null)
            {
                uiDocumentProfileSelectorFrame.SetSelectedValue(e.DocumentProfile);
            }

            // We need to save the current profile
            if (!ScanToPDFInstance.SaveCurrentProfileValueToFile(e.DocumentProfile))
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Error writing current profile!");
                }
            }

            // Execute the global action script, if any
            string actionScript = GlobalActionScript;
            if (!string.IsNullOrEmpty(actionScript))
            {
                // The global script is run as a script, and its result is ignored.
                e.ScanToPDFInstance.GetExpressionParser(actionScript).TryParseScript();
            }
        }

        /// <summary>
        /// For each profile event, this updates the profile list and the file on disk, refreshes
        /// the attached frames, and updates the settings page if it is open.
        /// </summary>
        protected override void ParametersManagement(object sender, ParametersManagementEventArgs e)
        {
            base.ParametersManagement(sender, e);

            string profilePath = null;
            int index;
            DocumentProfile docProfile;
            switch (e.EventTriggerId)
            {
                case EventTriggerId.DocumentProfileCreate:
                    // A template settings file is written only when the settings folder exists. If
                    // it does not, the profile is listed without a file being created here.
                    ScanToPDFInstance.DocumentProfiles.List.Add(e.Profile);
                    if (Directory.Exists(e.ScanToPDFInstance.DocumentProfiles.SettingsFolder))
                    {
                        IPlugInSettings settingsTemplate = new DocumentProfileSelectorSettings(this);
                        settingsTemplate.SaveToXMLFile(e.Profile.Path);
                    }
                    ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
                    if (settingsPage != null && !settingsPage.IsDisposed)
                    {
                        settingsPage.AddDocumentProfileToListview(e.Profile, true);
                    }
                    break;

                case EventTriggerId.DocumentProfileDelete:
                    // The profile is removed from the list before its file is deleted. The frames
                    // are then refreshed so they stop offering it.
                    ScanToPDFInstance.DocumentProfiles.List.Remove(e.Profile);
                    GlobalHelper.DeleteFile(e.Profile.Path);
                    ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
                    if (settingsPage != null && !settingsPage.IsDisposed)
                    {
                        settingsPage.RemoveDocumentProfileFromListview(e.Profile);
                    }
                    break;

                case EventTriggerId.DocumentProfileRename:
                    // The index is captured first so the renamed profile can take the same
                    // position. A profile that is not in the list is ignored.
                    index = ScanToPDFInstance.DocumentProfiles.List.IndexOf(e.Profile);
                    if (index >= 0)
                    {
                        try
                        {
                            profilePath = ScanToPDFInstance.DocumentProfiles.GetProfilePathFromName(e.DestinationProfileName);
                            // File.Move throws if the destination already exists. The catch logs
                            // the error, and break leaves the list unchanged.
                            File.Move(e.Profile.Path, profilePath);
                        }
                        catch (Exception ex)
                        {
                            if (ScanToPDFInstance.TraceSwitch.TraceError)
                            {
                                ScanToPDFInstance.WriteLine(InternalName, "Error renaming profile\n" + ex.Message);
                            }
                            break;
                        }
                        // The replacement is built from the new path and inserted at the old
                        // index. Example: a profile at index 2 is renamed and the new entry is
                        // again at index 2, so the order is kept.
                        DocumentProfile renamedDocProfile = new DocumentProfile(profilePath);
                        try
                        {
                            ScanToPDFInstance.DocumentProfiles.List.Remove(e.Profile);
                            ScanToPDFInstance.DocumentProfiles.List.Insert(index, renamedDocProfile);
                        }
                        catch { }
                        ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
                        if (settingsPage != null && !settingsPage.IsDisposed)
                        {
                            // The page receives both the old and the new object, so it can find
                            // the old row and replace it.
                            settingsPage.RenameDocumentProfileInListview(e.Profile, renamedDocProfile);
                        }
                    }
                    break;

                case EventTriggerId.DocumentProfileCopy:
                    try
                    {
                        // File.Copy here does not overwrite, so an existing destination throws and
                        // nothing is added to the list. A successful copy is appended at the end
                        // of the list.
                        profilePath = ScanToPDFInstance.DocumentProfiles.GetProfilePathFromName(e.DestinationProfileName);
                        File.Copy(e.Profile.Path, profilePath);
                    }
                    catch (Exception ex)
                    {
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            ScanToPDFInstance.WriteLine(InternalName, "Error copying profile\n" + ex.Message);
                        }
                        break;
                    }
                    docProfile = new DocumentProfile(profilePath);
                    ScanToPDFInstance.DocumentProfiles.List.Add(docProfile);
                    ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
                    if (settingsPage != null && !settingsPage.IsDisposed)
                    {
                        settingsPage.AddDocumentProfileToListview(docProfile, true);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The selector is enabled only when the UI state allows profile changes and the
        /// application is Idle or TaskWaiting. Example: changes are allowed but the state is
        /// anything else → the selector is disabled.
        /// </summary>
        private void UpdateUIState(object sender, UIEventArgs e)
        {
            if (e.EventTriggerId == EventTriggerId.UpdateUIState && uiDocumentProfileSelectorFrame != null)
            {
                // The enable decision and the Enabled assignment run inside ExecuteUIAction.
                e.ScanToPDFInstance.ScanToPDFUI.ExecuteUIAction(delegate
                {
                    bool enableProfileSelector = e.UIState.AllowDocumentProfileChange &&
                                                    (e.ScanToPDFInstance.CurrentApplicationState == ApplicationState.Idle ||
                                                        e.ScanToPDFInstance.CurrentApplicationState == ApplicationState.TaskWaiting);

                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    {
                        ScanToPDFInstance.WriteLine(InternalName, string.Format("enableProfileSelector={0} e.UIState.AllowDocumentProfileChange={1} e.ScanToPDFInstance.CurrentApplicationState={2}",
                                                    enableProfileSelector, e.UIState.AllowDocumentProfileChange, e.ScanToPDFInstance.CurrentApplicationState));
                    }

                    uiDocumentProfileSelectorFrame.Enabled = enableProfileSelector;
                });
            }
        }

        /// <summary>
        /// The first parameter is used if it names an existing profile. Otherwise the second
        /// parameter is used as it is, without checking that it exists. Example:
        /// SetDocumentProfile("Unknown", "Default") sets "Default". If the chosen name is null or
        /// empty, the profile is left unchanged.
        /// </summary>
        private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {
            if (string.Compare(e.FunctionName, STR_Func_SetDocumentProfile, true) == 0)
            {
                // @param Name of the profile we want to change or just depending on cases
                string profileName = e.FunctionParameters.GetStringParameter(1);

                // We want to find out if op1 exists and is not null
                if (!ProfileDoesExistAndIsNotNull(e, profileName))
                {
                    profileName = e.FunctionParameters.GetStringParameter(2);
                }

                if (!string.IsNullOrEmpty(profileName))
                {
                    ScanToPDFInstance.DocumentProfile = profileName;
                }
            }
        }

        /// <summary>
        /// Returns false for null or empty names. Otherwise the name must appear in the
        /// collection's Names.
        /// </summary>
        private bool ProfileDoesExistAndIsNotNull(EvaluateFunctionEventArgs e, string profileName)
        {
            if (string.IsNullOrEmpty(profileName))
            {
                return false;
            }

            return e.ScanToPDFInstance.DocumentProfiles.Names.Contains(profileName);
        }

        /// <summary>
        /// Answers only the "_documentProfileSettingsFrame" variable. Repeated requests get the
        /// same hidden frame instance until it is disposed, and then a new one is built and
        /// attached.
        /// </summary>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            if (e.VariableName == "_documentProfileSettingsFrame")
            {
                if (optionsDocumentProfileSelectorFrame == null || optionsDocumentProfileSelectorFrame.IsDisposed)
                {
                    optionsDocumentProfileSelectorFrame = new DocumentSelectorFrame(e.ScanToPDFInstance, false);
                    optionsDocumentProfileSelectorFrame.Name = e.VariableName;
                    // We need to attach this frame of type IDocumentProfileSelector
                    e.ScanToPDFInstance.DocumentProfiles.AttachFrame(e.VariableName, optionsDocumentProfileSelectorFrame);

                    // Update GUI elements
                    optionsDocumentProfileSelectorFrame.Visible = false;
                }

                e.Value = optionsDocumentProfileSelectorFrame;
                // Setting HasValue marks the variable as answered by this plug-in.
                e.HasValue = true;
            }
        }

        /// <summary>
        /// After the base saves the edited settings, the current visibility is applied to the main
        /// frame and the UI is asked to refresh its state, so the enable rules are checked again.
        /// </summary>
        public override void SaveEditSettings(DocumentProfileSelectorSettings editSettings)
        {
            base.SaveEditSettings(editSettings);

            // Update GUI elements
            if (uiDocumentProfileSelectorFrame != null)
            {
                uiDocumentProfileSelectorFrame.Visible = ProfileSelectorVisibleOnUI;
            }

            // Update UI states
            ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.RefreshUIState);
        }

        #endregion

        /// <summary>
        /// The command-line names are tried in order (doctype, documenttype, documentprofile), and
        /// the first one that is present wins. Example: documenttype=A and documentprofile=B gives
        /// A. The method text is used only in the trace message.
        /// </summary>
        private void LoadDocumentProfileFromCommand(bool force)
        {
            string profileName = null;
            object documentType = ScanToPDFInstance.CommandLineArguments["doctype"];
            if (documentType == null)
            {
                documentType = ScanToPDFInstance.CommandLineArguments["documenttype"];
            }

            if (documentType == null)
            {
                documentType = ScanToPDFInstance.CommandLineArguments["documentprofile"];
            }

            string method;
            if (documentType != null)
            {
                profileName = (string)documentType;
                method = "switch";
            }
            else
            {
                // Without force and without a command-line value, the current profile is kept.
                if (!force)
                {
                    return;
                }
                // The user has not clearly defined the value for document type to be set
                // We are going to look if we saved it last time
                if (!(ScanToPDFInstance.LoadCurrentProfileValueFromFile(out profileName) && !string.IsNullOrEmpty(profileName)))
                {
                    // If there is no usable saved value, the host's current profile is assigned
                    // back to itself.
                    profileName = ScanToPDFInstance.DocumentProfile;
                    method = "obtained";
                }
                else
                {
                    method = "last";
                }
            }
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                ScanToPDFInstance.WriteLine(InternalName, string.Format("Default document profile should be set from {0}, value is {1}", method, profileName));
            }

            ScanToPDFInstance.DocumentProfile = profileName;
        }

        #region IPlugIn<DocumentProfileSelectorSettings> Members

        /// <summary>
        /// These explicit interface members forward to the matching base-class members.
        /// </summary>
        IScanToPDF ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.ScanToPDFInstance
        {
            get { return this.ScanToPDFInstance; }
        }

        DocumentProfileSelectorSettings ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.PlugInSettings
        {
            get { return this.PlugInSettings; }
        }

        string ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.PlugInDataFolder
        {
            get { return this.PlugInDataFolder; }
        }

        bool ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.CanBeDocumentDependent
        {
            get { return this.CanBeDocumentDependent; }
        }

        bool ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.IsDocumentProfileDependent
        {
            get { return this.IsDocumentProfileDependent; }
            set { this.IsDocumentProfileDependent = value; }
        }

        Stream ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.HelpTableResourceStream
        {
            get { return this.HelpTableResourceStream; }
        }

        void ScanToPDF.UI.IPlugIn<DocumentProfileSelectorSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            this.ChangeGlobalFlag(isDocumentProfileDependent);
        }
        #endregion
        #endregion
    }
}
