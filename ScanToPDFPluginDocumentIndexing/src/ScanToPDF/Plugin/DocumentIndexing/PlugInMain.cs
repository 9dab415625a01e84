/*
 * Adds an index-field form to the scan workflow. Load creates the settings and subscribes handlers
 * to the host's events, and Unload removes the same handlers. When the host asks for the metadata
 * dialog, ShowDocumentIndexingDialog checks that the plug-in is active and has fields, evaluates
 * the optional condition, and builds a DocumentIndexingDialog prefilled from batch or document
 * values. It then shows the dialog modally or modeless. DialogEnded copies accepted values into
 * the document and, in ShowAtStart mode, into batchContextVars for reuse. CaptureStart,
 * EndOfSaveBatch and SaveCancelled reset dialogAlreadyShown so each batch asks again, and
 * DocumentProfileChanged keeps the host's variable definitions in step with the configured
 * variables.
 */
using ScanToPDF.UI;
using Vallator;
using Vallator.Parsers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.DocumentIndexing
{
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DocumentIndexingSettings, DocumentIndexingSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<DocumentIndexingSettings>, IScanToPDFPlugIn
    {
        #region Private Fields
        /// <summary>
        /// Variable names this plug-in last registered with the host, kept so
        /// DocumentProfileChanged can remove exactly those before registering the new profile's
        /// list.
        /// </summary>
        private List<string> variableList = null;
        /// <summary>
        /// Set to true by DialogEnded; the modeless path pumps messages until it turns true, so
        /// ShowDocumentIndexingDialog does not return before the form is closed.
        /// </summary>
        private bool dialogEnded = false;
        private DocumentIndexingDialog documentIndexingDialog = null;
        /// <summary>
        /// True once a dialog has been accepted in the current batch; CaptureStart, EndOfSaveBatch
        /// and SaveCancelled set it back to false.
        /// </summary>
        private bool dialogAlreadyShown = false;
        /// <summary>
        /// Values accepted in ShowAtStart mode, used to prefill later dialogs and copied onto
        /// documents for which the dialog is skipped.
        /// </summary>
        private IScanToPDFVariableCollection batchContextVars = null;
        /// <summary>
        /// One collection handed to every dialog instance; it outlives single documents and is only
        /// replaced at end of batch when ClearValuesAfterEachBatch is set.
        /// </summary>
        private ScanToPDFVariableCollection globalVars = null;
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the
        /// ScanToPDF.Plugin.DocumentIndexing.PlugInMain class.
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "DocumentIndexing", "Document Indexing", ScanToPDFModule.ScanToPDFModuleID.DocumentIndexing, true, true)
        {
            // Lets the runtime obtain an assembly embedded in this plug-in's resources when it
            // cannot find it by normal lookup; the handler is static, but each instance adds
            // another subscription.
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Only the name DocumentIndexingConfig is served from resources; any other request returns
        /// null so the runtime's normal resolution continues.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string tableName = null;

            AssemblyName assembly = new AssemblyName(args.Name);
            
            // The comparison ignores case, so any casing of the simple name matches.
            if (string.Compare(assembly.Name, "DocumentIndexingConfig", true) == 0)
            {
                tableName = "ScanToPDF.Plugin.DocumentIndexing.Lib.DocumentIndexingConfig.dll";
            }

            if (!string.IsNullOrEmpty(tableName))
            {
                try
                {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(tableName))
                    {
                        if (stream == null) return null;

                        // Stream.Read may return fewer bytes than requested, so reading loops
                        // until the buffer is full; a zero-length read ends the loop early.
                        byte[] assemblyData = new byte[stream.Length];
                        int toRead = assemblyData.Length;

                        int position = 0;
                        while (toRead > 0)
                        {
                            int read = stream.Read(assemblyData, position, toRead);

                            if (read == 0)
                                break;

                            position += read;
                            toRead -= read;
                        }

                        Assembly embeddedAssembly = null;

                        try
                        {
                            // Loads the assembly from the byte array rather than from a file; a
                            // BadImageFormatException leaves the result null.
                            embeddedAssembly = System.Reflection.Assembly.Load(assemblyData);
                        }
                        catch (BadImageFormatException)
                        {
                            // It is a native code DLL
                        }

                        return embeddedAssembly;
                    }
                }
                catch
                {
                    // Any failure while opening or reading the resource yields null instead of
                    // letting an exception escape the resolve event.
                    return null;
                }
            }

            return null;
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // The base class loads first; after that the settings object is built for this
            // instance.
            base.Load(sender, plugInLoadEventArgs);
            
            try
            {
                // If the settings constructor throws, the exception is ignored and PlugInSettings
                // is not replaced.
                this.PlugInSettings = new DocumentIndexingSettings(this);
            }
            catch { }
            
            // Each handler added here has a matching removal in Unload; removing through a new
            // delegate works because delegates to the same method and target compare equal.
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += new System.EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetNextPageToDisplay += new EventHandler<GetNextPageToDisplayEventArgs>(GetNextPageToDisplay);
            plugInLoadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog += new EventHandler<DocumentDialogEventArgs>(ShowDocumentIndexingDialog);
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureStart += new EventHandler<ImageCaptureEventArgs>(CaptureStart);
            plugInLoadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch += new EventHandler<EndOfSaveBatchEventArgs>(EndOfSaveBatch);
            plugInLoadEventArgs.ScanToPDFInstance.plugInSaveCancelled += new EventHandler<SaveCancelledEventArgs>(SaveCancelled);
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            // Mirrors Load: the base unloads first, then the same six handlers are detached.
            base.Unload(sender, plugInUnloadEventArgs);
            
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= new System.EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetNextPageToDisplay -= new EventHandler<GetNextPageToDisplayEventArgs>(GetNextPageToDisplay);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog -= new EventHandler<DocumentDialogEventArgs>(ShowDocumentIndexingDialog);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureStart -= new EventHandler<ImageCaptureEventArgs>(CaptureStart);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch -= new EventHandler<EndOfSaveBatchEventArgs>(EndOfSaveBatch);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInSaveCancelled -= new EventHandler<SaveCancelledEventArgs>(SaveCancelled);
        }

        #region Event Handlers
        private void GetNextPageToDisplay(object sender, GetNextPageToDisplayEventArgs e)
        {
            // Acts only after a page deletion, when no page was chosen yet, the user did not pick
            // pages and the document still has pages.
            if ((e.EventTriggerId == EventTriggerId.PageDeleted) && (e.PageToSelect == null) && (e.DocumentHasPages) && (e.Document.Count > 0) && (!e.UserManuallySelectedPages))
            {
                // Picks the first page included in the output; with pages [excluded, included] it
                // selects the second, and if none is included the last page stays selected.
                for (int i = 0; i < e.Document.Count; i++)
                {
                    e.PageToSelect = e.Document[i];
                    if (e.PageToSelect.IncludeInOutputDocument) break;
                }
            }
        }
       
        private void ShowDocumentIndexingDialog(object sender, DocumentDialogEventArgs e)
        {
            // When inactive, the handler only traces and returns, leaving e.DialogResult
            // untouched.
            if (!IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    this.ScanToPDFInstance.WriteLine(InternalName, String.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "ShowDocumentIndexingDialog"));
                }

                return;
            }

            // Without configured fields, nothing is shown and nothing is copied.
            if ((this.PlugInSettings.Fields != null) && (this.PlugInSettings.Fields.Count > 0))
            {
                string condition = this.PlugInSettings.Condition;
                // Default decision: ShowForEachDocument always shows; other modes show only until a dialog has
                // been accepted in this batch.
                bool display = ((this.PlugInSettings.DisplayMode == DisplayModes.ShowForEachDocument) || !dialogAlreadyShown);

                // A non-empty condition replaces the default entirely, and a condition that cannot
                // be evaluated falls back to showing the form.
                if (!string.IsNullOrEmpty(condition))
                {
                    ExpressionParser expressionParser = ScanToPDFInstance.GetExpressionParser(condition);
                    // The condition is evaluated against the document being processed.
                    expressionParser.ContextualDocument = e.Document;

                    if (!expressionParser.TryParseCondition(out display))
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            this.ScanToPDFInstance.WriteLine(InternalName, String.Format("Cannot evaluate window condition {0}", condition));
                        }

                        display = true;
                    }

                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    {
                        this.ScanToPDFInstance.WriteLine(InternalName, String.Format("Window condition: {0} evaluates to {1}", condition, display));
                    }
                }

                if (display)
                {
                    // Created on first use and then shared by every dialog until end of batch.
                    if (globalVars == null)
                    {
                        globalVars = new ScanToPDFVariableCollection();
                    }

                    try
                    {
                        documentIndexingDialog = new DocumentIndexingDialog(this, this.PlugInSettings, e, globalVars);

                        if (documentIndexingDialog != null)
                        {
                            // ShowAtStart prefills from batchContextVars; on first use the
                            // collection is created empty, which DialogEnded relies on when it
                            // adds accepted values. Other modes prefill from metadata the document
                            // already has.
                            if (this.PlugInSettings.DisplayMode == DisplayModes.ShowAtStart)
                            {
                                if (batchContextVars == null)
                                {
                                    batchContextVars = new ScanToPDFVariableCollection();
                                }
                                else
                                {
                                    documentIndexingDialog.DocumentIndexing.AddRange(batchContextVars);
                                }
                            }
                            else if (e.Document.HasMetaData)
                            {
                                documentIndexingDialog.DocumentIndexing.AddRange(e.Document.MetaData);
                            }


                            // Repeats the mode check, so in modes other than ShowForEachDocument a condition
                            // evaluating true still does not show the form again after acceptance
                            // within the batch.
                            if ((this.PlugInSettings.DisplayMode == DisplayModes.ShowForEachDocument) || !dialogAlreadyShown)
                            {
                                Form myForm = e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainForm) as Form;
                                // The progress marquee is stopped while the user types;
                                // DialogEnded starts it again.
                                e.ScanToPDFInstance.BroadcastUICommand(UICommand.StopProgressBarMarquee);

                                if (this.PlugInSettings.ModalDialog)
                                {
                                    // Modal path: OK maps to e.DialogResult true, anything else to
                                    // false, then DialogEnded runs directly.
                                    DialogResult dr = documentIndexingDialog.ShowDialog(myForm);
                                    e.DialogResult = (dr == DialogResult.OK);

                                    DialogEnded(documentIndexingDialog, e);
                                }
                                else
                                {
                                    // Modeless path: the dialog raises DialogEndedCallback itself,
                                    // and dialogEnded is reset first so the wait loop below does
                                    // not exit at once.
                                    documentIndexingDialog.DialogEndedCallback += new EventHandler<DocumentDialogEventArgs>(DialogEnded);
                                    dialogEnded = false;
                                    documentIndexingDialog.Owner = myForm;
                                    documentIndexingDialog.MaximizeBox = false;
                                    documentIndexingDialog.MinimizeBox = false;
                                    documentIndexingDialog.StartPosition = FormStartPosition.Manual;

                                    // Centres the dialog over the main form; each offset is half
                                    // the size difference, clamped at 0. Example: main form 1000
                                    // wide and dialogWidth 400 give w = 300.
                                    System.Drawing.Point ownerTopLeft = myForm.Location;
                                    int dialogWidth = documentIndexingDialog.Width - documentIndexingDialog.Left;
                                    int dialogHeight = documentIndexingDialog.Height - documentIndexingDialog.Top;
                                    int w = (myForm.Width - dialogWidth) / 2;

                                    if (w < 0) w = 0;

                                    int h = (myForm.Height - dialogHeight) / 2;

                                    if (h < 0) h = 0;

                                    documentIndexingDialog.Left = ownerTopLeft.X + w;
                                    documentIndexingDialog.Top = ownerTopLeft.Y + h;

                                    documentIndexingDialog.Show();

                                    // Pumps Windows messages until DialogEnded sets the flag, so
                                    // the UI keeps responding while this handler holds the host's
                                    // call.
                                    while (!dialogEnded)
                                    {
                                        Application.DoEvents();
                                    }
                                }
                            }
                            else
                            {
                                documentIndexingDialog.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors while building or showing the dialog are only traced;
                        // e.DialogResult keeps its earlier value.
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            this.ScanToPDFInstance.WriteLine(InternalName, String.Format("Error loading DocumentIndexingDialog {0}\n{1}", ex.Message, ex.InnerException));
                        }
                    }
                }
                else if ((this.PlugInSettings.DisplayMode == DisplayModes.ShowAtStart) && dialogAlreadyShown && (batchContextVars != null) && (batchContextVars.Count > 0))
                {
                    // In ShowAtStart mode after acceptance, a skipped dialog still gives each
                    // later document the batch's values.
                    e.Document.MetaData.AddRange(batchContextVars);
                }
            }
        }

        /// <summary>
        /// Runs for both display paths; it copies values only on acceptance and always disposes the
        /// dialog.
        /// </summary>
        private void DialogEnded(object sender, DocumentDialogEventArgs e)
        {
            e.ScanToPDFInstance.BroadcastUICommand(UICommand.StartProgressBarMarquee);
            DocumentIndexingDialog docIndexDialog = (DocumentIndexingDialog)sender;

            if (e.DialogResult.HasValue && e.DialogResult.Value)
            {
                dialogAlreadyShown = true;
                e.Document.MetaData.AddRange(docIndexDialog.DocumentIndexing);

                if (this.PlugInSettings.DisplayMode == DisplayModes.ShowAtStart)
                {
                    // batchContextVars is not null here in ShowAtStart mode, because
                    // ShowDocumentIndexingDialog created it before showing the dialog.
                    batchContextVars.AddRange(docIndexDialog.DocumentIndexing);
                }
            }

            docIndexDialog.Dispose();
            docIndexDialog = null;
			// Set last, so the modeless wait loop resumes only after values are copied and the
			// form is disposed.
			dialogEnded = true;
		}

        private void CaptureStart(object sender, ImageCaptureEventArgs e)
        {
            // A new capture starts a new batch, so the first document asks again.
            dialogAlreadyShown = false;
        }

        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            dialogAlreadyShown = false;

            // Removes every key held in globalVars from the captured page collection's metadata,
            // then replaces globalVars so the next dialog starts empty.
            if (this.PlugInSettings.ClearValuesAfterEachBatch)
            {
                if (globalVars != null)
                {
                    foreach (var item in globalVars)
                    {
                        e.ScanToPDFInstance.CapturedPageCollection.MetaData.Remove(item.Key);
                    }
                }

                globalVars = new ScanToPDFVariableCollection();
            }
        }

        private void SaveCancelled(object sender, SaveCancelledEventArgs e)
        {
            dialogAlreadyShown = false;
        }

        private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
        {
            // Removes the names registered for the previous profile before reading the new list.
            if (variableList != null)
            {
                foreach (string variableName in variableList)
                {
                    e.ScanToPDFInstance.VariableDefinitions.Remove(variableName);
                }
            }

            // Only the names this plug-in adds are kept, so the next profile change removes just
            // those.
            variableList = new List<string>();

            foreach (string variableName in this.PlugInSettings.VariableList)
            {
                // New names are defined as strings; a name already defined is left as is and is
                // not recorded for removal.
                if (!this.ScanToPDFInstance.VariableDefinitions.ContainsKey(variableName))
                {
                    this.ScanToPDFInstance.VariableDefinitions.Add(variableName, new VariableDefinition(variableName, VariableDataType.String));
                    variableList.Add(variableName);
                }
            }
        }
        #endregion

        /// <summary>
        /// The definition file the form designer (014) edits, as the settings page opens it: &lt;profile&gt;.xml, or
        /// Default.xml for the global settings, in the plug-in's data folder.
        /// </summary>
        public override string GetSettingsFilePath(string profile)
        {
            return Path.Combine(PlugInDataFolder, (string.IsNullOrEmpty(profile) ? "Default" : profile) + ".xml");
        }

        /// <summary>
        /// The designer's file holds the settings in its root element (Indexing).
        /// </summary>
        protected override bool ParametersLoad(ParametersManagementEventArgs evArgs, string settingsPath)
        {
            if (PlugInSettings == null)
                return false;
            PlugInSettings.SetDefaults();
            if (!File.Exists(settingsPath))
                return false;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(settingsPath);
            PlugInSettings.ImportFromXmlElement(doc, doc.DocumentElement);
            return true;
        }

        /// <summary>
        /// After the settings page (whose Edit saved the definition file) the file is read again.
        /// </summary>
        public override void SaveEditSettings(DocumentIndexingSettings editSettings)
        {
            base.SaveEditSettings(editSettings);
            ParametersLoad(null, GetCurrentSettingsFilePath());
        }

        #region IPlugIn<DocumentIndexingSettings> Members

        /// <summary>
        /// Explicit interface members forward to the same-named members inherited from the base
        /// class.
        /// </summary>
        IScanToPDF IPlugIn<DocumentIndexingSettings>.ScanToPDFInstance
        {
            get { return this.ScanToPDFInstance; }
        }

        DocumentIndexingSettings IPlugIn<DocumentIndexingSettings>.PlugInSettings
        {
            get { return this.PlugInSettings; }
        }

        string IPlugIn<DocumentIndexingSettings>.PlugInDataFolder
        {
            get { return this.PlugInDataFolder; }
        }

        bool IPlugIn<DocumentIndexingSettings>.CanBeDocumentDependent
        {
            get { return this.CanBeDocumentDependent; }
        }

        bool IPlugIn<DocumentIndexingSettings>.IsDocumentProfileDependent
        {
            get
            {
                return this.IsDocumentProfileDependent;
            }
            set
            {
                this.IsDocumentProfileDependent = value;
            }
        }

        Stream IPlugIn<DocumentIndexingSettings>.HelpTableResourceStream
        {
            get { return this.HelpTableResourceStream; }
        }

        void IPlugIn<DocumentIndexingSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            // Delegates to the base implementation of the flag change.
            base.ChangeGlobalFlag(isDocumentProfileDependent);
        }
        #endregion
    }
}
