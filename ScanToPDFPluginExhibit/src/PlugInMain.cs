/*
 * Keeps a job reference, prefix, suffix, two counters and a name format in an ExhibitEdit control,
 * saves them in the host's custom application data store, and offers them to the host as variables
 * and as a naming function. Load builds the settings and UI objects, subscribes to host events and
 * registers the variables, and Unload removes the same handlers. Stored values are read when the
 * UI is initialised or a page-handling clear occurs. They are written on page delete, after each
 * saved document that has pages, and on program exit. After a save batch the saved documents can
 * be zipped into an archive named after the job reference, and the counters can be reset to 1. The
 * prompt on/off state is mirrored across two menu items, a check box and the settings page.
 */
using Vallator.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.Exhibit
{
    /// <summary>
    /// Exhibit plugIn for ScanToPDF.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<ExhibitSettings, ExhibitSettingsPage, PlugInMain>, IPlugIn<ExhibitSettings>
    {
        /// <summary>
        /// Used as the profile part of the counter store paths when the plugin is not
        /// document-profile dependent, so every profile then shares one set of stored values.
        /// </summary>
        private const string STR_Global = "Global";

        /// <summary>
        /// Variable names registered with the host in Load and answered in GetVariableValue; the
        /// lookup there ignores case, so "jobreference" also matches.
        /// </summary>
        private const string STR_JobReferenceVarName = "JobReference";
        private const string STR_PrefixVarName = "Prefix";
        private const string STR_SuffixVarName = "Suffix";
        private const string STR_Counter1VarName = "Counter1";
        private const string STR_Counter2VarName = "Counter2";
        /// <summary>
        /// Registered in Load and matched without regard to case in EvaluateFunction, which returns
        /// the name built by the edit control.
        /// </summary>
        private const string STR_Func_FormatExhibitName = "FormatExhibitName";

        /// <summary>
        /// Holds the live exhibit values and is created in BuildUIObjects during Load; most
        /// handlers dereference it without a null check, so they depend on Load having run first.
        /// </summary>
        private ExhibitEdit exhibitEditUI = null;
        /// <summary>
        /// Clicking it toggles the prompt option through the same handler as the menu items.
        /// </summary>
        private CheckBox uiWindowPromptCheckBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInMain"/> class.
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "Exhibit", "Exhibit plugin", (ScanToPDFModule.ScanToPDFModuleID)1125899906842624L, true, true)
        {
        }

        /// <summary>
        /// Loads the specified sender
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="plugInLoadEventArgs">The PlugIn load event args</param>
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // The base call must come first, because BuildUIObjects below reads ScanToPDFInstance
            // and PlugInSettings.
            base.Load(sender, plugInLoadEventArgs);

            // Create and assign settings manager
            PlugInSettings = new ExhibitSettings(this);

            // The settings must already exist here, since BuildUIObjects reads
            // PlugInSettings.VisibleOnUI for the check box.
            BuildUIObjects();
            // Only valid after BuildUIObjects, because the setter writes to the menu items and the
            // check box. It also pushes the value to the property page if one exists;
            // SetUIFieldsVisibility later replaces it with the stored PromptForEachDocument value.
            PromptOptionActive = true;

            // Hook events.
            // Load UI
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += this.BuildUI;

            // DocumentProfileChanged
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += this.DocumentProfileChanged;
            // ShowMetaDataDialog
            plugInLoadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog += ShowMetaDataDialog;
            // DocumentSaved
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += DocumentSaved;
            // EndOfSaveBatch
            plugInLoadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch += EndOfSaveBatch;
            // GetVariableValue
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += GetVariableValue;
            // EvaluateFunction
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += EvaluateFunction;
            // UpdateUIState
            plugInLoadEventArgs.ScanToPDFInstance.plugInUpdateUIState += UpdateUIState;

            // The indexer assignment replaces any definition already held under the same name, so
            // loading twice does not add duplicates. The job reference, prefix and suffix are
            // Text, and the two counters are Number to match the long values returned by
            // GetCounter.
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_JobReferenceVarName] = new VariableDefinition(STR_JobReferenceVarName, VariableDataType.Text);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_PrefixVarName] = new VariableDefinition(STR_PrefixVarName, VariableDataType.Text);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_SuffixVarName] = new VariableDefinition(STR_SuffixVarName, VariableDataType.Text);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Counter1VarName] = new VariableDefinition(STR_Counter1VarName, VariableDataType.Number);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Counter2VarName] = new VariableDefinition(STR_Counter2VarName, VariableDataType.Number);

            // Lets name templates call FormatExhibitName, which EvaluateFunction handles.
            plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_FormatExhibitName, 0, 0);

            // Keeps the second counter hidden until SetUIFieldsVisibility applies
            // SecondCounterVisible from the settings.
            exhibitEditUI.Counter2Visible = false;
        }

        /// <summary>
        /// Unloads the specified sender
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="plugInUnloadEventArgs">The PlugIn unload event args</param>
        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            // Call base function.
            base.Unload(sender, plugInUnloadEventArgs);

            // Clean up events.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= this.BuildUI;
            // Each removal mirrors a subscription in Load; a handler left attached would let the
            // host keep calling into this instance after unload.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= this.DocumentProfileChanged;

            plugInUnloadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog -= ShowMetaDataDialog;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= DocumentSaved;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch -= EndOfSaveBatch;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= GetVariableValue;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= EvaluateFunction;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInUpdateUIState -= UpdateUIState;
        }

        /// <summary>
        /// Parameters_management the specified sender
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="evArgs">The ev args</param>
        protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
        {
            // Call base function.
            base.ParametersManagement(sender, evArgs);

            // A page clear reloads the stored values and so discards unsaved edits, while a page
            // delete writes the current values out. Any other trigger is ignored here.
            switch (evArgs.EventTriggerId)
            {
                case EventTriggerId.PAGE_HANDLING_CLEAR:
                    LoadValues();
                    break;

                case EventTriggerId.PAGE_HANDLING_DELETE:
                    FlushValues();
                    break;
            }
        }

        /// <summary>
        /// Handles the DocumentProfileChanged event of the ScanToPDFInstance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
        {
            // The profile may have changed whether the plugin is active and which settings apply,
            // so the prompt controls are re-enabled and all visibility flags are re-read.
            this.EnableMe(IsActive);
            this.SetUIFieldsVisibility();
        }

        /// <summary>
        /// Loads the language dependent resources.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LanguageEventArgs"/> instance containing the event data.</param>
        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
            // The base class handles its own resources first; only this plugin's controls are
            // updated below.
            base.LoadLanguageDependentResources(sender, e);

            // update Exhibit plugin userControl text.
            uiWindowPromptCheckBox.Text = e.Localiser.ResourceString("Exhibit.PromptCheckBox.Text");

            // Menu texts come from resources, replacing the placeholder captions set in
            // BuildUIObjects.
            PlugInMainMenuItem.Text = e.Localiser.ResourceString("Exhibit.PromptMenuItem.Text");
            promptOnMenuItem.Text = e.Localiser.ResourceString("Standard.OnText");
            promptOffMenuItem.Text = e.Localiser.ResourceString("Standard.OffText");

            // The edit control takes the instance's localiser rather than the one in the event
            // args.
            if (exhibitEditUI != null)
            {
                exhibitEditUI.LoadLanguageDependentResources(e.ScanToPDFInstance.Localiser);
            }
        }

        /// <summary>
        /// Builds the UI which is required for the ScanToPDF plugin.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="evArgs">Standard event argument.</param>
        private void BuildUI(object sender, UIEventArgs evArgs)
        {
            // Need to initialise UI components
            if (((ScanToPDFBaseEventArgs)evArgs).EventTriggerId == EventTriggerId.INITIALISE_UI_COMPONENTS
                || ((ScanToPDFBaseEventArgs)evArgs).EventTriggerId == EventTriggerId.CREATE_UI_RELATIONSHIPS)
            {
                // Only the initialisation trigger resets the defaults and then loads the stored
                // values, so any key missing from the store keeps its default. A relationship
                // trigger only adds the controls and menu again.
                if (((ScanToPDFBaseEventArgs)evArgs).EventTriggerId == EventTriggerId.INITIALISE_UI_COMPONENTS)
                {
                    // set default values to controls
                    SetDefaultValues();
                    LoadValues();
                }

                // Add UI components exhibit setting
                if (exhibitEditUI != null)
                {
                    // Adding controls can throw while the host is in configuration mode; the
                    // failure is ignored and the control is simply not shown.
                    try
                    {
                        evArgs.ClientAreaPanel.AddClientControls(new Control[] { this.exhibitEditUI });
                    }
                    catch
                    {
                        // nothing - will happen during configuration.
                    }
                }

                try
                {
                    // Same handling as above for the prompt check box.
                    evArgs.ClientAreaPanel.AddClientControls(new Control[] { this.uiWindowPromptCheckBox });
                }
                catch
                {
                    // nothing - will happen during configuration.
                }

                // Add plugin main menu item.
                var plugInsMenu = ((ScanToPDFBaseEventArgs)evArgs).ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.PlugInsMenu) as MenuStrip;
                // The cast with as gives null when the element is not a MenuStrip, and in that
                // case no menu item is added.
                if (plugInsMenu != null)
                {
                    try
                    {
                        // Insert throws when the menu has fewer than two items; that exception is
                        // swallowed together with configuration-time failures.
                        plugInsMenu.Items.Insert(2, this.PlugInMainMenuItem);
                    }
                    catch
                    {
                        // nothing - will happen during configuration.
                    }
                }

                // Make invisible if required
                PlugInMainMenuItem.Visible = PlugInSettings.VisibleOnUI;

                // Applies every settings-driven flag and triggers a full redraw.
                SetUIFieldsVisibility();
            }
        }

        /// <summary>
        /// Updates the user interface state of the native ScanToPDF user interface and standard plugIns.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="evArgs">Standard event argument.</param>
        /// <remarks>
        /// Where appropriate many UI elements can be disable during rendering, moving through pages, etc.
        /// </remarks>
        private void UpdateUIState(object sender, UIEventArgs evArgs)
        {
            // Save the values when the program exits.
            if (evArgs.UICommand == UICommand.EXIT_PROGRAM && this.exhibitEditUI != null && !this.exhibitEditUI.IsDisposed)
            {
                // The IsDisposed check avoids reading values from a control that the host has
                // already torn down during shutdown.
                FlushValues();
            }
        }

        /// <summary>
        /// Saves the edit settings.
        /// </summary>
        /// <param name="editSettings">The edit settings to save.</param>
        public override void SaveEditSettings(ExhibitSettings editSettings)
        {
            // Re-applies the visibility and prompt flags before the base class stores the edited
            // settings.
            SetUIFieldsVisibility();

            if (exhibitEditUI != null)
            {
                // The format combo box is refilled from the edited list, so newly added formats
                // can be chosen at once.
                exhibitEditUI.SetFormatListComboBox(editSettings.SyntaxFormatList);
            }

            base.SaveEditSettings(editSettings);
        }

        /// <summary>
        /// Sets the user interface fields visibility.
        /// </summary>
        private void SetUIFieldsVisibility()
        {
            // Uses the property setter, so the value is also pushed back to the property page.
            PromptOptionActive = PlugInSettings.PromptForEachDocument;
            exhibitEditUI.PreviewVisibleOnUI = PlugInSettings.PreviewVisibleOnUI;
            exhibitEditUI.PreviewInBold = PlugInSettings.PreviewInBold;
            exhibitEditUI.Counter2Visible = PlugInSettings.SecondCounterVisible;
            
            // Make invisible if required
            PlugInMainMenuItem.Visible = PlugInSettings.VisibleOnUI;

            // Make invisible if required
            uiWindowPromptCheckBox.Visible = PlugInSettings.VisibleOnUI;

            // update
            ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.REDRAW_ALL_COMPONENTS);
        }

        /// <summary>
        /// When prompting is on, shows the exhibit form modally before saving. Cancel sets
        /// DialogResult to false to abort the save and rolls the edit control back, while OK keeps
        /// the edits. When prompting is off, e.DialogResult is left as the host set it.
        /// </summary>
        private void ShowMetaDataDialog(object sender, DocumentDialogEventArgs e)
        {
            // Check if display window dialog is required.
            if (PromptOptionActive)
            {
                exhibitEditUI.Document = e.Document;
                // Clears any page left behind by an earlier EvaluateFunction call, so the dialog
                // works at document level.
                exhibitEditUI.Page = null;

                using (ExhibitForm exhibitForm = new ExhibitForm(e.ScanToPDFInstance, exhibitEditUI))
                {
                    // A snapshot taken before the dialog opens lets a cancel restore exactly the
                    // values the user started with.
                    exhibitEditUI.BackupValues();

                    // The handle comes back boxed as an object and has to be unboxed to IntPtr;
                    // Control.FromHandle then maps it to the managed window that owns the dialog.
                    IntPtr owner = (IntPtr)e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.WindowManagerHandle); // yep - need to cast the handle
                    if (exhibitForm.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
                    {
                        e.DialogResult = false; // abort saving!
                        exhibitEditUI.RestoreValues();
                        return;
                    }

                    e.DialogResult = true;

                    // A new snapshot is taken after OK, so a later cancel returns to these
                    // accepted values and not to older ones.
                    exhibitEditUI.BackupValues();
                }
            }
        }

        private void DocumentSaved(object sender, DocumentJobEventArgs evArgs)
        {
            // Inactive for this profile: counters are not advanced and nothing is written.
            if (this.IsActive == false)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    // The format string puts the event name in {1} and the profile in {0}, so the
                    // log reads like "Skip [DocumentSaved] (profile)".
                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", evArgs.ScanToPDFInstance.DocumentProfile, "DocumentSaved"));
                }

                return;
            }

            // Only documents that were actually written with at least one included page advance
            // the counter. For example, a counter at 4 becomes 5 and is flushed at once, so a
            // restart continues from 5.
            if (string.IsNullOrEmpty(evArgs.Document.OutputFilePath) == false && evArgs.Document.IncludedPageCount > 0)
            {
                // The edit control advances the counter it treats as current (see
                // SecondCounterIsCurrentCounter).
                exhibitEditUI.IncrementCurrentCounter();
                FlushValues();
            }
        }

        /// <summary>
        /// Saves all documents of current save batch in a zip archive.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            // Archiving is opt-in and needs a job reference. The counter reset at the end of this
            // method runs whether or not archiving happens.
            if (PlugInSettings.SaveDocumentIntoJobArchive)
            {
                var jobNo = exhibitEditUI.JobNumber;
                if (string.IsNullOrEmpty(jobNo) == false)
                {
                    // The archive is named after the job reference; for example, job A12 gives
                    // A12.zip.
                    string zipFileName = jobNo + ".zip";

                    // The question is asked only when the batch saved at least one non-empty
                    // document.
                    if (e.ScanToPDFInstance.DocumentSavedCollection != null && e.ScanToPDFInstance.DocumentSavedCollection.NonEmptyCount > 0)
                    {
                        string questionMessage = e.ScanToPDFInstance.Localiser.ResourceString("Exhibit.ZipFiles.Question",
                            e.ScanToPDFInstance.DocumentSavedCollection.NonEmptyCount, zipFileName);
                        string captionMessageQuestion = e.ScanToPDFInstance.Localiser.ResourceString("Exhibit.ZipFiles.Caption");
                        // NO is the default button; any positive result counts as YES, and NO or
                        // CANCEL skip archiving.
                        int result = e.ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(
                            MessageBoxType.YESNOCANCEL,
                            questionMessage,
                            captionMessageQuestion,
                            MessageBoxButtonType.NO,
                            true);

                        if (result > 0) // YES
                        {
                            DirectoryInfo outputFolder = null;
                            // Prefers the batch document's output folder and falls back to the
                            // directory of the last output file.
                            string folder = e.Document.OutputFolder;
                            if (string.IsNullOrWhiteSpace(folder))
                                folder = Path.GetDirectoryName(e.ScanToPDFInstance.LastOutputFilePath);
                            // DirectoryInfo throws for a null or malformed path; the error is
                            // traced and the archive is skipped.
                            try
                            {
                                outputFolder = new DirectoryInfo(folder);
                            }
                            catch (Exception exc)
                            {
                                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                {
                                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Output folder={0}\n{1}", folder, exc.Message));
                                }
                            }
                            if (outputFolder != null)
                            {
                                // The zip goes in the parent of the output folder; for example,
                                // output ...\Scans\A12 gives ...\Scans\A12.zip. If the folder has
                                // no parent, as with a drive root, the folder itself is used.
                                string zipFilePath = Path.Combine(outputFolder.Parent != null ? outputFolder.Parent.FullName : folder, zipFileName);
                                // An existing archive is opened for update so that earlier batches
                                // of the same job are kept; otherwise a new one is created.
                                var fileMode = File.Exists(zipFilePath) ? ZipArchiveMode.Update : ZipArchiveMode.Create;
                                using (ZipArchive archive = ZipFile.Open(zipFilePath, fileMode))
                                {
                                    foreach (var doc in e.ScanToPDFInstance.DocumentSavedCollection)
                                    {
                                        if (string.IsNullOrEmpty(doc.OutputFilePath) == false)
                                        {
                                            // ZipArchive accepts duplicate entry names, so in
                                            // Update mode an entry with the same file name is
                                            // deleted first and a re-saved document replaces the
                                            // old copy. A new archive has nothing to look up.
                                            var existingEntry = fileMode == ZipArchiveMode.Update ? archive.GetEntry(doc.OutputFileName) : null;
                                            if (existingEntry != null)
                                            {
                                                existingEntry.Delete();
                                            }

                                            // Each file is stored at the archive root under its
                                            // file name only, without its folder.
                                            archive.CreateEntryFromFile(doc.OutputFilePath, doc.OutputFileName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When enabled, both counters restart at 1 after every batch, so the next batch
            // numbers from the start.
            if (PlugInSettings.AutoCounterReset)
            {
                exhibitEditUI.SetCounter(1, 1);
                exhibitEditUI.SetCounter(2, 1);
            }
        }

        /// <summary>
        /// Names are compared without regard to case. A name not listed here leaves HasValue
        /// untouched, so other handlers can still answer it. The counters are returned as the long
        /// values held by the edit control.
        /// </summary>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            if (string.Compare(e.VariableName, STR_JobReferenceVarName, true) == 0 && exhibitEditUI != null)
            {
                e.HasValue = true;
                e.Value = exhibitEditUI.JobNumber;
            }
            else if (string.Compare(e.VariableName, STR_PrefixVarName, true) == 0 && exhibitEditUI != null)
            {
                e.HasValue = true;
                e.Value = exhibitEditUI.Prefix;
            }
            else if (string.Compare(e.VariableName, STR_SuffixVarName, true) == 0 && exhibitEditUI != null)
            {
                e.HasValue = true;
                e.Value = exhibitEditUI.Suffix;
            }
            else if (string.Compare(e.VariableName, STR_Counter1VarName, true) == 0 && exhibitEditUI != null)
            {
                e.HasValue = true;
                e.Value = exhibitEditUI.GetCounter(1);
            }
            else if (string.Compare(e.VariableName, STR_Counter2VarName, true) == 0 && exhibitEditUI != null)
            {
                e.HasValue = true;
                e.Value = exhibitEditUI.GetCounter(2);
            }
        }

        /// <summary>
        /// The document and current page are set on the edit control before GetExhibitName, so the
        /// name is built for the page being evaluated.
        /// </summary>
        private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {
            if (string.Compare(e.FunctionName, STR_Func_FormatExhibitName, true) == 0)
            {
                exhibitEditUI.Document = e.Document;
                exhibitEditUI.Page = e.CurrentPage;
                e.Value = exhibitEditUI.GetExhibitName();
                e.HasValue = true;
            }
        }

 
        /// <summary>
        /// Gets the custom XML counter path.
        /// </summary>
        /// <param name="jobNo">The job no.</param>
        /// <param name="dataname">The dataname.</param>
        private string GetCustomXMLCounterPath(string jobNo, string dataname)
        {
            // Spaces in the profile name are replaced so it fits one path segment; for example,
            // "Legal Docs" becomes "Legal_Docs".
            string docProfile = IsDocumentProfileDependent ? ScanToPDFInstance.DocumentProfile.Replace(" ", "_") : STR_Global;
            string path = string.Empty;
            // With no job reference, the path has no job segment and {3} is not used, which gives
            // the values shared by all jobs in this profile.
            if (string.IsNullOrEmpty(jobNo))
            {
                // exhibit settings store
                path = "/{0}/Counters/{1}/{2}/{4}";
            }
            else
            {
                // Job-specific values sit under a "j"-prefixed segment; for example, job A12 and
                // key c1 give /<host>/Counters/<plugin>/Global/jA12/c1.
                path = "/{0}/Counters/{1}/{2}/j{3}/{4}";
            }
            // Host internal name, plugin internal name, profile, job and key fill placeholders 0
            // to 4.
            return string.Format(path, ScanToPDFInstance.InternalName, this.InternalName, docProfile, jobNo, dataname);
        }

        /// <summary>
        ///  Setting default values for user control
        /// </summary>
        private void SetDefaultValues()
        {
            // These defaults apply before LoadValues, so they remain for any key the store does
            // not hold.
            exhibitEditUI.JobNumber = string.Empty;
            exhibitEditUI.Prefix = string.Empty;
            exhibitEditUI.Suffix = string.Empty;
            // Both counters start at 1, the same value used for the end-of-batch reset.
            exhibitEditUI.SetCounter(1, 1);
            exhibitEditUI.SetCounter(2, 1);
            exhibitEditUI.SecondCounterIsCurrentCounter = false;
            // An empty key/value pair means no format has been chosen yet.
            exhibitEditUI.IncrementFormat = new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// Saves XML counter
        /// </summary>
        private void FlushValues()
        {
            // Does nothing when the control is missing or disposed, so it can be called from
            // shutdown paths.
            if (exhibitEditUI != null && exhibitEditUI.IsDisposed == false)
            {
                string jobNo = exhibitEditUI.JobNumber;
                string prefix = exhibitEditUI.Prefix;
                string suffix = exhibitEditUI.Suffix;
                long counter1 = exhibitEditUI.GetCounter(1);
                long counter2 = exhibitEditUI.GetCounter(2);
                bool secondcounter = exhibitEditUI.SecondCounterIsCurrentCounter;
                // Only the Value of the format pair is stored; LoadValues hands it back to
                // SetCurrentFormat.
                string format = exhibitEditUI.IncrementFormat.Value;

                // The job reference, prefix, suffix and format are stored once per profile with no
                // job segment. The counters and the current-counter flag below are stored under
                // the current job, so each job keeps its own numbering.
                string path = GetCustomXMLCounterPath(null, "jobno");
                FlushObject(path, jobNo);

                path = GetCustomXMLCounterPath(null, "pref");
                FlushObject(path, prefix);

                path = GetCustomXMLCounterPath(null, "suf");
                FlushObject(path, suffix);

                path = GetCustomXMLCounterPath(null, "fmt");
                FlushObject(path, format);

                // The job number read above picks the path, so the counters are written under the
                // job shown at this moment.
                path = GetCustomXMLCounterPath(jobNo, "c1");
                FlushObject(path, counter1);

                path = GetCustomXMLCounterPath(jobNo, "c2");
                FlushObject(path, counter2);

                path = GetCustomXMLCounterPath(jobNo, "b2");
                FlushObject(path, secondcounter);
            }
        }

        /// <summary>
        /// Flushes a value.
        /// </summary>
        /// <param name="storeKey">The counter custom data store key.</param>
        /// <param name="dataObj">The counter value.</param>
        private void FlushObject(string storeKey, object dataObj)
        {
            // A failed write is only traced and never reported to the user; the remaining keys are
            // still written.
            if (!ScanToPDFInstance.SaveApplicationData(DataType.CustomData, storeKey, dataObj)
                && ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error writing object(" + storeKey + ")!");
            }
        }

        private void LoadValues()
        {
            // The format list must be filled before SetCurrentFormat below, so the stored format
            // can be found in it.
            exhibitEditUI.SetFormatListComboBox(PlugInSettings.SyntaxFormatList);

            // load jobno
            string dataObj;
            // The store is read through typed out parameters: string for text keys, long for
            // counters and bool for the flag.
            long longObj;
            bool boolObj;
            // The job number is loaded first because the counter paths below depend on it.
            string path = GetCustomXMLCounterPath(null, "jobno");
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out dataObj))
            {
                exhibitEditUI.JobNumber = dataObj;
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load prefix
            path = GetCustomXMLCounterPath(null, "pref");
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out dataObj))
            {
                exhibitEditUI.Prefix = dataObj;
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load suffix
            path = GetCustomXMLCounterPath(null, "suf");
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out dataObj))
            {
                exhibitEditUI.Suffix = dataObj;
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load format
            path = GetCustomXMLCounterPath(null, "fmt");
            // An empty stored format counts as missing, keeps the current selection and is traced
            // like a read failure.
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out dataObj) && !string.IsNullOrEmpty(dataObj))
            {
                exhibitEditUI.SetCurrentFormat(dataObj);
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load counter 1
            path = GetCustomXMLCounterPath(exhibitEditUI.JobNumber, "c1");
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out longObj))
            {
                exhibitEditUI.SetCounter(1, longObj);
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load counter 2
            path = GetCustomXMLCounterPath(exhibitEditUI.JobNumber, "c2");
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out longObj))
            {
                exhibitEditUI.SetCounter(2, longObj);
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }

            // load second counter status
            path = GetCustomXMLCounterPath(exhibitEditUI.JobNumber, "b2");
            // Restores which counter the edit control treats as current.
            if (ScanToPDFInstance.GetApplicationData(DataType.CustomData, path, out boolObj))
            {
                exhibitEditUI.SecondCounterIsCurrentCounter = boolObj;
            }
            else if (ScanToPDFInstance.TraceSwitch.TraceError)
            {
                ScanToPDFInstance.WriteLine(InternalName, "Error loading object(" + path + ")!");
            }
        }

        /// <summary>
        /// UserInterface - prompt option
        /// </summary>
        private ToolStripMenuItem PlugInMainMenuItem;
        /// <summary>
        /// The on and off items are kept as exact opposites by SetPromptOptionActive.
        /// </summary>
        private ToolStripMenuItem promptOnMenuItem;
        private ToolStripMenuItem promptOffMenuItem;

        /// <summary>
        /// The On menu item's checked state is the single stored copy of the prompt option; the
        /// setter always passes backTrack true.
        /// </summary>
        private bool PromptOptionActive
        {
            get { return promptOnMenuItem.Checked; }
            set { SetPromptOptionActive(value, true); }
        }

        /// <summary>
        /// Updates the menu items and check box; the property page is only updated when backTrack
        /// is true, and it defaults to false.
        /// </summary>
        internal void SetPromptOptionActive(bool value, bool backTrack = false)
        {
            promptOnMenuItem.Checked = value;
            promptOffMenuItem.Checked = !value;

            // The check box may not exist yet if this is called before BuildUIObjects.
            if (this.uiWindowPromptCheckBox != null)
            {
                this.uiWindowPromptCheckBox.Checked = value;
            }

            // PropertyPage is null while the settings page is not open, and then nothing is pushed
            // to it.
            if (backTrack && PropertyPage != null)
            {
                PropertyPage.SetPromptForEachDocument(value);
            }
        }

        /// <summary>
        ///  Create UserInterface
        /// </summary>
        private void BuildUIObjects()
        {
            // Called once from Load; every other method in the plugin assumes these objects exist.
            exhibitEditUI = new ExhibitEdit();
            this.exhibitEditUI.Name = "exhibitEditUI";
            this.exhibitEditUI.Size = new Size(200, 140);
            this.exhibitEditUI.Dock = DockStyle.Top;
            // Needs ScanToPDFInstance to be set already, which Load ensures by calling base.Load
            // first.
            this.exhibitEditUI.ScanToPDFInstance = ScanToPDFInstance;

            // Prompt checkbox
            this.uiWindowPromptCheckBox = new System.Windows.Forms.CheckBox();
            this.uiWindowPromptCheckBox.Name = "uiWindowCheckBox";
            this.uiWindowPromptCheckBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiWindowPromptCheckBox.Size = new System.Drawing.Size(536, 20);
            // Reads the settings, so PlugInSettings has to be assigned before this runs.
            this.uiWindowPromptCheckBox.Visible = PlugInSettings.VisibleOnUI;
            // The check box and both menu items share one click handler, which tells them apart by
            // sender.
            this.uiWindowPromptCheckBox.Click += new System.EventHandler(this.promptOptionMenuItem_Click);

            // main menu items
            PlugInMainMenuItem = new System.Windows.Forms.ToolStripMenuItem("PROMPT");
            // Placeholder captions, replaced in LoadLanguageDependentResources.
            this.promptOnMenuItem = new ToolStripMenuItem("On");
            this.promptOnMenuItem.Click += new EventHandler(promptOptionMenuItem_Click);
            this.promptOffMenuItem = new ToolStripMenuItem("Off");
            this.promptOffMenuItem.Click += new EventHandler(promptOptionMenuItem_Click);

            PlugInMainMenuItem.DropDownItems.AddRange(new ToolStripItem[] { promptOnMenuItem, promptOffMenuItem });
        }

        /// <summary>
        /// Prompt Option Menu item Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void promptOptionMenuItem_Click(object sender, EventArgs e)
        {
            // The menu items set the state directly; any other sender, in practice the check box,
            // inverts it. For example, with prompting on, a box click gives false, and the setter
            // unchecks the box to match.
            if (sender == promptOnMenuItem)
            {
                PromptOptionActive = true;
            }
            else if (sender == promptOffMenuItem)
            {
                PromptOptionActive = false;
            }
            else
            {
                PromptOptionActive = !PromptOptionActive;
            }

            // Persists the choice, so SetUIFieldsVisibility restores it on a later profile change.
            PlugInSettings.PromptForEachDocument = PromptOptionActive;
        }

        /// <summary>
        /// Enables or disables the prompt menu item and check box.
        /// </summary>
        private void EnableMe(bool flag)
        {
            // Only the prompt controls are enabled or disabled; the exhibit edit control is left
            // unchanged.
            PlugInMainMenuItem.Enabled = flag;
            uiWindowPromptCheckBox.Enabled = flag;
        }

        /// <summary>
        /// Gets the ScanToPDF instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        IScanToPDF IPlugIn<ExhibitSettings>.ScanToPDFInstance
        {
            // This and the following interface members just forward to the base class
            // implementations.
            get { return base.ScanToPDFInstance; }
        }

        /// <summary>
        /// Gets the plug in settings.
        /// </summary>
        /// <value>
        /// The plug in settings.
        /// </value>
        ExhibitSettings IPlugIn<ExhibitSettings>.PlugInSettings
        {
            get { return base.PlugInSettings; }
        }

        /// <summary>
        /// Gets the plug-in data folder.
        /// </summary>
        /// <value>
        /// The plug in data folder.
        /// </value>
        string IPlugIn<ExhibitSettings>.PlugInDataFolder
        {
            get { return base.PlugInDataFolder; }
        }

        // plugin can be used in multiple document profiles.
        bool IPlugIn<ExhibitSettings>.CanBeDocumentDependent
        {
            // The value comes from the base class; this class does not change it.
            get { return base.CanBeDocumentDependent; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is document profile dependent.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is document profile dependent; otherwise, <c>false</c>.
        /// </value>
        bool IPlugIn<ExhibitSettings>.IsDocumentProfileDependent
        {
            get
            {
                // Reading and writing go straight to the base class, which decides the profile
                // part of the counter store paths.
                return base.IsDocumentProfileDependent;
            }
            set
            {
                base.IsDocumentProfileDependent = value;
            }
        }

        /// <summary>
        /// Returns the help table resource stream.
        /// </summary>
        /// <value>
        /// The help table resource stream.
        /// </value>
        Stream IPlugIn<ExhibitSettings>.HelpTableResourceStream
        {
            get
            {
                // Returns the stream supplied by the base class.
                return HelpTableResourceStream;
            }
        }

        /// <summary>
        /// Changes the global flag.
        /// </summary>
        /// <param name="isDocumentProfileDependent">if set to <c>true</c> [is document profile dependent].</param>
        void IPlugIn<ExhibitSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            // Forwards to the base class method of the same name.
            ChangeGlobalFlag(isDocumentProfileDependent);
        }
    }
}
