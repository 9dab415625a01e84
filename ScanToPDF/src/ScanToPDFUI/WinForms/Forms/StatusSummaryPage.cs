/*
 * Shows the pages captured by the core as a tree: one root node giving page and barcode counts, a
 * child node per page, and under each page its barcodes and OCR text. The constructor localises
 * the window and menu captions and wires the Action menu. The Reprocess item's enabled state is
 * rechecked against the core each time the menu opens, and clicking it only hands a command to the
 * core. BuildBatchStatus rebuilds the tree from the core's current captured pages each time it is
 * called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using System.Collections.Generic;
using System.Linq;


namespace ScanToPDFUI.WinForms.Forms
{   
    /// <summary>
    /// The status-summary window.
    /// </summary>	
	public class StatusSummaryPage : Form
	{
        #region Properties

        // This Plugin's Core
        private ScanToPDFCore scanToPDFCore { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the StatusSummaryPage
        /// </summary>
        public StatusSummaryPage(ScanToPDFCore scanToPDFCore)
		{
            this.scanToPDFCore = scanToPDFCore;

            // Must run before the caption assignments below, because the menu items are created
            // there.
            InitializeComponent();

            this.Text = scanToPDFCore.Localiser.ResourceString("StatusSummary.Text");
            this.Icon = scanToPDFCore.Resourcer.GetResource(ResourceTypes.Forms, "StatusSummary.ico") as System.Drawing.Icon;
            this.ShowInTaskbar = false;
            this.actionToolStripMenuItem.Text = scanToPDFCore.Localiser.ResourceString("StatusSummary.Menu.Action.Text");
            this.reprocessCaptureToolStripMenuItem.Text = scanToPDFCore.Localiser.ResourceString("StatusSummary.Menu.ReprocessCapture.Text");
    
            this.actionToolStripMenuItem.DropDownOpening += delegate(object sender, EventArgs e)
            {
                // Re-evaluated on every opening, so the item reflects the core's state at that
                // moment; only FinishedReady enables it.
                this.reprocessCaptureToolStripMenuItem.Enabled = (scanToPDFCore.CurrentApplicationState == ApplicationState.FinishedReady);
            };

            this.reprocessCaptureToolStripMenuItem.Click += delegate(object sender, EventArgs e)
            {
                // The form does not reprocess or refresh the tree itself; it only passes the
                // command to the core.
                scanToPDFCore.QueueCommand(ScanToPDFCommand.StatusSummaryReProcessCapture);
            };

        }

        internal void BuildBatchStatus()
        {
            // Becomes true only once page nodes are built; a null core, a null collection or zero
            // pages all leave it false and lead to the fallback message.
            bool isStatus = false;
            if (this.scanToPDFCore != null)
            {
                if (this.scanToPDFCore.CapturedPageCollection != null)
                {
                    // Fetch the current Captured Pages
                    ScanToPDFDocument capturedDocument = this.scanToPDFCore.CapturedPageCollection;

                    // Clear out the current Tree contents
                    this.batchStatusTree.Nodes.Clear();

                    // Populate the current Batch
                    if (capturedDocument.Count > 0)
                    {
                        isStatus = true;
                        // The localised text receives the page count and the barcode count as
                        // format arguments, e.g. 3 pages holding 2 barcodes.
                        String capturedPagesText = this.scanToPDFCore.Localiser.ResourceString("StatusBar.DocumentCapturedPages", capturedDocument.Count, capturedDocument.GetBarcodeCount());

                        TreeNode capturedPages = this.batchStatusTree.Nodes.Add(capturedPagesText);
                        for (int p = 0; p < capturedDocument.Count; p++)
                        {
                            ScanToPDFPage page = capturedDocument[p];

                            // Labels are 1-based, so index 0 is shown as page 1.
                            String pageName = this.scanToPDFCore.Localiser.ResourceString("Standard.PageIndex", p + 1);
                            TreeNode pageNode = capturedPages.Nodes.Add(pageName);

                            List<IBarcodeToken> barcodeList = page.BarcodeList;
                            if (barcodeList != null)
                            {
                                foreach (IBarcodeToken barcodeToken in barcodeList)
                                {
                                    // The arguments are placed in swapped order, so type "QR" with
                                    // text "ABC" is shown as "QR: ABC".
                                    String barcodeDescription = string.Format("{1}: {0}", barcodeToken.Text, barcodeToken.Type);
                                    pageNode.Nodes.Add(barcodeDescription);
                                }
                            }

                            // The OCR node is added only when tokens exist, and it shows the
                            // page's joined plain text rather than one node per token.
                            if (page.OCRTokenList != null && page.OCRTokenList.Count > 0)
                            {
                                String ocrDescription = string.Format("OCR: {0}", page.OCRPlainText);
                                pageNode.Nodes.Add(ocrDescription);
                            }
                        }

                        // Expands every level so barcodes and OCR text are visible without
                        // clicking.
                        this.batchStatusTree.ExpandAll();
                    }
                }
            }
            // A single message node stands in for the batch whenever no pages were listed.
            if (!isStatus)
            {
                String noPagesMessage = this.scanToPDFCore.Localiser.ResourceString("StatusBar.NoPages");
                this.batchStatusTree.Nodes.Add(noPagesMessage);
            }
        }

        #region Visual Component stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

        /// <summary>
        /// Panel2, which holds statusAreaPanel, starts collapsed, so at first only the menu and
        /// tree are visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.batchStatusTree = new System.Windows.Forms.TreeView();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.statusSummaryMenuStrip = new System.Windows.Forms.MenuStrip();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reprocessCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusAreaPanel = new Vallator.Gui.ClientAreaPanel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.statusSummaryMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // batchStatusTree
            // 
            this.batchStatusTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.batchStatusTree.Location = new System.Drawing.Point(0, 33);
            this.batchStatusTree.Name = "batchStatusTree";
            this.batchStatusTree.Size = new System.Drawing.Size(1014, 788);
            this.batchStatusTree.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.batchStatusTree);
            this.splitContainer.Panel1.Controls.Add(this.statusSummaryMenuStrip);
            this.splitContainer.Panel1MinSize = 50;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.statusAreaPanel);
            this.splitContainer.Panel2Collapsed = true;
            this.splitContainer.Panel2MinSize = 50;
            this.splitContainer.Size = new System.Drawing.Size(1014, 821);
            this.splitContainer.TabIndex = 1;
            // 
            // statusSummaryMenuStrip
            // 
            this.statusSummaryMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusSummaryMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionToolStripMenuItem});
            this.statusSummaryMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.statusSummaryMenuStrip.Name = "statusSummaryMenuStrip";
            this.statusSummaryMenuStrip.Size = new System.Drawing.Size(1014, 33);
            this.statusSummaryMenuStrip.TabIndex = 1;
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reprocessCaptureToolStripMenuItem});
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            this.actionToolStripMenuItem.Size = new System.Drawing.Size(75, 29);
            // 
            // reprocessCaptureToolStripMenuItem
            // 
            this.reprocessCaptureToolStripMenuItem.Name = "reprocessCaptureToolStripMenuItem";
            this.reprocessCaptureToolStripMenuItem.Size = new System.Drawing.Size(244, 30);
            // 
            // statusAreaPanel
            // 
            this.statusAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.statusAreaPanel.Name = "statusAreaPanel";
            this.statusAreaPanel.Size = new System.Drawing.Size(96, 0);
            this.statusAreaPanel.TabIndex = 0;
            // 
            // StatusSummaryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 821);
            this.Controls.Add(this.splitContainer);
            this.MainMenuStrip = this.statusSummaryMenuStrip;
            this.Name = "StatusSummaryPage";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.statusSummaryMenuStrip.ResumeLayout(false);
            this.statusSummaryMenuStrip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView batchStatusTree;
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Internal rather than private, unlike the other controls, so it is reachable outside this
        /// class.
        /// </summary>
        internal Vallator.Gui.ClientAreaPanel statusAreaPanel;
        private System.Windows.Forms.MenuStrip statusSummaryMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reprocessCaptureToolStripMenuItem;

	}
}
