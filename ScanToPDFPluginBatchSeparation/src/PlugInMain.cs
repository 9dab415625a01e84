/*
 * Splits the captured pages of a scan batch into output documents, either in groups of a fixed
 * size or at separator pages. Separators are found by a changing expression value, a change of
 * source file, a barcode, a condition or a blank page. Load attaches four handlers to the host
 * instance and registers integer variables, and Unload detaches the same handlers. BatchSeparation
 * calls SeparatePages, which builds the documents, in some modes merges groups that have no
 * included page, and then stamps each page with its document number, page number, position and
 * included count. GetVariableValue reads those stamped values back, and the page menu toggles the
 * per-page break flags that SeparatePages honours.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using Vallator.Win32;
using ScanToPDF.UI;

using Vallator.Parsers;

namespace ScanToPDF.Plugin.BatchSeparation
{
    /// <summary>
    /// Provide with features to extract pages collections from all input pages.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<BatchSeparationSettings,BatchSeparationSettingsPage,PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<BatchSeparationSettings>, IScanToPDFPlugIn
    {
        #region constants and structures

        /// <summary>
        /// Variable names registered in Load; GetVariableValue compares incoming names against them
        /// case-insensitively.
        /// </summary>
        private const string STR_Var_DocumentNumber="DocumentNumber";
        private const string STR_Var_DocumentPageNumber="DocumentPageNumber";
        private const string STR_Var_DocumentIncludedPageCount="DocumentIncludedPageCount";
        /// <summary>
        /// GetVariableValue does not answer OutputFileSize; SeparatePages only searches the
        /// Condition text for this name to decide whether to track predicted document sizes.
        /// </summary>
        internal const string STR_Var_OutputFileSize="OutputFileSize";

        #endregion

        #region locales
        /// <summary>
        /// Created once in Load and reused for every thumbnail menu; BuildThumbnailMenu refreshes
        /// their text and check state each time it runs.
        /// </summary>
        private ToolStripMenuItem menuToggleManualDocumentBreak;
        private ToolStripMenuItem menuTogglePreventDocumentBreak;
        #endregion

        #region ctor
        /// <summary>
        /// Parametered constructor.
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(),"BatchSeparation", "Batch Separation", ScanToPDFModule.ScanToPDFModuleID.BatchSeparation, true, true)
        {
		}
        #endregion

        #region IScanToPDFPlugIn support methods

        /// <summary>
        /// Calls the base first, then creates the settings that every handler reads, so the
        /// settings exist before the host can raise any subscribed event. The menu items start with
        /// empty text because their localised text is set each time a menu is built.
        /// </summary>
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            PlugInSettings = new BatchSeparationSettings(this);

            menuToggleManualDocumentBreak = new ToolStripMenuItem(string.Empty, null, ToggleManualDocumentBreak);
            menuTogglePreventDocumentBreak = new ToolStripMenuItem(string.Empty, null, TogglePreventDocumentBreak);

            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += GetVariableValue;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBatchSeparation += BatchSeparation;
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetNextPageToDisplay += GetNextPageToDisplay;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildMenu += BuildThumbnailMenu;
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Var_DocumentNumber]= new VariableDefinition(STR_Var_DocumentNumber,VariableDataType.Integer);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Var_DocumentPageNumber]= new VariableDefinition(STR_Var_DocumentPageNumber,VariableDataType.Integer);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Var_DocumentIncludedPageCount]= new VariableDefinition(STR_Var_DocumentIncludedPageCount,VariableDataType.Integer);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_Var_OutputFileSize]= new VariableDefinition(STR_Var_OutputFileSize,VariableDataType.Integer);
        }

        /// <summary>
        /// Detaches the four handlers attached in Load so the host stops calling into this
        /// instance.
        /// </summary>
        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= GetVariableValue;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBatchSeparation -= BatchSeparation;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetNextPageToDisplay -= GetNextPageToDisplay;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildMenu -= BuildThumbnailMenu;
        }

        #endregion

        #region IScanToPDFPlugIn event reactors

        /// <summary>
        /// Runs only on the resume-batch triggers with SelectFirstPageBeforeSave on, and never
        /// replaces a page already chosen or a selection the user made by hand. Leading pages are
        /// skipped while they will be left out of the output as separators. Example: with pages
        /// [barcode separator, barcode separator, scan] and IncludeSeparatorPage off, the loop
        /// stops at index 2 and the third page is selected. If every page is skipped, the index
        /// reaches Count and nothing is selected.
        /// </summary>
        private void GetNextPageToDisplay(object sender, GetNextPageToDisplayEventArgs e)
        {
            if (e.EventTriggerId==EventTriggerId.BeforeResumeBatch || e.EventTriggerId==EventTriggerId.AfterResumeBatch)
            {
                if (PlugInSettings.SelectFirstPageBeforeSave)
                {
                    if (e.PageToSelect==null && e.DocumentHasPages && !e.UserManuallySelectedPages)
                    {// select the first non-separator page
                        int i=0;
                        while (i < e.Document.Count) // if page-break manually inserted, consider it
                        {
                            // With IncludeSeparatorPage on, this test fails at once and index 0 is
                            // chosen. A separator marked PreventDocumentBreak also stops the loop,
                            // because it does not start a document.
                            if (PlugInSettings.IsBarcodeSeparatorPage(e.Document[i]) && !e.Document[i].PreventDocumentBreak
                                && !PlugInSettings.IncludeSeparatorPage) i++;
                            else break;
                        }
                        if (i<e.Document.Count) e.PageToSelect=e.Document[i];
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for the thumbnail menu trigger and only when the menu is a ContextMenuStrip;
        /// any other menu type is left unchanged.
        /// </summary>
        private void BuildThumbnailMenu(object sender, BuildMenuEventArgs e)
        {
            if (e.EventTriggerId != EventTriggerId.BuildThumbnailMenu) return;

            ContextMenuStrip menu=e.Menu as ContextMenuStrip;
            if (menu!=null)
            {
                e.ShowSelectDocument=true;
                if (PlugInSettings.PageMenuShowManualDocumentBreak)
                {
                    menuToggleManualDocumentBreak.Text=e.ScanToPDFInstance.Localiser.ResourceString("BatchSeparation.PageMenu.ManualDocumentBreak");
                    menuToggleManualDocumentBreak.Checked=e.Page.ManualDocumentBreak;
                    // SeparatePages ignores a manual break on a page that also prevents breaks, so
                    // the manual item is greyed out in that case. Example: with both items shown
                    // and PreventDocumentBreak set, Enabled is false.
                    menuToggleManualDocumentBreak.Enabled=(!PlugInSettings.PageMenuShowPreventDocumentBreak || !e.Page.PreventDocumentBreak);
                    // The same item object is reused across builds, so the Contains check keeps
                    // repeated builds from adding it twice.
                    if (!menu.Items.Contains(menuToggleManualDocumentBreak)) menu.Items.Add(menuToggleManualDocumentBreak);
                }
                if (PlugInSettings.PageMenuShowPreventDocumentBreak)
                {
                    menuTogglePreventDocumentBreak.Text=e.ScanToPDFInstance.Localiser.ResourceString("BatchSeparation.PageMenu.PreventDocumentBreak");
                    menuTogglePreventDocumentBreak.Checked=e.Page.PreventDocumentBreak;
                    if (!menu.Items.Contains(menuTogglePreventDocumentBreak)) menu.Items.Add(menuTogglePreventDocumentBreak);
                }
            }
        }

        /// <summary>
        /// GetHitPage supplies the page under the menu; when it returns null nothing changes. The
        /// flipped flag takes effect the next time SeparatePages runs, and the refresh message
        /// updates the display.
        /// </summary>
        private void ToggleManualDocumentBreak(object sender, EventArgs e)
        {
            ScanToPDFPage page=base.ScanToPDFInstance.ScanToPDFUI.MainView.GetHitPage();
            if (page!=null)
            {
                page.ManualDocumentBreak=!page.ManualDocumentBreak;
                base.ScanToPDFInstance.TriggerPlugInMessage("RefreshVisualisation", null);
            }
        }

        /// <summary>
        /// Works like ToggleManualDocumentBreak, flipping the flag that suppresses every break at
        /// this page.
        /// </summary>
        private void TogglePreventDocumentBreak(object sender, EventArgs e)
        {
            ScanToPDFPage page=base.ScanToPDFInstance.ScanToPDFUI.MainView.GetHitPage();
            if (page!=null)
            {
                page.PreventDocumentBreak=!page.PreventDocumentBreak;
                base.ScanToPDFInstance.TriggerPlugInMessage("RefreshVisualisation", null);
            }
        }

        /// <summary>
        /// When the plugin is inactive it only logs and returns, leaving OutputDocuments and
        /// JobDoneByPlugIn as the host set them. It does nothing when the document has no pages.
        /// </summary>
        private void BatchSeparation(object sender, DocumentBatchEventArgs evArgs)
        {
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose) ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", evArgs.ScanToPDFInstance.DocumentProfile, "DocumentVisualisation"));
                return;
            }

            if (ScanToPDFInstance.TraceSwitch.TraceVerbose) ScanToPDFInstance.WriteLine(InternalName, "BatchSeparation");
            if (evArgs.DocumentHasPages)
            {
                evArgs.OutputDocuments=SeparatePages(evArgs);
                // Runs after SeparatePages has changed the pages' IncludeInOutputDocument flags,
                // and checks the event's whole document rather than any single output document.
                ConsiderEmptyDocument(evArgs.Document);
                evArgs.JobDoneByPlugIn=true;
            }
        }

        #endregion

        #region volatile ScanToPDF separation features

        // This methods may be called in a worker thread
        private List<ScanToPDFDocument> SeparatePages(DocumentJobEventArgs e)
        {
            // Starts with one empty document so that currentDoc always has a target. In fixed
            // mode, pages are grouped by count. Otherwise each page is tested in priority order:
            // changing expression, then source file, barcode, condition and blank. A trailing
            // empty document is then dropped, groups with no included page may be merged, and
            // every page in the result is numbered.
            ScanToPDFDocument currentDoc=null;
            List<ScanToPDFDocument> docs=new List<ScanToPDFDocument>();

            // Expression-based separation helpers
            List<string> expressionVarList=null;
            // Number of variable names used by Expression. It stays 0 when no parser is returned,
            // and the union test below needs it to be above 1.
            int expressionVarCount=0;

            // Condition-based & Expression-based separation helper
            long currentSize=-1L;

            // cache Expression-based separation information
            ExpressionParser parser=ScanToPDFInstance.GetExpressionParser(PlugInSettings.Expression);
            // This parser is used only to read the variable names once. It is then discarded, and
            // each page gets a fresh parser that can see the promoted variables.
            if (parser!=null)
            {
                parser.ExpressionType=ExpressionType.BinaryExpression; // nothing special here
                expressionVarList=parser.VariableNameList;
                expressionVarCount=expressionVarList.Count;
            }

            parser=null;

            // The use of promoted variables implies an addition step
            VariablesHolder promotedVars=new VariablesHolder();
            currentDoc=ScanToPDFInstance.CreateEmptyDocument();
            docs.Add(currentDoc);

            bool useChangingExpression=false;
            // Uses the same test as PromoteVariables except for the promotion setting, so
            // PromoteVariables being true implies this flag is true.
            if (!string.IsNullOrEmpty(PlugInSettings.Expression) && (PlugInSettings.SeparatorType & SeparatorType.ChangingExpression) > 0)
            {
                useChangingExpression=true;
            }

            // Walks the live captured collection and closes a group after ConcatenationCount pages
            // or at a manual break. Example: with a count of 3 and 7 unflagged pages, the groups
            // are 3, 3 and 1 pages. With exactly 6 pages, the empty document opened after page 6
            // is removed at the end.
            if (PlugInSettings.FixedPages)
            {
                int fixedCount=0;
                foreach(ScanToPDFPage page in e.ScanToPDFInstance.CapturedPageCollection)
                {
                    if (!page.SkipThisPage)
                    {
                        // Blank removal only clears the inclusion flag; the page still joins the
                        // group and counts toward the fixed count.
                        if (ScanToPDFInstance.RemoveBlankPages && PlugInSettings.IsBlankPage(page)) page.IncludeInOutputDocument=false;
                        currentDoc.Add(page);
                        if (++fixedCount >= PlugInSettings.ConcatenationCount || page.ManualDocumentBreak)
                        {
                            // Double concat doesn't create an empty document and a misplaced number
                            if (!page.PreventDocumentBreak)
                            {
                                // When the page prevents a break, fixedCount is not reset and
                                // keeps growing, so the next page without that flag passes the >=
                                // test and ends the group.
                                currentDoc=ScanToPDFInstance.CreateEmptyDocument();
                                docs.Add(currentDoc);
                                fixedCount=0;
                            }
                        }
                        // fixedCount is the number of pages since the last break. Example: with
                        // ConcatenationCount 10 and MaximumPagesCount 5, pages 6 to 10 of each
                        // group stay in the group but are excluded from output. A maximum of 0
                        // disables this.
                        if (PlugInSettings.MaximumPagesCount>0 && fixedCount>PlugInSettings.MaximumPagesCount)
                        {
                            page.IncludeInOutputDocument=false;
                        }
                    }
                }
            }
            else
            {
                // Source-filename-based change
                int currentDocPageCount=0;
                string previousImportFilePath=null;

                // Value change helper
                string previousExpressionResult=null;
                // Holds the value at the last expression break. It starts null, so the first page
                // whose parsed value is not null counts as a change.
                string currentExpressionResult=null;
                // Counts expression breaks. With promotion on, only breaks after the first one
                // open a new document.
                int numberOfDocuments=0;

                // Condition-based separation info
                if (!string.IsNullOrEmpty(PlugInSettings.Condition) && PlugInSettings.Condition.IndexOf(STR_Var_OutputFileSize,System.StringComparison.InvariantCultureIgnoreCase)>-1)
                {
                    // currentSize stays at -1 when the condition does not mention OutputFileSize;
                    // -1 tells the size update and the resets below to do nothing.
                    currentSize=0L;
                }

                foreach(ScanToPDFPage page in ScanToPDFInstance.CapturedPageCollection.Clone())
                {
                    if (!page.SkipThisPage)
                    {
                        bool separatorPage=false;
                        bool expressionSetVariable=false;
                        List<ScanToPDFVariable> valuesToPromoteFromThisPage=new List<ScanToPDFVariable>();

                        // compute the predictible file size
                        if (currentSize>-1L && page.IncludeInOutputDocument)
                        {
                            // Predicted size is this page plus the current document. The test
                            // above reads the inclusion flag the page arrived with, before this
                            // pass changes it; excluded pages keep the previous prediction.
                            currentSize=page.FileSize;
                            if (currentDoc!=null) currentSize+=currentDoc.FileSize;
                        }

                        if (useChangingExpression)
                        {
                            // test on changes of given script
                            string currentValue;
                            // Collects this page's values for the expression's variables, keeping
                            // only the non-null ones.
                            valuesToPromoteFromThisPage=ExtractExpressionValuesSetForThisPage(page,expressionVarList);
                            // promotedVars persists across pages, so later pages see earlier
                            // values. Assign replaces a value of the same name, and since every
                            // value here is non-null, none is removed.
                            if (PromoteVariables && valuesToPromoteFromThisPage.Count>0)
                            {
                                // add all page-specific variable values to the given script
                                foreach(ScanToPDFVariable s in valuesToPromoteFromThisPage)
                                    promotedVars.Assign(new ScanToPDFVariable(s));
                            }

                            // A fresh parser per page reads promotedVars, so names a page does not
                            // carry can still resolve from earlier pages.
                            parser=ScanToPDFInstance.GetExpressionParser(PlugInSettings.Expression,promotedVars);
                            parser.ContextualPage=page;
                            parser.ContextualDocument=null;

                            if (parser.TryParseExpression(out currentValue))
                            {
                                // A break happens when the value differs from the one at the last
                                // break, or when the page is invalid. If the page prevents breaks,
                                // previousExpressionResult is not updated. Example: for values A,
                                // A, B (prevent), B, breaks fall on page 1 and page 4.
                                if (currentValue!=previousExpressionResult || page.Invalid) 
                                {
                                    if (!page.PreventDocumentBreak) 
                                    { 
                                        separatorPage=true; 
                                        expressionSetVariable=true;
                                        previousExpressionResult=currentValue;
                                        numberOfDocuments++;
                                    }
                                }
                            }
                            else if (page.Invalid) 
                            {
                                if (!page.PreventDocumentBreak) separatorPage=true;
                            }
                            // promoted variables are used, and the current promoted variables count is greater or equal than (script path + script vars)
                            else if (UnionCount(promotedVars,valuesToPromoteFromThisPage)>=expressionVarCount && expressionVarCount>1 && valuesToPromoteFromThisPage.Count>1)
                            {
                                if (!page.PreventDocumentBreak) separatorPage=true;
                            }
                        }

                        // Let's chek out other features for separation, be sure to test ALL options (even if useless) for future use
                        bool isBarcodeSeparatorPage=false;
                        bool isConditionSeparatorPage=false;
                        bool isImportFileNameSeparatorPage=false;
                        bool isBlankSeparatorPage=false;

                        // Compared case-insensitively. previousImportFilePath starts null, so the
                        // first page with a path is flagged. This flag does not set separatorPage,
                        // so the barcode, condition and blank checks still run.
                        if (!separatorPage && PlugInSettings.UseChangingSourceFileNameAsSeparator)
                        {
                            if (string.Compare(previousImportFilePath,page.ImportFilePath,true)!=0)
                            {
                                isImportFileNameSeparatorPage=true;
                            }
                        }

                        // Only the first separator test that succeeds is recorded; the flags after
                        // it stay false.
                        if (!separatorPage)
                        {
                            separatorPage=PlugInSettings.IsBarcodeSeparatorPage(page);
                            isBarcodeSeparatorPage=separatorPage;
                        }

                        if (!separatorPage)
                        {
                            // currentSize is -1 here when size tracking is off.
                            separatorPage=PlugInSettings.IsConditionSeparatorPage(page,currentSize);
                            isConditionSeparatorPage=separatorPage;
                        }

                        if (!separatorPage)
                        {
                            // In changing-expression mode, a blank separator opens no document,
                            // because the break test below then needs expressionSetVariable.
                            separatorPage=PlugInSettings.IsBlankSeparatorPage(page);
                            isBlankSeparatorPage=separatorPage;
                        }

                        // Should we add this page to the output ?
                        if (separatorPage || (PromoteVariables && valuesToPromoteFromThisPage.Count>0))
                        {
                            if (isBarcodeSeparatorPage || isImportFileNameSeparatorPage || isConditionSeparatorPage || isBlankSeparatorPage) 
                            {
                                page.IncludeInOutputDocument=PlugInSettings.IncludeSeparatorPage;
                            }
                            else
                            {
                                page.IncludeInOutputDocument=true;
                            }
                        }
                        else if (ScanToPDFInstance.RemoveBlankPages && PlugInSettings.IsBlankPage(page)) page.IncludeInOutputDocument=false;

                        bool createNewDocumentAfter=false;
                        // By default a separator begins a new document: a new one is opened before
                        // the page is added, and only if the current document already has pages,
                        // so no empty leading documents appear. With a manual break or
                        // SeparatorMarksEndOfDocument, the page closes its document instead.
                        // Example: P1, barcode S, P2 gives [P1] and [S, P2].
                        if (((expressionSetVariable && useChangingExpression) || (separatorPage && !useChangingExpression) || page.ManualDocumentBreak
                            || isBarcodeSeparatorPage || isConditionSeparatorPage || isImportFileNameSeparatorPage) && !page.PreventDocumentBreak)
                        {
                            if (!PlugInSettings.SeparatorMarksEndOfDocument && !page.ManualDocumentBreak)
                            {
                                if (currentDoc.Count>0)
                                {
                                    bool createNewDoc=!PromoteVariables;

                                    // test all use-cases, at least for future use
                                    if (PromoteVariables)
                                    {
                                        // With promotion on, only expression breaks can split.
                                        // Example: page 1 fails to parse and page 2 yields A, so
                                        // the count is 1 and page 2 joins page 1; page 3 yields B,
                                        // the count becomes 2 and a new document opens.
                                        if (expressionSetVariable) createNewDoc=numberOfDocuments>1;
                                    }
                                    if (createNewDoc)
                                    {
                                        currentDoc=ScanToPDFInstance.CreateEmptyDocument();
                                        docs.Add(currentDoc);
                                        currentDocPageCount=0;
                                        if (currentSize>-1L) currentSize=0;
                                    }
                                }
                            }
                            else
                            {
                                createNewDocumentAfter=true;
                            }
                        }
                    
                        // Counts every page added to the current document, excluded ones too, and
                        // is reset whenever a document is opened. Pages past MaximumPagesCount
                        // stay in the document but are excluded.
                        currentDocPageCount++;
                        if (PlugInSettings.MaximumPagesCount>0 && currentDocPageCount>PlugInSettings.MaximumPagesCount)
                        {
                            page.IncludeInOutputDocument=false;
                        }

                        // Every non-skipped page joins a document; IncludeInOutputDocument alone
                        // decides whether it is written.
                        currentDoc.Add(page);

                        if (createNewDocumentAfter)
                        {
                            currentDoc=ScanToPDFInstance.CreateEmptyDocument();
                            docs.Add(currentDoc);
                            currentDocPageCount=0;
                            if (currentSize>-1L) currentSize=0;
                        }

                        // Updated only for non-skipped pages, so skipped pages never trigger a
                        // source-file change.
                        previousImportFilePath=page.ImportFilePath;
                    }
                }
            }

            // Some 'useless' empty documents may have passed in my way, so remove them
            int nDocsCount=docs.Count;
            // Only the last document is checked, because both modes can leave an empty trailing
            // document after a closing break. An empty document that has an output path is kept.
            if (nDocsCount>0)
            {
                ScanToPDFDocument tmpDoc=docs[nDocsCount-1];
                if (tmpDoc.Count==0 && string.IsNullOrEmpty(tmpDoc.OutputFilePath))
                {
                    docs.Remove(tmpDoc);
                }
            }

            // In Value-Change operation mode, a group may be empty (extremities)
            List<ScanToPDFDocument> docs2=null;
            // Needed when groups can lack included pages: with promotion, or when blank separators
            // stay in the document. Each document absorbs the following ones until it has an
            // included page. Example: [A with 0 included, B with 2, C with 0] gives [A+B, C]. C
            // has pages but none included, so it is still kept.
            if (docs.Count>1 && !PlugInSettings.FixedPages)
            {
                if (useChangingExpression && PromoteVariables ||
                    (PlugInSettings.UseBlankPageAsSeparator && !ScanToPDFInstance.RemoveBlankPages))
                {
                    // some groups may be empty, or only contains skipped pages, so
                    // use docs2 that contains no empty document, but, don't removes
                    // from collection skipped page not already included as a member
                    docs2=new List<ScanToPDFDocument>();

                    int index=0;
                    ScanToPDFDocument newDoc=docs[index];
                    while (true)
                    {
                        // merge following documents until one has at least one included page
                        while (newDoc.IncludedPageCount<=0 && ++index < docs.Count)
                        {
                            newDoc.AddRange(docs[index]);
                        }
                        if (newDoc.Count>0) { docs2.Add(newDoc); newDoc=null; }

                        // index may already be past the end after the inner merge loop, and is
                        // advanced once more after a document is kept.
                        if (index >= docs.Count || ++index >= docs.Count) break;
                        newDoc=docs[index];
                    }
                }
            }
            // When no merge ran, the separated list is returned as it is.
            if (docs2==null) docs2=docs;


            // initialise all pages
            foreach(ScanToPDFPage page in e.ScanToPDFInstance.CapturedPageCollection)
            {
                // Resets the position of every captured page, including skipped pages that belong
                // to no document. Document and page numbers are reset only for pages placed in a
                // document.
                page.DocumentPagePosition=DocumentPagePositions.Any;
            }

            // It's time to enhance pages information
            if (docs2.Count>0)
            {
                // let's add some information to pages
                for(int d=0; d<docs2.Count; d++)
                {
                    // reset index
                    ScanToPDFDocument doc=docs2[d];
                    if (doc!=null && doc.Count>0)
                    {
                        // Positions and numbers count every page in the document, included or not,
                        // while each page stores the document's included count. Example: a 3-page
                        // document gives First, Middle and Last with PageNumberId 1 to 3; a single
                        // page is Only.
                        int includeCount=doc.IncludedPageCount;
                        for(int i=0; i<doc.Count; i++)
                        {
                            ScanToPDFPage page=doc[i];
                            bool isfirst=(i==0);
                            bool isLast=(i==doc.Count-1);

                            if (isfirst && isLast)
                            {
                                page.DocumentPagePosition=DocumentPagePositions.Only;
                            }
                            else if (isfirst)
                            {
                                page.DocumentPagePosition=DocumentPagePositions.First;
                            }
                            else if (isLast)
                            {
                                page.DocumentPagePosition=DocumentPagePositions.Last;
                            }
                            else
                            {
                                page.DocumentPagePosition=DocumentPagePositions.Middle;
                            }

                            page.DocumentIncludedPageCount=includeCount;
                            page.DocumentNumberId=d+1;
                            page.PageNumberId=i+1;
                        }
                    }
                }
            }
            return docs2;
        }

        /// <summary>
        /// Counts promoted variables plus this page's names that are not yet promoted and have a
        /// non-null value. Names are matched case-sensitively. Example: promoted {X, Y} with page
        /// values X and Z gives 3.
        /// </summary>
        private int UnionCount(VariablesHolder promotedVariables, List<ScanToPDFVariable> valuesToPromoteFromThisPage)
        {
            int count=promotedVariables.Count;
            if (valuesToPromoteFromThisPage!=null && valuesToPromoteFromThisPage.Count>0)
            {
                foreach (ScanToPDFVariable item in valuesToPromoteFromThisPage)
                {
                    if (promotedVariables.GetVarIndex(item.Name)<0 && item.Value!=null) count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Acts only when the document has neither included nor skipped pages. The action script
        /// runs with the document as context, and the warning is shown as well when enabled;
        /// either, both or neither may happen.
        /// </summary>
        private void ConsiderEmptyDocument(ScanToPDFDocument doc)
        {
            if (doc.IncludedPageCount<=0 && doc.SkippedPageCount==0)
            {
                // process empty document
                if (!string.IsNullOrEmpty(PlugInSettings.EmptyDocumentActionScript))
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose) ScanToPDFInstance.WriteLine(InternalName, "Evaluating action script for empty document {0}");
                    ExpressionParser parser=ScanToPDFInstance.GetExpressionParser(PlugInSettings.EmptyDocumentActionScript);
                    if (parser!=null)
                    {
                        parser.ContextualDocument=doc;
                        parser.TryParseScript();
                    }
                }
                if (PlugInSettings.EmptyDocumentOnDisplayError)
                {
                    ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.WarningWithoutBell, ScanToPDFInstance.Localiser.ResourceString("BatchSeparation.EmptyDocument.Error"), null);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when varList is null, which happens when no parser was available,
        /// so no values are promoted.
        /// </summary>
        private List<ScanToPDFVariable> ExtractExpressionValuesSetForThisPage(ScanToPDFPage page, List<string> varList)
        {
            List<ScanToPDFVariable> vars=new List<ScanToPDFVariable>();
            if (varList!=null)
            {
                foreach (string s in varList)
                {
                    // ask for variable value, but consider file information as well
                    object valueFromPage=ScanToPDFInstance.GetVariableValueFromPage(page,s);
                    if (valueFromPage!=null)
                    {
                        vars.Add(new ScanToPDFVariable(s,valueFromPage));
                    }
                }
            }
            return vars;
        }
        #endregion

        #region helpers
        /// <summary>
        /// True only when promotion is on and separation by changing expression is selected with a
        /// non-empty expression.
        /// </summary>
        public bool PromoteVariables
        {
            get { return !string.IsNullOrEmpty(PlugInSettings.Expression) && (PlugInSettings.SeparatorType & SeparatorType.ChangingExpression) > 0 && PlugInSettings.PromoteVariables; }
        }
        #endregion

        #region variable features
        /// <summary>
        /// Answers only when no earlier handler supplied a value and a page is given; any other
        /// name is left for other handlers. Document and page numbers start at 1 once SeparatePages
        /// places a page, so HasValue is false for pages it never numbered. The included count is
        /// always reported, even when it is 0.
        /// </summary>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            if (!e.HasValue)
            {
                ScanToPDFPage page=e.Page;
                if (page!=null)
                {
                    if (string.Compare(e.VariableName,STR_Var_DocumentNumber,true)==0)
                    {
                        e.HasValue=page.DocumentNumberId>0;
                        e.Value=page.DocumentNumberId;
                        return;
                    }
                    else if (string.Compare(e.VariableName,STR_Var_DocumentPageNumber,true)==0)
                    {
                        e.HasValue=page.PageNumberId>0;
                        e.Value=page.PageNumberId;
                        return;
                    }
                    else if (string.Compare(e.VariableName,STR_Var_DocumentIncludedPageCount,true)==0)
                    {
                        e.HasValue=true;
                        e.Value=page.DocumentIncludedPageCount;
                        return;
                    }
                }
            }
        }
        #endregion

        #region parameter management
        /// <summary>
        /// The base runs first. |= only adds the request, so blank detection asked for elsewhere is
        /// never turned off, and blank separators can be found even when RemoveBlankPages is off.
        /// </summary>
        protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
        {
            base.ParametersManagement(sender,evArgs);
            if (evArgs.EventTriggerId==EventTriggerId.BeginBatch || evArgs.EventTriggerId==EventTriggerId.EndBatch)
            {
                // make sure it will be taken engaged for all captured pages, in order to identify blank
                // and non-blank pages once, even if RemoveBlankPages option is disabled
                evArgs.ScanToPDFInstance.ComputeBlankPages|=PlugInSettings.UseBlankPageAsSeparator;
            }
        }
        #endregion
    }

    #region helper classes
    /// <summary>
    /// Distinct powers of two, so the values can be combined; SeparatePages tests
    /// ChangingExpression with a bitwise AND.
    /// </summary>
    [Flags]
    public enum SeparatorType
    {
        None = 0,
        Barcoded = 2,
        Blank = 8,
        ChangingExpression = 16,
        SourceFileName = 32,
        Condition = 64
    }

    /// <summary>
    /// Keeps at most one entry per name and never stores a null value, both through Assign. The
    /// parser reads it as a value collection to see promoted values from earlier pages.
    /// </summary>
    internal class VariablesHolder : List<ScanToPDFVariable>, IScanToPDFValueCollection
    {
        public VariablesHolder() 
        {
        }

        /// <summary>
        /// Copies each entry from the source through Assign, building a new ScanToPDFVariable from
        /// each one; a null source gives an empty holder.
        /// </summary>
        public VariablesHolder(VariablesHolder promotedVariables)
        {
            if (promotedVariables!=null)
            {
                foreach (ScanToPDFVariable item in promotedVariables)
                {
                    Assign(new ScanToPDFVariable(item));
                }
            }
        }

        #region IPageValueCollection Members
        /// <summary>
        /// Returns null for an unknown name; Assign never stores null values.
        /// </summary>
        object IScanToPDFValueCollection.Read(string varName)
        {
            int index=GetVarIndex(varName);
            if (index >= 0)
            {
                return base[index].Value;
            }
            return null;
        }

        /// <summary>
        /// Linear, case-sensitive search that returns the first match, or -1 when none is found.
        /// </summary>
        internal int GetVarIndex(string varName)
        {
            for (int i=0; i<base.Count; i++)
            {
                if (this[i].Name==varName) return i;
            }
            return -1;
        }

        /// <summary>
        /// Builds a new list of names in stored order on every call.
        /// </summary>
        List<string> IScanToPDFValueCollection.VariableNameList
        {
            get 
            {
                List<string> list=new List<string>();
                foreach (ScanToPDFVariable item in this)
                {
                    list.Add(item.Name);
                }
                return list;
            }
        }
        #endregion

        /// <summary>
        /// Ignores a null variable or one with an empty name. For a name already stored, a null
        /// value removes the entry and any other value replaces it; a new name is added only when
        /// its value is not null. Example: assigning X = null when X exists removes X.
        /// </summary>
        internal void Assign(ScanToPDFVariable var)
        {
            if (var!=null && !string.IsNullOrEmpty(var.Name))
            {
                // Look for existing variable
                int index=GetVarIndex(var.Name);
                // Simple assignement
                if (index >= 0)
                {
                    // remove empty variable
                    if (var.Value==null)
                    {
                        RemoveAt(index);
                    }
                    else
                    {
                        this[index]=var;
                    }
                }
                // or add the variable
                else if (var.Value!=null)
                {
                    Add(var);
                }
            }
        }
    }
    #endregion
}
