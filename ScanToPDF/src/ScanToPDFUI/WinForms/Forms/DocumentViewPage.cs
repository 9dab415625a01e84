/*
 * Shows the captured pages as a list grouped into separated documents, next to a tree with the
 * focused page's barcode and text-recognition results. The main frame and core drive it through
 * the thumbnail view methods and BuildDocumentList, while the list's own click, check and focus
 * events are passed back to the main thumbnail list and the core. Focus and ticks therefore travel
 * both ways. The triggerEvent flag stops a focus change that came from outside from being sent
 * straight back. Localised texts are set once at construction and again on every language change
 * until the form closes.
 */
using Vallator.Core.Localisation;
using Vallator.Gui;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ScanToPDFUI.WinForms.Forms
{
    public class DocumentViewPage : Form, IScanToPDFBatchView
    {
        private ScanToPDFCore scanToPDFCore { get; set; }
        private MainFrame mainFrame { get; set; }

        private TreeView pageTreeView;

        private IContainer components;

        internal PageListView pageListView;

        private MenuStrip documentViewMenuStrip;

        private ToolStripMenuItem discoveryToolStripMenuItem;
        private ToolStripMenuItem reprocessCaptureToolStripMenuItem;

        private SplitContainer splitContainer;

        internal ClientAreaPanel statusAreaPanel { get; set; }

        /// <summary>
        /// Cleared only while SetCurrentThumbnail(page) moves the focus, so that the
        /// FocusIndexChanged handler does not re-select a page the core has already chosen.
        /// </summary>
        private bool triggerEvent = true;

        public DocumentViewPage(ScanToPDFCore scanToPDFCore, MainFrame mainFrame)
        {
            this.scanToPDFCore = scanToPDFCore;
            this.mainFrame = mainFrame;
            InitializeComponent();
            try
            {
                // The status panel and tree view are built here rather than in InitializeComponent
                // because their sizes depend on Panel2, which exists only after the designer code
                // has run; the tree takes the top half of that height.
                statusAreaPanel = new ClientAreaPanel();
                statusAreaPanel.Location = new Point(0, 0);
                statusAreaPanel.Name = "statusAreaPanel";
                statusAreaPanel.Size = new Size(splitContainer.Panel2.Width, splitContainer.Panel2.Height);
                statusAreaPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                statusAreaPanel.Dock = DockStyle.Fill;
                statusAreaPanel.TabIndex = 0;
                splitContainer.Panel2.Controls.Add(statusAreaPanel);

                //
                // pageTreeView
                //
                pageTreeView = new TreeView();
                pageTreeView.Name = "pageTreeView";
                pageTreeView.Location = new Point(0, 0);
                pageTreeView.Size = new Size(statusAreaPanel.Width, splitContainer.Panel2.Height / 2);
                pageTreeView.TabIndex = 0;
                pageTreeView.Dock = DockStyle.Top;
                statusAreaPanel.AddClientControls(pageTreeView);
            }
            catch
            {
            }
            Icon = scanToPDFCore.Resourcer.GetResource(ResourceTypes.Icons, "DocumentView.ico") as Icon;
            ShowInTaskbar = false;

            // The menu item's enabled state is checked again each time the menu opens.
            // Reprocessing is therefore offered only while the core is in the UserInterruption
            // state.
            discoveryToolStripMenuItem.DropDownOpening += (sender, e) =>
            {
                reprocessCaptureToolStripMenuItem.Enabled = this.scanToPDFCore.CurrentApplicationState == ApplicationState.UserInterruption;
            };

            reprocessCaptureToolStripMenuItem.Click += (sender, e) =>
            {
                this.scanToPDFCore.QueueCommand(ScanToPDFCommand.ReprocessCapture);
            };

            // The handler is removed again in OnClosed. The direct call that follows sets the
            // texts for the current language before any change event arrives.
            scanToPDFCore.plugInLoadLanguageDependentResources += LoadLanguageDependentResources;
            LoadLanguageDependentResources(scanToPDFCore.Localiser);
            // This overrides the true value set in InitializeComponent, so users cannot reorder
            // pages here.
            pageListView.AllowRowReorder = false;
            pageListView.ItemClick += (sender, e) =>
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        UpdatePageInfo(e.Page, e.Index);
                        break;
                    case MouseButtons.Right:
                        if (mainFrame.CustomiseContextMenu(EventTriggerId.Thumbnails, e, out ContextMenuStrip contextMenuStrip, out Point location))
                        {
                            // The click arguments are stored on the capture properties before the
                            // menu is shown, so they are in place when a menu item is chosen.
                            scanToPDFCore.CaptureProperties.ListClickEventArgs = e;
                            contextMenuStrip.Show(this, location);
                        }
                        break;
                }
            };

            // A tick changed here is copied to the same index in the main thumbnail list.
            // InformOfItemChecked carries ticks the other way.
            pageListView.ItemCheckChanged += (sender, e) =>
                mainFrame.capturedPagesThumbnailList.SetItemChecked(e.Index, e.NewValue == CheckState.Checked);

            pageListView.FocusIndexChanged += (sender, e) =>
            {
                // The focus is passed on only when the core is idle or waiting to save and the
                // change did not come from SetCurrentThumbnail(page). The same index is then
                // focused in the main list.
                if (scanToPDFCore.IsIdleOrWaitingForSave && triggerEvent)
                {
                    ScanToPDFPage page = GetPageFromThumbnailsListItem(pageListView.FocusIndex);
                    scanToPDFCore.SelectPageToDisplay(page, -1);
                    mainFrame.SetCurrentThumbnail(pageListView.FocusIndex);
                }
            };
        }

        protected override void OnClosed(EventArgs e)
        {
            scanToPDFCore.plugInLoadLanguageDependentResources -= LoadLanguageDependentResources;
            base.OnClosed(e);
        }

        #region IVallatorScannerPluginView
        private void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
            => LoadLanguageDependentResources(e.Localiser);
        private void LoadLanguageDependentResources(ILocaliser localiser)
        {
            Text = localiser.ResourceString("DocumentView.Text");
            discoveryToolStripMenuItem.Text = localiser.ResourceString("DocumentView.Menu.Discovery.Text");
            reprocessCaptureToolStripMenuItem.Text = localiser.ResourceString("DocumentView.Menu.ReprocessCapture.Text");
            pageListView.LoadLanguageDependentResources(localiser);
        }
        #endregion

        /// <summary>
        /// The core first re-separates the captured pages into documents, then the list is rebuilt
        /// from scratch. If separation yields no documents, the whole capture is added as one
        /// group. The focus index is copied from the main list; setting it can raise
        /// FocusIndexChanged, which pushes that same page back to the core and main frame.
        /// </summary>
        internal void BuildDocumentList(UICommand uiCommand)
        {
            if (scanToPDFCore != null)
            {
                //Update output documents
                DocumentBatchEventArgs args = new DocumentBatchEventArgs(scanToPDFCore, scanToPDFCore.CapturedPageCollection);
                args.EventTriggerId = EventTriggerId.DocSeparatorPCPConfidence;
                scanToPDFCore.SeparateOutputDocuments(args);
                pageListView.Clear();

                if (scanToPDFCore.SeparatedOutputDocuments != null)
                {
                    foreach (ScanToPDFDocument sTPDocument in scanToPDFCore.SeparatedOutputDocuments)
                    {
                        AddDocument(sTPDocument);
                    }
                }
                else if (scanToPDFCore.CapturedPageCollection != null)
                    AddDocument(scanToPDFCore.CapturedPageCollection);

                if (pageListView.Items.Count > 0)
                {
                    int currentIndex = mainFrame.capturedPagesThumbnailList.FocusIndex;
                    pageListView.FocusIndex = currentIndex;
                }
            }
        }

        private void AddDocument(ScanToPDFDocument document)
        {
            if (document.Count > 0)
            {
                for (int i = 0; i < document.Count; i++)
                {
                    ScanToPDFPage page = document[i];
                    int documentNumberId = page.DocumentNumberId;
                    // Groups are zero-based, so a page whose DocumentNumberId is 1 goes into group
                    // 0. A page already selected in the main frame keeps its tick.
                    ListViewItem listViewItem = pageListView.AddItem(page, documentNumberId - 1);
                    if (mainFrame.IsPageSelected(page))
                        listViewItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// The tree is rebuilt with one root node for the page and one child node per barcode. A
        /// single OCR child is added only when the page has at least one OCR token.
        /// </summary>
        private void UpdatePageInfo(ScanToPDFPage page, int pageNumber = -1)
        {
            if (page != null)
            {
                pageTreeView.Nodes.Clear();
                int pageIndexWithinDocument =  pageNumber == -1 ? GetIndexFromPageWithinDocument(page) : pageNumber;
                // The label shows the page number counting from one, so index 2 appears as page 3
                // through the Standard.PageIndex resource.
                string keyContainingIndex = scanToPDFCore.Localiser.ResourceString("Standard.PageIndex", pageIndexWithinDocument + 1);

                TreeNode node = pageTreeView.Nodes.Add(keyContainingIndex);

                List<IBarcodeToken> barcodeList = page.BarcodeList;
                if (barcodeList != null)
                    foreach (IBarcodeToken barcodeToken in barcodeList)
                    {
                        // The barcode type comes first, for example "QR: 12345" for a token of
                        // type QR with text 12345.
                        string pageInfo = string.Format("{1}: {0}", barcodeToken.Text, barcodeToken.Type);
                        node.Nodes.Add(pageInfo);
                    }

                if (page.OCRTokenList != null && page.OCRTokenList.Count > 0)
                {
                    string pageInfo = string.Format("OCR: {0}", page.OCRPlainText);
                    node.Nodes.Add(pageInfo);
                }

                node.ExpandAll();
            }
        }

        /// <summary>
        /// Mirrors a tick from the main list onto this one. It does nothing once the list has been
        /// disposed.
        /// </summary>
        internal void InformOfItemChecked(object sender, ItemCheckEventArgs e)
        {
            if (!(pageListView == null || pageListView.IsDisposed))
                pageListView.SetItemChecked(e.Index, e.NewValue == CheckState.Checked);
        }

        #region private DocumentViewPage stuff
        private int GetIndexFromPageWithinDocument(ScanToPDFPage page)
        {
            return 0;
        }

        /// <summary>
        /// Pages are matched by reference over a linear scan, and -1 is returned when the page is
        /// not listed.
        /// </summary>
        private int GetIndexFromPage(ScanToPDFPage page)
        {
            for (int i = 0; i < pageListView.Items.Count; i++)
            {
                if ((ScanToPDFPage)pageListView.Items[i].Tag == page)
                    return i;
            }
            return -1;
        }

        private ScanToPDFPage GetPageFromThumbnailsListItem(int index)
        {
            if (IsIndexValid(index))
            {
                object obj = pageListView.Items[index].Tag;

                if (obj is ScanToPDFPage)
                    return (ScanToPDFPage)obj;
            }
            return null;
        }

        private bool IsIndexValid(int index)
            => index > -1 && index < pageListView.Items.Count;
        #endregion

        #region ICapturedPagesThumbnailView
        /// <summary>
        /// Setting FocusIndex here can raise FocusIndexChanged, which forwards the focus when
        /// triggerEvent is set.
        /// </summary>
        public void SetCurrentThumbnail(int index)
            => pageListView.FocusIndex = index;

        /// <summary>
        /// A page that is not listed yields -1, which clears the focus. When the focus is already
        /// on the page, the focus does not change, so the info tree is rebuilt directly instead.
        /// </summary>
        public void SetCurrentThumbnail(ScanToPDFPage page)
        {
            int index = GetIndexFromPage(page);
            if (pageListView.FocusIndex != index)
            {
                triggerEvent = false;
                SetCurrentThumbnail(index);
                triggerEvent = true;
            }
            else
            {
                UpdatePageInfo(page);
            }
        }

        /// <summary>
        /// Returns null when nothing is focused or when the focused item's Tag is not a page.
        /// </summary>
        public ScanToPDFPage GetCurrentPage()
        {
            int index = pageListView.FocusIndex;
            if (index == -1)
                return null;
            return GetPageFromThumbnailsListItem(index);
        }

        public ScanToPDFPage GetHitPage()
        {
            return mainFrame.GetHitPage();
        }

        public bool AddNewThumbnail(int position, ScanToPDFPage scanToPDFPage)
        {
            return false;
        }

        /// <summary>
        /// Only the first item tagged with the page is removed. A page that is not listed leaves
        /// the list unchanged.
        /// </summary>
        public void RemoveThumbnailsCorrespondingToPage(ScanToPDFPage pageToRemove)
        {
            ListViewItem viewItemToRemove = null;
            foreach (ListViewItem viewItem in pageListView.Items)
                if (viewItem.Tag is ScanToPDFPage &&
                    (ScanToPDFPage)viewItem.Tag == pageToRemove)
                {
                    viewItemToRemove = viewItem;
                    break;
                }
            if (viewItemToRemove != null)
                pageListView.Items.Remove(viewItemToRemove);
        }

        public void RemoveThumbnailsCorrespondingToPages(IEnumerable<ScanToPDFPage> pagesToRemove)
        {
            foreach (ScanToPDFPage page in pagesToRemove)
                RemoveThumbnailsCorrespondingToPage(page);
        }

        /// <summary>
        /// Redraws just the one item. An index outside the list returns false and draws nothing.
        /// </summary>
        public bool RefreshThumbnail(int index)
        {
            if (IsIndexValid(index))
            {
                pageListView.RedrawItems(index, index, false);
                return true;
            }
            return false;
        }

        public bool RefreshThumbnail(ScanToPDFPage page)
        {
            // The index comes from the main thumbnail list and is used as is here, so this relies
            // on both lists holding the pages in the same order.
            int index = mainFrame.capturedPagesThumbnailList.FindThumbnailListBoxItemIndexFromPage(page);
            if (IsIndexValid(index))
            {
                pageListView.RedrawItems(index, index, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flags are not used; the whole list is repainted.
        /// </summary>
        public void RefreshThumbnailList(ScanToPDFPaintDataFlags paintDataFlags)
        {
            pageListView.Refresh();
        }

        public List<ScanToPDFPage> EmptyThumbnailList(DocumentJobEventArgs evArgs)
        {
            pageListView.Items.Clear();
            return null;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu with one drop-down item and a split container whose left panel holds the
        /// page list. The right panel is filled later in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.documentViewMenuStrip = new System.Windows.Forms.MenuStrip();
            this.discoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reprocessCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.pageListView = new System.Windows.Forms.PageListView();
            this.documentViewMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // documentViewMenuStrip
            // 
            this.documentViewMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.documentViewMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.discoveryToolStripMenuItem});
            this.documentViewMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.documentViewMenuStrip.Name = "documentViewMenuStrip";
            this.documentViewMenuStrip.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.documentViewMenuStrip.Size = new System.Drawing.Size(1239, 24);
            this.documentViewMenuStrip.TabIndex = 2;
            // 
            // discoveryToolStripMenuItem
            // 
            this.discoveryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reprocessCaptureToolStripMenuItem});
            this.discoveryToolStripMenuItem.Name = "actionToolStripMenuItem";
            this.discoveryToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // reprocessCaptureToolStripMenuItem
            // 
            this.reprocessCaptureToolStripMenuItem.Name = "reprocessCaptureToolStripMenuItem";
            this.reprocessCaptureToolStripMenuItem.Size = new System.Drawing.Size(91, 34);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 24);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.pageListView);
            this.splitContainer.Panel2MinSize = 50;
            this.splitContainer.Size = new System.Drawing.Size(1239, 961);
            this.splitContainer.SplitterDistance = 583;
            this.splitContainer.TabIndex = 1;
            // 
            // pageListView
            // 
            this.pageListView.AllowDropFile = false;
            this.pageListView.AllowRowReorder = true;
            this.pageListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.pageListView.DisplayToolTips = false;
            this.pageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageListView.DrawBatchVisualisationMargin = 0;
            this.pageListView.DrawImagePosition = false;
            this.pageListView.FocusIndex = -1;
            this.pageListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.pageListView.Location = new System.Drawing.Point(0, 0);
            this.pageListView.Name = "pageListView";
            this.pageListView.OwnerDraw = true;
            this.pageListView.RemoveBlankPages = false;
            this.pageListView.Size = new System.Drawing.Size(583, 961);
            this.pageListView.TabIndex = 2;
            this.pageListView.UseCompatibleStateImageBehavior = false;
            // 
            // DocumentViewPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1239, 985);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.documentViewMenuStrip);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DocumentViewPage";
            this.documentViewMenuStrip.ResumeLayout(false);
            this.documentViewMenuStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
