using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vallator.Gui.PictureViewer;
using Vallator.Gui.ThumbnailListBox;

namespace ScanToPDF.UI
{
    public sealed partial class MainFrame
    {
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainFrame));
			this.toolBar = new ToolStrip();
			this.tbCaptureButton = new ToolStripSplitButton();
			this.tbScanFromSelectedDevice = new ToolStripMenuItem();
			this.tbCaptureFromFolder = new ToolStripMenuItem();
			this.tbImportSingleFile = new ToolStripMenuItem();
			this.tbScanAndSend = new ToolStripMenuItem();
			this.tbCancelImport = new ToolStripButton();
			this.tbClearButton = new ToolStripButton();
			this.tbSaveButton = new ToolStripSplitButton();
			this.tbOptions = new ToolStripButton();
			this.tbShowDeviceUI = new ToolStripButton();
			this.tbAutomaticSaveUI = new ToolStripButton();
			this.tbShowMailUI = new ToolStripButton();
			this.tbSaveOpButton = new ToolStripMenuItem();
			this.tbSendOnlyButton = new ToolStripMenuItem();
			this.mainFrameMenuStrip = new MenuStrip();
			this.menuFile = new ToolStripMenuItem();
			this.menuSelectDevice = new ToolStripMenuItem();
			this.menuSelTwainDevice = new ToolStripMenuItem();
			this.menuSelWIADevice = new ToolStripMenuItem();
			this.menuScan = new ToolStripMenuItem();
			this.menuImport = new ToolStripMenuItem();
			this.menuImportSingleFile = new ToolStripMenuItem();
			this.menuImportFromFolder = new ToolStripMenuItem();
			this.menuSend = new ToolStripMenuItem();
			this.menuAbandonBatch = new ToolStripMenuItem();
			this.menuExit = new ToolStripMenuItem();
			this.menuShowDeviceUI = new ToolStripMenuItem();
			this.menuAutomaticSaveUI = new ToolStripMenuItem();
			this.menuEdit = new ToolStripMenuItem();
			this.menuView = new ToolStripMenuItem();
			this.menuShowMailUI = new ToolStripMenuItem();
			this.menuOptions = new ToolStripMenuItem();
			this.menuHelp = new ToolStripMenuItem();
			this.mainSplitContainer = new SplitContainer();
			this.capturedPagesThumbnailList = new ThumbnailListBox();
			this.pictureViewer = new PictureViewer();
			this.throbber = new PictureBox();
			this.statusStrip = new StatusStrip();
			this.statusStripMessage = new ToolStripStatusLabel();
			this.statusStripProgressBar = new ToolStripProgressBar();
			this.menuSave = new ToolStripMenuItem();
			this.menuOpenSaveFolder = new ToolStripMenuItem();
			this.menuViewLastSavedFile = new ToolStripMenuItem();
			this.menuShowHelp = new ToolStripMenuItem();
			this.menuExportSettings = new ToolStripMenuItem();
			this.menuShowDocumentView = new ToolStripMenuItem();
			this.menuCheckForUpdate = new ToolStripMenuItem();
			this.menuAbout = new ToolStripMenuItem();
			this.toolBar.SuspendLayout();
			((ISupportInitialize)(this.mainSplitContainer)).BeginInit();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			((ISupportInitialize)(this.throbber)).BeginInit();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.AutoSize = false;
			this.toolBar.BackColor = SystemColors.Control;
			this.toolBar.CanOverflow = false;
			this.toolBar.Dock = DockStyle.None;
			this.toolBar.GripStyle = ToolStripGripStyle.Hidden;
			this.toolBar.ImageScalingSize = new Size(32, 32);
			this.toolBar.Items.AddRange(new ToolStripItem[] {
            this.tbCaptureButton,
			this.tbCancelImport,
            this.tbClearButton,
            this.tbSaveButton,
            this.tbOptions,
            this.tbShowDeviceUI,
            this.tbAutomaticSaveUI,
            this.tbShowMailUI});
			this.toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolBar.Location = new Point(0, 24);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new Size(584, 39);
			this.toolBar.TabIndex = 1;
			this.toolBar.Visible = false;
			// 
			// tbCaptureButton
			// 
			this.tbCaptureButton.ImageScaling = ToolStripItemImageScaling.None;
			this.tbCaptureButton.Name = "tbCaptureButton";
			this.tbCaptureButton.Size = new Size(24, 36);
			// 
			// tbScanFromSelectedDevice
			// 
			this.tbScanFromSelectedDevice.Name = STR_tbScanFromSelectedDevice;
			this.tbScanFromSelectedDevice.Size = new Size(91, 34);
			// 
			// tbCaptureFromFolder
			// 
			this.tbCaptureFromFolder.Name = "tbCaptureFromFolder";
			this.tbCaptureFromFolder.Size = new Size(91, 34);
			// 
			// tbImportSingleFile
			// 
			this.tbImportSingleFile.Name = STR_tbImportSingleFile;
			this.tbImportSingleFile.Size = new Size(91, 34);
			// 
			// tbScanAndSend
			// 
			this.tbScanAndSend.Name = STR_tbScanAndSend;
			this.tbScanAndSend.Size = new Size(91, 34);
			// 
			// tbCancelImport
			// 
			this.tbCancelImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbCancelImport.Image = ((Image) (resources.GetObject("tbCancelImport.Image")));
			this.tbCancelImport.ImageTransparentColor = Color.Magenta;
			this.tbCancelImport.Name = "tbCancelImport";
			this.tbCancelImport.Size = new Size(36, 36);
			this.tbCancelImport.Text = "tbCancelImport";
			this.tbCancelImport.Visible = false;
			// 
			// tbClearButton
			// 
			this.tbClearButton.Name = STR_tbClearButton;
			this.tbClearButton.Size = new Size(23, 36);
			// 
			// tbSaveButton
			// 
			this.tbSaveButton.ImageScaling = ToolStripItemImageScaling.None;
			this.tbSaveButton.Name = STR_tbSaveButton;
			this.tbSaveButton.Size = new Size(24, 36);
			// 
			// tbOptions
			// 
			this.tbOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbOptions.Name = STR_tbOptions;
			this.tbOptions.Size = new Size(23, 36);
			// 
			// tbShowDeviceUI
			// 
			this.tbShowDeviceUI.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbShowDeviceUI.Margin = new Padding(20, 1, 0, 2);
			this.tbShowDeviceUI.Name = "tbShowDeviceUI";
			this.tbShowDeviceUI.Size = new Size(23, 36);
			// 
			// tbAutomaticSaveUI
			// 
			this.tbAutomaticSaveUI.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbAutomaticSaveUI.Name = STR_tbAutomaticSaveUI;
			this.tbAutomaticSaveUI.Size = new Size(23, 36);
			// 
			// tbShowMailUI
			// 
			this.tbShowMailUI.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbShowMailUI.Name = "tbShowMailUI";
			this.tbShowMailUI.Size = new Size(23, 36);
			// 
			// tbSaveOpButton
			// 
			this.tbSaveOpButton.Name = "tbSaveOpButton";
			this.tbSaveOpButton.Size = new Size(67, 22);
			// 
			// tbSendOnlyButton
			// 
			this.tbSendOnlyButton.Name = STR_tbSendOnlyButton;
			this.tbSendOnlyButton.Size = new Size(67, 22);
			// 
			// mainFrameMenuStrip
			// 
			this.mainFrameMenuStrip.ImageScalingSize = new Size(24, 24);
			this.mainFrameMenuStrip.Location = new Point(0, 0);
			this.mainFrameMenuStrip.Name = "mainFrameMenuStrip";
			this.mainFrameMenuStrip.RenderMode = ToolStripRenderMode.System;
			this.mainFrameMenuStrip.Size = new Size(993, 24);
			this.mainFrameMenuStrip.TabIndex = 22;
			// 
			// menuFile
			// 
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new Size(32, 19);
			// 
			// menuSelectDevice
			// 
			this.menuSelectDevice.Name = "menuSelectDevice";
			this.menuSelectDevice.Size = new Size(32, 19);
			// 
			// menuSelTwainDevice
			// 
			this.menuSelTwainDevice.Name = "menuSelTwainDevice";
			this.menuSelTwainDevice.Size = new Size(32, 19);
			// 
			// menuSelWIADevice
			// 
			this.menuSelWIADevice.Name = "menuSelWIADevice";
			this.menuSelWIADevice.Size = new Size(32, 19);
			// 
			// menuScan
			// 
			this.menuScan.Name = "menuScan";
			this.menuScan.Size = new Size(32, 19);
			// 
			// menuImport
			// 
			this.menuImport.Name = "menuImport";
			this.menuImport.Size = new Size(32, 19);
			// 
			// menuImportSingleFile
			// 
			this.menuImportSingleFile.Name = "menuImportSingleFile";
			this.menuImportSingleFile.Size = new Size(32, 19);
			// 
			// menuImportFromFolder
			// 
			this.menuImportFromFolder.Name = "menuImportFromFolder";
			this.menuImportFromFolder.Size = new Size(32, 19);
			// 
			// menuSend
			// 
			this.menuSend.Name = "menuSend";
			this.menuSend.Size = new Size(32, 19);
			// 
			// menuAbandonBatch
			// 
			this.menuAbandonBatch.Name = "menuAbandonBatch";
			this.menuAbandonBatch.Size = new Size(32, 19);
			// 
			// menuExit
			// 
			this.menuExit.Name = "menuExit";
			this.menuExit.Size = new Size(32, 19);
			// 
			// menuShowDeviceUI
			// 
			this.menuShowDeviceUI.Name = "menuShowDeviceUI";
			this.menuShowDeviceUI.Size = new Size(32, 19);
			// 
			// menuAutomaticSaveUI
			// 
			this.menuAutomaticSaveUI.Name = "menuAutomaticSaveUI";
			this.menuAutomaticSaveUI.Size = new Size(32, 19);
			// 
			// menuEdit
			// 
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new Size(32, 19);
			// 
			// menuView
			// 
			this.menuView.Name = "menuView";
			this.menuView.Size = new Size(32, 19);
			// 
			// menuShowMailUI
			// 
			this.menuShowMailUI.Name = "menuShowMailUI";
			this.menuShowMailUI.Size = new Size(32, 19);
			// 
			// menuOptions
			// 
			this.menuOptions.Name = "menuOptions";
			this.menuOptions.Size = new Size(32, 19);
			// 
			// menuHelp
			// 
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new Size(32, 19);
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.FixedPanel = FixedPanel.Panel1;
			this.mainSplitContainer.Location = new Point(0, 27);
			this.mainSplitContainer.Name = "mainSplitContainer";
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.capturedPagesThumbnailList);
			this.mainSplitContainer.Panel1MinSize = 100;
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.pictureViewer);
			this.mainSplitContainer.Panel2MinSize = 50;
			this.mainSplitContainer.Size = new Size(979, 638);
			this.mainSplitContainer.SplitterDistance = 146;
			this.mainSplitContainer.SplitterWidth = 3;
			this.mainSplitContainer.TabIndex = 20;
			// 
			// capturedPagesThumbnailList
			// 
			this.capturedPagesThumbnailList.AllowDrop = true;
			this.capturedPagesThumbnailList.AllowDropFile = false;
			this.capturedPagesThumbnailList.AllowRowReorder = true;
			this.capturedPagesThumbnailList.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.capturedPagesThumbnailList.Cursor = Cursors.Default;
			this.capturedPagesThumbnailList.DisplayToolTips = false;
			this.capturedPagesThumbnailList.DrawBatchVisualisationMargin = 0;
			this.capturedPagesThumbnailList.DrawImagePosition = false;
			this.capturedPagesThumbnailList.FocusIndex = -1;
			this.capturedPagesThumbnailList.IntegralHeight = false;
			this.capturedPagesThumbnailList.Location = new Point(0, 68);
			this.capturedPagesThumbnailList.Name = "capturedPagesThumbnailList";
			this.capturedPagesThumbnailList.RemoveBlankPages = false;
			this.capturedPagesThumbnailList.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.capturedPagesThumbnailList.Size = new Size(146, 511);
			this.capturedPagesThumbnailList.TabIndex = 8;
			// 
			// pictureViewer
			// 
			this.pictureViewer.BackColor = SystemColors.Control;
			this.pictureViewer.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
			this.pictureViewer.Dock = DockStyle.Fill;
			this.pictureViewer.DoRotateBeforeEvent = true;
			this.pictureViewer.Image = null;
			this.pictureViewer.ImageBorderStyle = BorderStyle.FixedSingle;
			this.pictureViewer.ImageRendering = ImageRendering.WholeImage;
			this.pictureViewer.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
			this.pictureViewer.Location = new Point(0, 0);
			this.pictureViewer.Name = "pictureViewer";
			this.pictureViewer.RightToLeft = RightToLeft.No;
			this.pictureViewer.Selectable = true;
			this.pictureViewer.SelectionImagePixelRectangle = new Rectangle(0, 0, 0, 0);
			this.pictureViewer.SelectionMode = Vallator.Gui.PictureViewer.SelectionMode.Zoom;
			this.pictureViewer.Size = new Size(830, 638);
			this.pictureViewer.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			this.pictureViewer.TabIndex = 14;
			this.pictureViewer.ToolBarAttached = true;
			// 
			// throbber
			// 
			this.throbber.Location = this.mainSplitContainer.Location;
			this.throbber.Name = "throbber";
			this.throbber.Size = this.mainSplitContainer.Size;
			this.throbber.TabIndex = 22;
			this.throbber.TabStop = false;
			this.throbber.Visible = false;
			// 
			// statusStrip
			// 
			this.statusStrip.ImageScalingSize = new Size(24, 24);
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.statusStripMessage,
            this.statusStripProgressBar});
			this.statusStrip.Location = new Point(0, 676);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new Size(993, 22);
			this.statusStrip.TabIndex = 21;
			// 
			// statusStripMessage
			// 
			this.statusStripMessage.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.statusStripMessage.Name = "statusStripMessage";
			this.statusStripMessage.Size = new Size(978, 17);
			this.statusStripMessage.Spring = true;
			this.statusStripMessage.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// statusStripProgressBar
			// 
			this.statusStripProgressBar.Name = "statusStripProgressBar";
			this.statusStripProgressBar.Overflow = ToolStripItemOverflow.Never;
			this.statusStripProgressBar.Size = new Size(100, 16);
			this.statusStripProgressBar.Style = ProgressBarStyle.Continuous;
			this.statusStripProgressBar.Visible = false;
			// 
			// menuSave
			// 
			this.menuSave.Name = "menuSave";
			this.menuSave.Size = new Size(32, 19);
			// 
			// menuOpenSaveFolder
			// 
			this.menuOpenSaveFolder.Name = "menuOpenSaveFolder";
			this.menuOpenSaveFolder.Size = new Size(32, 19);
			// 
			// menuViewLastSavedFile
			// 
			this.menuViewLastSavedFile.Name = "menuViewLastSavedFile";
			this.menuViewLastSavedFile.Size = new Size(32, 19);
			// 
			// menuShowHelp
			// 
			this.menuShowHelp.Name = "menuShowHelp";
			this.menuShowHelp.Size = new Size(32, 19);
			// 
			// menuExportSettings
			// 
			this.menuExportSettings.Name = "menuExportSettings";
			this.menuExportSettings.Size = new Size(32, 19);
			// 
			// menuShowDocumentView
			// 
			this.menuShowDocumentView.Name = "menuShowDocumentView";
			this.menuShowDocumentView.Size = new Size(32, 19);
			// 
			// menuCheckForUpdate
			// 
			this.menuCheckForUpdate.Name = "menuCheckForUpdate";
			this.menuCheckForUpdate.Size = new Size(32, 19);
			// 
			// menuAbout
			// 
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Size = new Size(32, 19);
			// 
			// MainFrame
			// 
			this.ClientSize = new Size(993, 698);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.throbber);
			this.Controls.Add(this.mainFrameMenuStrip);
			this.Controls.Add(this.toolBar);
			this.MinimumSize = new Size(400, 400);
			this.Name = "MainFrame";
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.mainSplitContainer)).EndInit();
			this.mainSplitContainer.ResumeLayout(false);
			((ISupportInitialize)(this.throbber)).EndInit();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
