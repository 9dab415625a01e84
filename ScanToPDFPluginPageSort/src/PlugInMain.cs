/*
 * Hooks the page sort into the host. Load creates the toolbar button and the settings and
 * subscribes handlers that Unload removes. FileCapture attaches an empty PageData to each captured
 * page, and SortDocument later fills and reads it to reorder CapturedPageCollection. Sorting runs
 * from the button, from CaptureComplete when advanced and automatic sorting are both on, or as a
 * background task at save start when automatic sorting is off; the host awaits that task on
 * FileLoad. Simple mode uses PageComparer; advanced mode groups children under parents and may
 * then tag pages for exclusion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Vallator.Core;
using Vallator.Core.Localisation;
using Vallator.Parsers;
using Vallator.Win32;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.PageSort {
    /// <summary>
    /// Main class for the Scan To PDF Page Sort plugin that sorts the captured
    /// pages according the specified expression.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<PageSortSettings, PageSortSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<PageSortSettings>, IScanToPDFPlugIn {

        #region Public embedded constants
        /// <summary>
        /// Key under which PageData is stored on and read from each page as satellite data, here
        /// and in PageComparer.
        /// </summary>
        public const string PluginName = "PageSort";
        #endregion

        #region Private embedded constants
        /// <summary>
        /// Resource name of the button image; SupplyResource prefixes it with the resource
        /// namespace.
        /// </summary>
        private const string STR_SortKey = "PageSort-48x48.png";
        #endregion

        #region Constructor
        public PlugInMain ()
            : base(Assembly.GetExecutingAssembly(), PluginName, "Page Sort", ScanToPDFModule.ScanToPDFModuleID.PagePlugInBase, true, true) { }
        #endregion


        #region ScanToPDFPlugIn Implementation

        /// <summary>
        /// Settings are created after the button. Every handler subscribed here has a matching
        /// unsubscription in Unload, and both capture events share FileCapture.
        /// </summary>
        public override void Load (Object sender, PlugInLoadEventArgs plugInLoadEventArgs) {
            base.Load(sender, plugInLoadEventArgs);
            this.CreateButton ();
            this.PlugInSettings = new PageSortSettings (this);
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += DocumentProfileChanged;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += this.BuildUI;
            plugInLoadEventArgs.ScanToPDFInstance.plugInUpdateUIState += this.UpdateUIState;
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor += this.GetTasksToWaitFor;
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileCapture += this.FileCapture;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBitmapCapture += this.FileCapture;
            plugInLoadEventArgs.ScanToPDFInstance.plugInStartOfSaveBatch += this.SortBeforeSave;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument += this.BuildOutputDocument;
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureComplete += this.CaptureComplete;
        }

        public override void Unload (Object sender, PlugInUnloadEventArgs plugInUnloadEventArgs) {
            base.Unload(sender, plugInUnloadEventArgs);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= DocumentProfileChanged;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= this.BuildUI;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInUpdateUIState -= this.UpdateUIState;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor -= this.GetTasksToWaitFor;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFileCapture -= this.FileCapture;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBitmapCapture -= this.FileCapture;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInStartOfSaveBatch -= this.SortBeforeSave;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument -= this.BuildOutputDocument;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureComplete -= this.CaptureComplete;
        }


        /// <summary>
        /// Create button and delegates.
        /// </summary>
        private void CreateButton () {
            // The button starts disabled. UpdateUIState enables it, and SetUIFieldsVisibility
            // decides whether it is on the tool strip at all.
            this.tbSort = new ToolStripButton ();
            this.tbSort.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.tbSort.Name = "tbSort";
            this.tbSort.Size = new Size (23, 36);
            this.tbSort.Enabled = false;
            object resource;
            if (this.SupplyResource (ResourceTypes.Image, STR_SortKey, out resource)) {
                this.tbSort.Image = (Image)resource;
            }
            this.tbSort.Click += this.TbSort_Click;
        }

        /// <summary>
        /// Supply the resource required.
        /// </summary>
        /// <param name="resourceType">The type of resource required.</param>
        /// <param name="resourceKey">The key into the resource.</param>
        /// <param name="result">The output resource.</param>
        /// <returns>true of the resource is supplied.</returns>
        public bool SupplyResource (ResourceTypes resourceType, string resourceKey, out object result) {
            // Only images are supplied. For STR_SortKey the key becomes
            // "ScanToPDF.Plugin.PageSort.Resources.PageSort-48x48.png". A load failure is
            // swallowed, so the method then returns false with a null result.
            result = null;
            if (resourceType == ResourceTypes.Image) {
                Assembly assembly = Assembly.GetExecutingAssembly ();
                string key = "ScanToPDF.Plugin.PageSort.Resources." + resourceKey;
                try {
                    result = ResourceHelper.LoadBitmap (assembly, key);
                } catch { }
            } 
            return (result != null);
        }

        protected override void LoadLanguageDependentResources (Object sender, LanguageEventArgs evArgs) {
            // tbSort exists only after Load has run CreateButton, hence the null guard.
            if (this.tbSort != null) { this.tbSort.Text = evArgs.Localiser.ResourceString("PageSort.SortButton.Text"); }

            base.LoadLanguageDependentResources (sender, evArgs);
        }

        #endregion

        #region Event handlers

        private void DocumentProfileChanged (object sender, DocumentProfileEventArgs e) {
            this.SetUIFieldsVisibility ();
        }

        private void UpdateUIState (object sender, UIEventArgs e) {
            // The change runs through the host's ExecuteUIAction. The button is enabled only when
            // the application state is None and at least one page has been captured.
            if (e.EventTriggerId == EventTriggerId.UIActivationChanged) {
                e.ScanToPDFInstance.ScanToPDFUI.ExecuteUIAction (
                    () => {
                        bool enable = (e.ScanToPDFInstance.CurrentApplicationState == ApplicationState.None &&
                            e.ScanToPDFInstance.CapturedPageCollection != null
                            && e.ScanToPDFInstance.CapturedPageCollection.Count > 0);
                        this.tbSort.Enabled = enable;
                    }
                );
            }
        }

        private void GetTasksToWaitFor (object sender, GetTasksToWaitForEventArgs e) {
            // On file load the pending sort task is given to the host to wait for, its errors go
            // to AsyncTaskError, and the UI is made unavailable. BuildOutputDocument makes the UI
            // available again on OutputFileSave.
            if (e.EventTriggerId == EventTriggerId.FileLoad) {
                e.AutoClear = true;
                e.AsyncTaskErrorEventHandler = new EventHandler<AsyncTaskErrorEventArgs>(this.AsyncTaskError);
                e.Tasks.Add (this.sortTask);
                this.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand (UICommand.SetUIUnavailable, true);
            }
        }

        private void AsyncTaskError (object sender, AsyncTaskErrorEventArgs e) {
            // Marks the error handled; the message is written only when error tracing is on.
            e.Handled = true;
            if (e.ScanToPDFInstance.TraceSwitch.TraceError) {
                e.ScanToPDFInstance.WriteLine(this.Name, string.Format("Async SortException: {0}", e.Exception.Message));
            }
        }

        private void BuildUI (object sender, UIEventArgs e) {
            if (e.EventTriggerId == EventTriggerId.BuildUIAfterLoad || e.EventTriggerId == EventTriggerId.FileBatchLoadComplete) {
                this.SetUIFieldsVisibility ();
            }
        }

        private void FileCapture (object sender, ImageEventArgs e) {

            // A fresh PageData per capture has a default Status and null sort keys, so the keys
            // are evaluated the first time the page is sorted.
            e.Page.WriteSatelliteData (PluginName, new PageData ());
        }

        private void BuildOutputDocument (object sender, BuildOutputDocumentEventArgs e) {
            if (e.EventTriggerId == EventTriggerId.OutputFileSave) {
                this.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand (UICommand.SetUIUnavailable, false);
            }
        }
        #endregion

        /// <summary>
        /// Runs on profile change and after a load or batch load, so the toolbar follows the
        /// current settings.
        /// </summary>
        private void SetUIFieldsVisibility () {
            bool visible = false;
            // The button is shown only when advanced mode and ShowSortButtonOnUI are both on.
            if (this.PlugInSettings.AdvancedMode) {
                visible = this.PlugInSettings.ShowSortButtonOnUI;
            }
            ToolStrip toolStrip = this.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.ToolStrip) as ToolStrip;
            if (toolStrip != null) {
                int position = -1;
                if (visible) {
                    // The Contains checks keep the button from being inserted twice or removed
                    // when absent. It goes just before the item keyed tbSaveButton, or at the end
                    // when no such item is found.
                    if (!toolStrip.Items.Contains(this.tbSort)) {
                        position = toolStrip.Items.IndexOfKey("tbSaveButton");
                        if (position > -1) {
                            toolStrip.Items.Insert(position, this.tbSort);
                            position++;
                        } else {
                            toolStrip.Items.Add(this.tbSort);
                        }
                    }
                } else {
                    if (toolStrip.Items.Contains(this.tbSort)) {
                        toolStrip.Items.Remove(this.tbSort);
                    }
                }
            }
        }

        private void SortBeforeSave (object sender, DocumentJobEventArgs e) {
            // Runs only when automatic sorting is off. The sort then runs as a background task
            // with the host's cancellation token, and GetTasksToWaitFor later hands that task to
            // the host.
            if (!this.PlugInSettings.AutomaticSortAfterCapture) {
                this.sortTask = Task.Factory.StartNew(this.SortDocument, e.ScanToPDFInstance.CancellationToken);
            }
        }

        private void CaptureComplete (object sender, StatusDocumentJobEventArgs e) {
            if (e.EventTriggerId == EventTriggerId.CaptureComplete) {
                // PerformClick routes the automatic sort through TbSort_Click, so it gets the same
                // state handling as a manual click.
                if (this.PlugInSettings.AdvancedMode && this.PlugInSettings.AutomaticSortAfterCapture) {
                    this.tbSort.PerformClick();
                }
            }
        }

        private async void TbSort_Click (object sender, EventArgs e) {
            // The state is saved before the switch to PluginProcessing so the finally block can
            // restore it. A sort exception is swallowed, yet the finally block still refreshes the
            // UI, restores the state and makes the UI available again.
            ApplicationState savedApplicationState = this.ScanToPDFInstance.CurrentApplicationState;
            this.ScanToPDFInstance.CurrentApplicationState = ApplicationState.PluginProcessing;
            this.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand (UICommand.SetUIUnavailable, true);
            try {
                await Task.Run (() => { this.SortDocument (); });
            } catch (Exception) {
                return;
            } finally {
                this.ScanToPDFInstance.BroadcastUICommand (UICommand.Refresh);
                this.ScanToPDFInstance.CurrentApplicationState = savedApplicationState;
                this.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand (UICommand.SetUIUnavailable, false);
            }
        }

        /// <summary>
        /// Does nothing without captured pages. Advanced mode with a non-blank child sort
        /// expression builds a grouped order; otherwise the pages are sorted with PageComparer. In
        /// advanced mode, exclusion tagging follows in both cases.
        /// </summary>
        private void SortDocument () {
            if ((this.ScanToPDFInstance.CapturedPageCollection != null) 
                && (this.ScanToPDFInstance.CapturedPageCollection.Count > 0)){ 
                if (this.PlugInSettings.AdvancedMode 
                    && !string.IsNullOrWhiteSpace(this.PlugInSettings.ChildSortExpression)) {
                    ScanToPDFDocument oldDocument = this.ScanToPDFInstance.CapturedPageCollection;
                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose) {
                        this.ScanToPDFInstance.WriteLine (this.InternalName, string.Format ("SortDocument pages using '{0}' & '{1}'", PlugInSettings.SortExpression, PlugInSettings.ChildSortExpression));
                    }
                    // Keys for all pages are evaluated in parallel before any placement, so
                    // placement only compares cached strings.
                    Parallel.ForEach (oldDocument, delegate (ScanToPDFPage page) {
                        this.GetSortValues (page);
                    });
                    ScanToPDFDocument newDocument = new ScanToPDFDocument(oldDocument);
                    ScanToPDFDocument orphanedChilren = new ScanToPDFDocument(oldDocument);
                    int counter = 0;
                    // Moves pages already placed by an earlier sort out of oldDocument, keeping
                    // their order: Parent and Child go to newDocument, Orphan goes to
                    // orphanedChilren. The outer check guarantees at least one page on entry.
                    // Remove shifts the next page into the current index, so counter advances only
                    // past pages that stay.
                    do {
                        ScanToPDFPage page = oldDocument[counter];
                        PageData pageData = page.ReadSatelliteData (PlugInMain.PluginName) as PageData;
                        if ((pageData.Status == PageStatusEnum.Parent) || (pageData.Status == PageStatusEnum.Child) || (pageData.Status == PageStatusEnum.Orphan)) {
                            if (pageData.Status == PageStatusEnum.Orphan) {
                                orphanedChilren.Add (page);
                            } else {
                                newDocument.Add (page);
                            }
                            oldDocument.Remove (page);
                        } else {
                            counter++;
                        }
                    } while (oldDocument.Count > 0 && counter < oldDocument.Count);

                    // Places the remaining pages in capture order, deciding for each whether it is
                    // a parent or a child.
                    for (counter = 0; counter < oldDocument.Count; counter++) {
                        ScanToPDFPage page = oldDocument[counter];
                        PageData pageData = page.ReadSatelliteData (PlugInMain.PluginName) as PageData;

                        // A page is a parent only if its status is Unknown and its stored profile
                        // name is listed in ParentProfiles.
                        bool parentProfile = (pageData.Status == PageStatusEnum.Unknown)
                            && !string.IsNullOrEmpty(page.StoredProfileName) 
                            && this.PlugInSettings.ParentProfiles.Contains (page.StoredProfileName);
                        int position = this.FindInsertPosition(newDocument, pageData, parentProfile);
                        // A parent with no slot is appended as Parent. A child whose parent is not
                        // yet in newDocument becomes an Orphan for the second pass.
                        if (position == -1) {
                            if (parentProfile) {
                                pageData.Status = PageStatusEnum.Parent;
                                newDocument.Add (page);
                            } else {
                                pageData.Status = PageStatusEnum.Orphan;
                                orphanedChilren.Add (page);
                            }
                        } else {
                            pageData.Status = parentProfile ? PageStatusEnum.Parent : PageStatusEnum.Child;
                            if (position == newDocument.Count) {
                                newDocument.Add(page);
                            } else {
                                newDocument.Insert(position, page);
                            }
                        }
                    }
                    // Second pass: orphans are retried against the now complete newDocument, so a
                    // child captured before its parent still lands under it. Those still unmatched
                    // are appended at the end as Orphan.
                    for (counter = 0; counter < orphanedChilren.Count; counter++) {
                        ScanToPDFPage page = orphanedChilren[counter];
                        PageData pageData = page.ReadSatelliteData(PlugInMain.PluginName) as PageData;
                        int position = this.FindInsertPosition(newDocument, pageData, false);
                        if (position == -1) {
                            pageData.Status = PageStatusEnum.Orphan;
                            newDocument.Add(page);
                        } else {
                            pageData.Status = PageStatusEnum.Child;
                            if (position == newDocument.Count) {
                                newDocument.Add(page);
                            } else {
                                // insert after
                                newDocument.Insert(position, page);
                            }
                        }
                    }
                    // The assembled order replaces the captured pages in one call.
                    this.ScanToPDFInstance.CapturedPageCollection.ReplacePages (newDocument);
                    newDocument = null;
                    orphanedChilren = null;
                } else {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose) {
                        this.ScanToPDFInstance.WriteLine (this.InternalName, string.Format ("Sort pages using '{0}'", this.PlugInSettings.SortExpression));
                    }
                    using (PageComparer comparer = new PageComparer (this.ScanToPDFInstance, this.PlugInSettings)) {
                        this.ScanToPDFInstance.CapturedPageCollection.Sort (comparer);
                    }
                }
                if (this.PlugInSettings.AdvancedMode) {
                    this.TagPagesToExclude (this.ScanToPDFInstance.CapturedPageCollection);
                }
            }
        }

        /// <summary>
        /// Each call builds its own parser, because calls run in parallel and a parser holds its
        /// current page. Only empty keys are evaluated, so keys cached by an earlier sort are kept,
        /// and a failed parse leaves a key as it was.
        /// </summary>
        private void GetSortValues (ScanToPDFPage page) {
            ExpressionParser parser = this.ScanToPDFInstance.GetExpressionParser (this.PlugInSettings.SortExpression);
            if (parser != null) {
                PageData pageData = page.ReadSatelliteData (PlugInMain.PluginName) as PageData;
                parser.ContextualDocument = null;
                parser.ContextualPage = page;
                if (string.IsNullOrEmpty(pageData.SortExpression)) {
                    string expression = null;
                    if (parser.TryParseExpression(this.PlugInSettings.SortExpression, out expression)) {
                        pageData.SortExpression = expression;
                    }
                }
                if (string.IsNullOrEmpty(pageData.ChildSortExpression)) { 
                    string expression = null;
                    if (parser.TryParseExpression(this.PlugInSettings.ChildSortExpression, out expression)) {
                        pageData.ChildSortExpression = expression;
                    }
                }
            }

        }

        /// <summary>
        /// For a parent, returns the index of the first Parent whose sort key is equal or greater
        /// under culture-aware string.Compare. It returns -1 when the key is empty, the document is
        /// empty or no parent qualifies. Example: with parents keyed "B" and "D", a new parent "C"
        /// gets D's index, which lies after B's children.
        /// </summary>
        private int FindInsertPosition(ScanToPDFDocument newDocument, PageData pageToPlaceData, bool parent = false) {
            if (parent) {
                if (string.IsNullOrEmpty(pageToPlaceData.SortExpression) || newDocument.Count == 0) {
                    return -1;
                }
                for (int i = 0; i < newDocument.Count; i++) {
                    PageData pageData = newDocument[i].ReadSatelliteData(PlugInMain.PluginName) as PageData;
                    if (pageData.Status == PageStatusEnum.Parent) {
                        if (string.Compare(pageToPlaceData.SortExpression, pageData.SortExpression) <= 0) {
                            return i;
                        }
                    }
                }
            } else {
                // For a child, finds the first Parent whose child key equals this page's and
                // returns the index just past the run of pages sharing that key. Example: for
                // [P(A), C(A), P(B)], a child with key A gets 2, after the existing child; a run
                // reaching the end gives newDocument.Count.
                if (string.IsNullOrEmpty(pageToPlaceData.ChildSortExpression)) {
                    return -1;
                }
                for (int i = 0; i < newDocument.Count; i++) {
                    PageData pageData = newDocument[i].ReadSatelliteData(PlugInMain.PluginName) as PageData;
                    if (pageData.Status == PageStatusEnum.Parent) {
                        if (pageToPlaceData.ChildSortExpression == pageData.ChildSortExpression) {
                            do {
                                i++;
                                if (i >= newDocument.Count) { break; }
                                pageData = newDocument[i].ReadSatelliteData(PlugInMain.PluginName) as PageData;
                            } while ((i < newDocument.Count) && (pageToPlaceData.ChildSortExpression == pageData.ChildSortExpression));
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Runs only when an exclude condition or orphan exclusion is set, and the parser built
        /// here only checks that one can be created. With ExcludeOrphanPages on, orphans are
        /// dropped from output. Each page still included is then dropped if the condition evaluates
        /// true, and a condition that fails to parse changes nothing.
        /// </summary>
        private void TagPagesToExclude (ScanToPDFDocument document) {
            if (!string.IsNullOrEmpty(this.PlugInSettings.ExcludeCondition) 
                || this.PlugInSettings.ExcludeOrphanPages) {
                ExpressionParser parser = this.ScanToPDFInstance.GetExpressionParser (this.PlugInSettings.ExcludeCondition);
                if (parser != null) {
                    Parallel.ForEach (document, delegate (ScanToPDFPage page) {
                        if ((this.PlugInSettings.ExcludeOrphanPages) && ((page.ReadSatelliteData(PlugInMain.PluginName) as PageData).Status == PageStatusEnum.Orphan)) {
                            page.IncludeInOutputDocument = false;
                        }
                        if (page.IncludeInOutputDocument) {
                            // one parser a page: the pages are tested in parallel, and a parser holds its page
                            ExpressionParser pageParser = this.ScanToPDFInstance.GetExpressionParser (this.PlugInSettings.ExcludeCondition);
                            pageParser.ContextualPage = page;
                            bool exclude;
                            if (pageParser.TryParseCondition(out exclude)) {
                                if (exclude) { page.IncludeInOutputDocument = false; }
                            }
                        }
                    }
                    );
                }
            }
        }
        #region IPlugIn<PageSortSettings> Implementation

        /// <summary>
        /// The explicit IPlugIn&lt;PageSortSettings&gt; members forward to the base class.
        /// </summary>
        IScanToPDF IPlugIn<PageSortSettings>.ScanToPDFInstance {
            get { return this.ScanToPDFInstance; }
        }

        PageSortSettings IPlugIn<PageSortSettings>.PlugInSettings {
            get { return base.PlugInSettings; }
        }

        string IPlugIn<PageSortSettings>.PlugInDataFolder {
            get { return base.PlugInDataFolder; }
        }

        bool IPlugIn<PageSortSettings>.CanBeDocumentDependent {
            get { return base.CanBeDocumentDependent; }
        }

        bool IPlugIn<PageSortSettings>.IsDocumentProfileDependent {
            get { return base.IsDocumentProfileDependent;  }
            set { base.IsDocumentProfileDependent = value; }
        }

        Stream IPlugIn<PageSortSettings>.HelpTableResourceStream {
            get { return base.HelpTableResourceStream; }
        }

        void IPlugIn<PageSortSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent) {
            base.ChangeGlobalFlag(isDocumentProfileDependent);
        }


        #endregion

        #region Private fields
        private ToolStripButton tbSort;
        /// <summary>
        /// Set only by SortBeforeSave and handed to the host in GetTasksToWaitFor.
        /// </summary>
        private Task sortTask;
        #endregion

    }
}
