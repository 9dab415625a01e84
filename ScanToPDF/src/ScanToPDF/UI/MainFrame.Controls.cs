/*
 * Connects the main window's toolbar, status strip, capture-source selector and page context menu
 * to the core object, which receives user actions as queued commands. SetupToolBar gives each
 * toolbar item a name and handler, and stores command values in item Tag fields. Those names later
 * decide visibility in SetUIItemsVisibility and dispatch in ToolStripItemButtonClick, where a
 * plugin event can cancel or replace the command before it is queued. Context menu items act on
 * the thumbnail list and, when it exists, on the document view's page list. Status messages are
 * kept on a stack so a temporary message can be undone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Vallator.Gui;
using Vallator.Gui.ThumbnailListBox;
using Vallator.Core.Localisation;

using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Forms;

namespace ScanToPDF.UI
{
	public sealed partial class MainFrame : Form, IScanToPDFUI
	{
		#region controls
		#region private
		#region PanelSelectCaptureSource
		/// <summary>
		/// Shows the capture-source selector either as a tab inside this frame or as a dialog
		/// centred over it. If the tab already exists, it is only brought to the front.
		/// </summary>
		void ShowSelectCaptureSource(object sender, EventArgs e)
		{
			if (this.SupportsTabbedUI && this.ContainsTab(STR_SelectCaptureSource))
			{
				this.SelectTab(STR_SelectCaptureSource);
				return;
			}
			// Tabbed mode needs both the SHOW_TABBED_UI switch and frame support. Otherwise the
			// modal branch below runs.
			bool asTabForm = SHOW_TABBED_UI && this.SupportsTabbedUI;
			if(asTabForm)
			{
				try
				{
					if(ContainsTab(STR_SelectCaptureSource))
					{
						SelectTab(STR_SelectCaptureSource);
					}
					else
					{
						this.CreateSelectCaptureSourceForm(ScanToPDFCommand.SelectCaptureDevice, true);
					}
				}
				catch (Exception ex)
				{
					// A failure while building the selector is logged only when error tracing is
					// on. It is otherwise swallowed, so the caller sees a normal return.
					if (this.scanToPDFCore.TraceSwitch.TraceError) {this.WriteLogMessage("Exception constructing UI captureSourceSelectionDialog " + ex.Message);}
				}
			}
			else
			{
				try
				{
					if(CreateSelectCaptureSourceForm(ScanToPDFCommand.SelectCaptureDevice, false))
					{
						// Clamping the dialog to the frame size keeps the centring offsets below
						// from going negative. For example, a 1000-wide dialog over an 800-wide
						// frame becomes 800 wide and sits at the parent's X.
						if(captureSourceSelectionDialog.Width > Width)	captureSourceSelectionDialog.Width = Width;
						if(captureSourceSelectionDialog.Height > Height) captureSourceSelectionDialog.Height = Height;
						
						captureSourceSelectionDialog.StartPosition = FormStartPosition.Manual;
						// Centring is relative to TabbedMainFrameParent's location when that is
						// set, otherwise to this form's. Example: parent at (100,50), frame
						// 800x600, dialog 600x400 gives Left 200 and Top 150.
						Point parLocn = TabbedMainFrameParent != null ? TabbedMainFrameParent.Location : Location;
						captureSourceSelectionDialog.Left = parLocn.X + (Width - captureSourceSelectionDialog.Width)/2;
						captureSourceSelectionDialog.Top = parLocn.Y + (Height - captureSourceSelectionDialog.Height)/2;
						captureSourceSelectionDialog.ShowDialogModalJustToParent(this);
					}
				}
				catch (Exception ex)
				{
					if (this.scanToPDFCore.TraceSwitch.TraceError) {this.WriteLogMessage("Exception constructing UI captureSourceSelectionDialog " + ex.Message);}
				}
			}
		}
		
		/// <summary>
		/// Always builds a new dialog and overwrites the captureSourceSelectionDialog field,
		/// optionally registers it as a tab, then hooks its events. It returns true when the form
		/// exists.
		/// </summary>
		bool CreateSelectCaptureSourceForm(ScanToPDFCommand selectCmd, bool asTabForm)
		{
			captureSourceSelectionDialog = new CaptureSourceSelectionDialog(this.scanToPDFCore, this, selectCmd, asTabForm);
			if(captureSourceSelectionDialog != null)
			{
				if (asTabForm)
				{
					this.AddTab(STR_SelectCaptureSource, captureSourceSelectionDialog, true);
				}
				// Every preference change pushes the dialog's current CaptureDevice to the core at
				// once, not only when the dialog closes.
				captureSourceSelectionDialog.PreferencesChanged += (sender, e) => scanToPDFCore.SetCaptureSource(captureSourceSelectionDialog.CaptureDevice);
				// A tab-hosted instance is disposed and the field cleared on close, so the next
				// ShowSelectCaptureSource builds a fresh one. A modal instance is not disposed by
				// this handler.
				captureSourceSelectionDialog.FormClosed += (sender, e) =>
				{
					if(captureSourceSelectionDialog.UsedAsTabForm)
					{
						captureSourceSelectionDialog.Dispose();
						captureSourceSelectionDialog = null;
					}
				};
				return true;
			}
			return false;
		}
		#endregion
		
		/// <summary>
		/// Names assigned here are the keys later used by GetToolBarButton, SetUIItemsVisibility
		/// and the dispatch switch. tbSaveOpButton receives the same name string as tbSaveButton,
		/// so name-based handling treats them alike, and its Tag carries the command.
		/// </summary>
		void SetupToolBar()
		{
			if(this.scanToPDFCore.TraceSwitch.TraceVerbose) {this.WriteLogMessage("SetupToolBar");}
			try
			{
				#region ToolBar button events
				SetDDToolStripItem(tbCaptureButton, STR_tbScanButton, new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbCaptureFromFolder, STR_tbScanFromFolder, new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbImportSingleFile, "tbImportSingleFile", new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbScanAndSend, "tbScanAndSend", new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbScanFromSelectedDevice, "tbScanFromSelectedDevice", new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbClearButton, "tbClearButton", new System.EventHandler(this.ToolStripItemButtonClick));
				SetDDToolStripItem(tbSaveButton, "tbSaveButton", new System.EventHandler(this.ToolStripItemButtonClick));
				SetToolStripItem(tbSaveOpButton, "tbSaveButton", new System.EventHandler(this.ToolStripItemButtonClick));
				tbSaveOpButton.Tag = ScanToPDFCommand.Save;
				SetToolStripItem(tbSendOnlyButton, "tbSendOnlyButton", new System.EventHandler(this.ToolStripItemButtonClick));
				tbSendOnlyButton.Tag = ScanToPDFCommand.Send;
				// The three toggle buttons and Options bypass ToolStripItemButtonClick, so they
				// raise no plugin button event and queue no command.
				SetToolStripItem(tbShowDeviceUI, "tbToggleDeviceUI", new System.EventHandler(this.ToggleDeviceUIHandler));
				SetToolStripItem(tbShowMailUI, "tbToggleMailUI", new System.EventHandler(this.ToggleMailUIHandler));
				SetToolStripItem(tbAutomaticSaveUI, "tbAutomaticSaveUI", new System.EventHandler(this.ToggleAutomaticSaveUIHandler));
				SetToolStripItem(tbOptions, "tbOptions", new System.EventHandler(this.ShowOptions));
				
				// These Tag values are read by EnableDropDownButton and by the dispatch when a
				// command comes from the sender's Tag.
				tbScanFromSelectedDevice.Tag = ScanToPDFCommand.ScanFromSelectedDevice;
				tbCaptureFromFolder.Tag = ScanToPDFCommand.ImportNextFolderFile;
				tbImportSingleFile.Tag = ScanToPDFCommand.ImportSingleFile;
				tbScanAndSend.Tag =  ScanToPDFCommand.ScanAndSend;
				
				// The four items become the drop-down of the split capture button. The button's
				// main click runs whatever command its own Tag holds.
				tbCaptureButton.DropDownItems.AddRange(new ToolStripItem[]{tbScanFromSelectedDevice,
														                   tbCaptureFromFolder,tbImportSingleFile,tbScanAndSend});
				#endregion
			}
			catch(Exception ex)
			{
				if (this.scanToPDFCore.TraceSwitch.TraceError) {this.WriteLogMessage("Error in SetupToolBar: " + ex.Message);}
			}
			// This handler is attached outside the try, so it is registered even if setup threw.
			// Enablement is recomputed on every opening so it reflects the current settings and
			// device availability.
			tbCaptureButton.DropDownOpened += (sender, e) =>
			{
				bool disableMultipleCaptureCommandButtons = false;
				if(this.scanToPDFCore.CoreSettings != null)
				{
					disableMultipleCaptureCommandButtons = scanToPDFCore.CoreSettings.UserSettings.disableMultipleCaptureCommandButtons;
				}
				
				// The capture button's Tag must hold a ScanToPDFCommand by the time the drop-down
				// opens, because unboxing a null Tag to an enum throws.
				ScanToPDFCommand defaultCommand = (ScanToPDFCommand)tbCaptureButton.Tag;

				EnableDropDownButton(tbScanFromSelectedDevice, disableMultipleCaptureCommandButtons, defaultCommand);
				EnableDropDownButton(tbImportSingleFile, disableMultipleCaptureCommandButtons, defaultCommand);
				EnableDropDownButton(tbCaptureFromFolder, disableMultipleCaptureCommandButtons, defaultCommand);
				EnableDropDownButton(tbScanAndSend, disableMultipleCaptureCommandButtons, defaultCommand);
			};
		}
		
		/// <summary>
		/// An item is enabled unless it is a scanning command while no hardware device is
		/// available, or the single-command restriction is on and the item is not the default.
		/// Example: with the restriction on and ImportSingleFile as the default, only that item
		/// stays enabled. ScanAndSend with no hardware is disabled in every case.
		/// </summary>
		void EnableDropDownButton(ToolStripMenuItem btn, bool disableMultipleCaptureCommandButtons, ScanToPDFCommand defaultCommand)
		{
			bool flag = true;
			
			ScanToPDFCommand cmd = ScanToPDFCommand.None;
			// An item without a Tag counts as None, so under the restriction it is disabled unless
			// the default is also None.
			if(btn.Tag != null) cmd = (ScanToPDFCommand)btn.Tag;
			
			if(cmd == ScanToPDFCommand.ScanAndSend || cmd == ScanToPDFCommand.ScanFromSelectedDevice)
			{
				if(scanToPDFCore.HardwareCaptureDevicesNotAvailable) flag = false;
			}
			
			if(disableMultipleCaptureCommandButtons && cmd != defaultCommand) flag = false;
			
			btn.Enabled = flag;
		}
		
		/// <summary>
		/// Recomputes Visible and Enabled for every top-level toolbar item. Cancel-import and
		/// Options follow UIState, with Options falling back to the core's SettingsUpdatable. Other
		/// items follow UISettings by name. Clear and Save keep that visibility, but their
		/// enablement follows AllowDocumentRelease.
		/// </summary>
		void SetUIItemsVisibility()
		{
			foreach (ToolStripItem tbb in toolBar.Items)
			{
				bool flag = false;
				if (tbb.Name == "tbCancelImport")
				{
					if (UIState != null)
						flag = UIState.AllowCaptureInterruption;
				}
				else if (tbb.Name == "tbOptions")
				{
					if (UIState != null)
						flag = UIState.AllowOptionsEditing;
					else
						flag = scanToPDFCore.SettingsUpdatable;
				}
				else
				{
					// Items tagged "!" are skipped by this pass, so their Visible and Enabled
					// states stay as they were.
					if(tbb.Tag != null && tbb.Tag is string && (string)tbb.Tag == "!") continue;
					
					flag = UISettings.IsVisibleOnUI(tbb.Name);
				}
				bool enabled = flag;
				if (tbb.Name == "tbClearButton" || tbb.Name == "tbSaveButton")
				{
					// This branch reads UIState without the null fallback the branches above use,
					// so it needs UIState to be set.
					enabled = UIState.AllowDocumentRelease;
				}

				tbb.Visible = flag;
				tbb.Enabled = enabled;
			}
		}
		
		/// <summary>
		/// Hooking ButtonClick rather than Click means only the main part of the split button fires
		/// the handler. Opening the arrow drop-down does not fire it.
		/// </summary>
		void SetDDToolStripItem(ToolStripSplitButton item, string name, EventHandler eventHandler)
		{
			item.Name = name;
			item.ButtonClick += eventHandler;
		}
		
		void SetToolStripItem(ToolStripItem item, string name, EventHandler eventHandler)
		{
			item.Name = name;
			item.Click += eventHandler;
		}

		/// <summary>
		/// Places the split container 5 pixels below the toolbar and above the status strip, and
		/// lays the throbber over the same area. Example: toolbar top 0, height 25, client height
		/// 600, status strip 22 gives Top 30 and Height 548. Anchors are cleared while the bounds
		/// are set, then restored so the controls follow later resizes.
		/// </summary>
		void PositionMainPanel()
		{
			mainSplitContainer.Anchor = AnchorStyles.None;
			mainSplitContainer.Top = toolBar.Top + toolBar.Height + 5;
			mainSplitContainer.Left = this.ClientRectangle.Left;
			mainSplitContainer.Width = this.ClientRectangle.Width;
			mainSplitContainer.Height = this.ClientRectangle.Height - mainSplitContainer.Top - statusStrip.Height;
			mainSplitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			throbber.Anchor = AnchorStyles.None;
			throbber.Location = mainSplitContainer.Location;
			throbber.Width = this.ClientRectangle.Width;
			throbber.Height = this.ClientRectangle.Height - mainSplitContainer.Top - statusStrip.Height;
			throbber.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			
			// The throbber draws the current status-strip text in 20-point grey, centred
			// horizontally and two-thirds of the way down. Nothing is drawn when the text is
			// empty.
			throbber.Paint += (sender, e) =>
			{
				string msg = statusStripMessage.Text;
				if(!string.IsNullOrEmpty(msg))
				{
					e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
					using(Font fnt = new Font(FontFamily.GenericSansSerif, 20F))
					{
						SizeF sz = e.Graphics.MeasureString(msg, fnt);
						PointF pt = new PointF();
						pt.X = throbber.Width/2 - sz.Width/2;
						pt.Y = 2 * throbber.Height/3;
						
						e.Graphics.DrawString(msg, fnt, Brushes.Gray, pt);
					}
				}
			};
		}
		
		#region capture button
		void ShowToolBarButton(string buttonName, bool flag)
		{
			ToolStripItem btn = GetToolBarButton(buttonName);
			if (btn != null) btn.Visible = flag;
		}

		void EnableToolBarButton(string buttonName, bool flag)
		{
			ToolStripItem btn = GetToolBarButton(buttonName);
			if (btn != null) btn.Enabled = flag;
		}

		/// <summary>
		/// Looks an item up by Name in the toolbar's top-level items and returns null when none
		/// matches. Any exception also yields null, so the show and enable helpers silently ignore
		/// unknown names.
		/// </summary>
		ToolStripItem GetToolBarButton(string buttonName)
		{
			ToolStripItem btn = null;
			try
			{
				btn = toolBar.Items[buttonName];
			}
			catch {}
			return btn;
		}
		
		/// <summary>
		/// Raises a plugin event carrying the button name first. A cancelled event queues nothing.
		/// A CommandOverride other than None is queued in place of the normal command. Otherwise
		/// the switch maps ButtonName from the event args to a command, and names not listed queue
		/// nothing.
		/// </summary>
		void ToolStripItemButtonClick(object sender, EventArgs e)
		{		
			string buttonName = ((ToolStripItem)sender).Name;
			ButtonClickEventArgs btnClickEA = new ButtonClickEventArgs(scanToPDFCore, buttonName);
			if(scanToPDFCore.TraceSwitch.TraceVerbose) scanToPDFCore.WriteLine("ButtonClick: " + btnClickEA.ButtonName);

			scanToPDFCore.TriggerSpecificPlugInEvent("plugInButtonClick", btnClickEA, EventTriggerId.plugInButtonClick);
			if(btnClickEA.Cancel)return;

			ScanToPDFCommand cmd = ScanToPDFCommand.None;
			
			if(btnClickEA.CommandOverride != ScanToPDFCommand.None)
			{
				scanToPDFCore.QueueCommand(btnClickEA.CommandOverride);
				return;
			}
			
			#region btn switch
			switch(btnClickEA.ButtonName)
			{
				//UI Bar
				case STR_tbScanButton       : 
					// The split button's main click queues the command held in its Tag, so it
					// repeats whichever capture command is currently the default.
					cmd = (ScanToPDFCommand)((ToolStripItem)sender).Tag;
					scanToPDFCore.QueueCommand(cmd);
					break;
				case STR_tbScanFromSelectedDevice:
					scanToPDFCore.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);
					break;
				case STR_tbScanFromFolder   : 
					scanToPDFCore.QueueCommand(ScanToPDFCommand.ImportNextFolderFile);
					break;
				case STR_tbImportSingleFile : 
					scanToPDFCore.QueueCommand(ScanToPDFCommand.ImportSingleFile);
					break;
				case STR_tbScanAndSend		:
					scanToPDFCore.QueueCommand(ScanToPDFCommand.ScanAndSend);
					break;
				case STR_tbSaveButton       :
					// Taking the command from the sender's Tag lets buttons sharing this name
					// queue different commands; for tbSaveOpButton it is Save.
					cmd = (ScanToPDFCommand)((ToolStripItem)sender).Tag;
					scanToPDFCore.QueueCommand(cmd);
					break;
				case STR_tbSendOnlyButton   :
					scanToPDFCore.QueueCommand(ScanToPDFCommand.Send);
					break;
				case STR_tbPrintOnlyButton   :
					scanToPDFCore.QueueCommand(ScanToPDFCommand.Print);
					break;
				case STR_tbClearButton      : 
					scanToPDFCore.QueueCommand(ScanToPDFCommand.ClearCapturedPages);
					break;
			}
			#endregion
		}
		#endregion
		
		/// <summary>
		/// Each toggle inverts the current core setting and assigns the result through a frame
		/// property.
		/// </summary>
		void ToggleDeviceUIHandler(object sender, EventArgs e)
		{
			this.DeviceUI = !this.scanToPDFCore.CoreSettings.CaptureDeviceSettings.ShowDeviceUI;
		}
		
		void ToggleMailUIHandler(object sender, EventArgs e)
		{
			this.MailUI = !this.scanToPDFCore.CoreSettings.CapturePreferences.LaunchMailClient;
		}
		
		void ToggleAutomaticSaveUIHandler(object sender, EventArgs e)
		{
			this.AutomaticSaveUI = !this.scanToPDFCore.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave;
		}
		
		#region StatusBar
		/// <summary>
		/// The text being replaced is pushed first so RestorePreviousStatusBarMessage can return to
		/// it. The push runs on the calling thread, while the text change goes through
		/// ExecuteUIAction. Any exception is swallowed.
		/// </summary>
		void SetStatusBarMessage(string msg)
		{
			try
			{
				this.statusBarMessages.Push(this.statusStripMessage.Text);
				
				this.ExecuteUIAction(
					new Action(
						() => this.statusStripMessage.Text = msg)
					);
			}
			catch
			{
			}
		}
		/// <summary>
		/// With an empty stack the status text is cleared. Unlike SetStatusBarMessage, this sets
		/// the control directly.
		/// </summary>
		void RestorePreviousStatusBarMessage()
		{
			string msg = string.Empty;
			if(statusBarMessages.Count > 0) msg = statusBarMessages.Pop();
			statusStripMessage.Text = msg;
		}
		void ClearStatusMessages()
		{
			statusBarMessages.Clear();
		}
		/// <summary>
		/// Minimum is set before Maximum and Value comes last. The initial value must lie within
		/// the new range, because a ProgressBar throws when Value falls outside Minimum..Maximum.
		/// </summary>
		void InitializeProgressBar(int width, int minimum, int maximum, int step, int initialValue)
		{
			statusStripProgressBar.Minimum = minimum;
			statusStripProgressBar.Maximum = maximum;
			statusStripProgressBar.Step = step;
			statusStripProgressBar.Value = initialValue;
			statusStripProgressBar.Visible = true;
		}
		/// <summary>
		/// Only hides the bar. Its range and value stay as they were until the next initialisation.
		/// </summary>
		void ClearProgressBar()
		{
			statusStripProgressBar.Visible = false;
		}
		#endregion
		#endregion
		
		#region contextmenustrip
		/// <summary>
		/// Builds the context menu items with empty text. Selection handlers apply to the thumbnail
		/// list and are mirrored to documentViewPage's page list when that view exists.
		/// </summary>
		void CreateContextMenuItems()
		{
			miSelectAllPages = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                         {
			                                         	this.capturedPagesThumbnailList.SelectAll();
														if(this.documentViewPage != null) this.documentViewPage.pageListView.SelectAll();
			                                         });

			miSelectAllPages.Name = STR_SelectAllPages;
			
			miSelectCurrentDocument = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                         {
			                                         	// The plugin is asked to group the captured pages
			                                         	// into documents. When it returns some, the focused
			                                         	// page's DocumentNumberId is used one-based, so id 3
			                                         	// selects OutputDocuments[2]. A missing page or an
			                                         	// out-of-range id is swallowed and leaves the
			                                         	// selection unchanged. With no documents returned,
			                                         	// every page is selected.
			                                         	DocumentBatchEventArgs docBatchEA = new DocumentBatchEventArgs(scanToPDFCore, scanToPDFCore.CapturedPageCollection);
														scanToPDFCore.TriggerSpecificPlugInEvent("plugInDocumentVisualisation", docBatchEA, EventTriggerId.plugInDocumentVisualisation);

														//evaluate returned documents
														if(docBatchEA.OutputDocuments != null && docBatchEA.OutputDocuments.Count > 0)
														{
															ScanToPDFDocument docToSelect = null;
															if(this.capturedPagesThumbnailList.FocusIndex != -1)
															{
																//select all the pages from the document owning the focused page
																ScanToPDFPage pg = this.GetCurrentPage();
																try
																{
																	docToSelect = docBatchEA.OutputDocuments[pg.DocumentNumberId - 1];
																	if(docToSelect != null)
																	{
																		this.capturedPagesThumbnailList.SelectDocument(docToSelect);
																		if(this.documentViewPage != null) this.documentViewPage.pageListView.SelectDocument(docToSelect);
																	}
																}
																catch
																{
																}
															}
														}
														else
														{
															this.capturedPagesThumbnailList.SelectAll();
															if(this.documentViewPage != null) this.documentViewPage.pageListView.SelectAll();
														}
			                                         });

			miSelectCurrentDocument.Name = STR_SelectCurrentDocument;
			
			
			miClearSelection = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                         {
			                                         	this.capturedPagesThumbnailList.ClearAllChecked();
														if(this.documentViewPage != null) this.documentViewPage.pageListView.ClearAllChecked();
			                                         });

			miDeleteImages = new ToolStripMenuItem(string.Empty, null, DeleteImages);
			
			miDeleteUnselectedImages = new ToolStripMenuItem(string.Empty, null, DeleteUnselectedImages);

			miSaveImages = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                         {
			                                         	this.scanToPDFCore.QueueCommand(ScanToPDFCommand.SaveSelected);
			                                         });
			miSaveImagesRetain = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                         {
			                                         	this.scanToPDFCore.QueueCommand(ScanToPDFCommand.SaveSelectedRetain);
			                                         });
			
			miRotateAntiClockwise = new ToolStripMenuItem(string.Empty, null, (src, e) => RotateSelection(true));
			miRotateClockwise = new ToolStripMenuItem(string.Empty, null, (src, e) => RotateSelection(false));

			// The replace-page submenu is only built when capture is allowed. Otherwise the
			// miReplacePage field keeps whatever value it already had.
			if (this.UIState.AllowCapture)
			{
				//Capture
				miReplacePage = new ToolStripMenuItem(string.Empty);
				miCaptureReplacePageScan = new ToolStripMenuItem(string.Empty, null, this.CaptureReplacePageScan);
				
				miCaptureReplacePageImportSingleFile = new ToolStripMenuItem(string.Empty, null, this.CaptureReplacePageImportFromFile);

				miCaptureReplacePageFromFolder = new ToolStripMenuItem(string.Empty, null, CaptureReplacePageImportFromFolder);

				miReplacePage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{miCaptureReplacePageScan, miCaptureReplacePageImportSingleFile, miCaptureReplacePageFromFolder});
			}
			miCaptureInsertImages = new ToolStripMenuItem(string.Empty);
			miCaptureInsertImagesScan = new ToolStripMenuItem(string.Empty, null, this.CaptureInsertImagesScan);
			
			miCaptureInsertImagesImportSingleFile = new ToolStripMenuItem(string.Empty, null, this.CaptureInsertImagesImportFromFile);

			miCaptureInsertImagesImportFromFolder = new ToolStripMenuItem(string.Empty, null, CaptureInsertImagesImportFromFolder);

			// The hover drop bar is shown only while the insert submenu is open.
			miCaptureInsertImages.DropDownClosed += this.HideHoverDropBar;
			miCaptureInsertImages.DropDownOpened += this.ShowHoverDropBar;
			
			
			miMoveSelectedImages = new ToolStripMenuItem(string.Empty, null, this.MoveSelectedPages);
			
			miCopySelectedImages = new ToolStripMenuItem(string.Empty, null, this.CopySelectedPages);
			
			// Acts only when nothing is selected, on the page stored in
			// ContextMenuListClickEventArgs. It flips the page's blank flag. If blank-page removal
			// is on and IsBlank actually changed, inclusion follows: a page that is now blank is
			// excluded from output, and one that is no longer blank is included. Finally it
			// refreshes the thumbnail and clears the stored click arguments.
			miBlankPage = new ToolStripMenuItem(string.Empty, null, (sender, e) =>
			                                      {
			                                      	if(ContextMenuListClickEventArgs.SelectedItemCount == 0)
			                                      	{
				                                      	ScanToPDFPage pg = ContextMenuListClickEventArgs.Page;
				                                      	
				                                      	bool isBlank = pg.IsBlank;
				                                      	if(isBlank)	pg._IsBlank = PageAttributeState.No;
				                                      	else		pg._IsBlank = PageAttributeState.Yes;
				                                      	
				                                      	// Comparing IsBlank after the write with the earlier
				                                      	// value checks whether the explicit setting really
				                                      	// changed the reported state, before inclusion is
				                                      	// adjusted.
				                                      	if(scanToPDFCore.RemoveBlankPages && pg.IsBlank != isBlank)
				                                      	{
				                                      		if(pg.IsBlank && pg.IncludeInOutputDocument)
				                                      		{
				                                      			pg.IncludeInOutputDocument = false;
				                                      		}
				                                      		else if(!pg.IsBlank && !pg.IncludeInOutputDocument)
				                                      		{
				                                      			pg.IncludeInOutputDocument = true;
				                                      		}
				                                      	}
				                                      	
				                                      	MainView.RefreshThumbnail(pg);
				                                      	scanToPDFCore.CaptureProperties.ListClickEventArgs = null;
			                                      	}
			                                      });
		}
		
		/// <summary>
		/// Holds the page and selected-item count that the blank-page menu handler reads when it
		/// runs.
		/// </summary>
		ListClickEventArgs ContextMenuListClickEventArgs {get;set;}
		#endregion
		#endregion
	}
}
