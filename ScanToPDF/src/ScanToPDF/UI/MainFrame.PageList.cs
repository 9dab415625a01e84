/*
 * Handles the thumbnail list of captured pages in the main window. It covers deleting, rotating,
 * copying, moving, inserting and replacing pages, building the right-click menu, and the file and
 * folder dialogs that plugins call back into. A right-click goes through
 * scannedPagesListBox_ItemClicked to CustomiseContextMenu. That method stores the click arguments
 * in ContextMenuListClickEventArgs and CaptureProperties.ListClickEventArgs, and the menu handlers
 * read them later, so a handler acts on the click that opened its menu. The thumbnail list and
 * scanToPDFCore.CapturedPageCollection are kept in step by index, and each removal or insertion
 * here touches both. The drop position recorded by ShowHoverDropBar is the one
 * CopyMoveCheckedThumbnails later copies or moves to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using Vallator.Gui;
using Vallator.Gui.PictureViewer;
using Vallator.Gui.ThumbnailListBox;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Forms;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Primary user interface of ScanToPDF
    /// </summary>
    public sealed partial class MainFrame : Form, IScanToPDFUI, ILocalisable, IScanToPDFBatchView, IScanToPDFPlugIn, IResourceSupplier
    {
        /// <summary>
        /// Menu handler for deleting the checked pages, or the clicked page when none are checked.
        /// </summary>
        private void DeleteImages(object sender, EventArgs e)
        {
            DeleteSelection(false);
        }

        /// <summary>
        /// Menu handler for deleting every page that is not checked.
        /// </summary>
        private void DeleteUnselectedImages(object sender, EventArgs e)
        {
            DeleteSelection(true);
        }

        /// <summary>
        /// Delete pages from the File list
        /// </summary>
        /// <param name="deleteUnselected">true if only unselected are to be deleted, and false if the selected are.</param>
        private void DeleteSelection(bool deleteUnselected = false)
        {
            // No checked items means the menu was opened on a single page rather than on a
            // selection.
            if (ContextMenuListClickEventArgs.SelectedItemCount == 0)
            {
                if (deleteUnselected)
                {
                    // With nothing checked, every page counts as unselected, so the whole batch is
                    // abandoned through the core without the question asked below.
                    scanToPDFCore.AbandonBatchCommand();
                }
                else
                {
                    // The page under the right-click; DeleteImageWithUIQuestion asks before
                    // removing it and does nothing for a null page.
                    ScanToPDFPage page = ContextMenuListClickEventArgs.Page;
                    DeleteImageWithUIQuestion(page);
                }
            }
            else
            {
                // Only the question text differs between the two modes; both share one caption.
                string questionprompt = deleteUnselected
                    ? "MessageBox.DeleteUnselectedImagesQuestion.Text"
                    : "MessageBox.DeleteImagesQuestion.Text";

                string queryText = scanToPDFCore.Localiser.ResourceString(questionprompt);
                string queryCaption = scanToPDFCore.Localiser.ResourceString("MessageBox.DeleteImageQuestion.Caption");

                // A positive result from MessageBoxQuestion is taken as agreement.
                if (MessageBoxQuestion(MessageBoxType.YesNoWarning, queryText, queryCaption) > 0)
                {
                    // The focus index is read before anything is removed so focus can be put back
                    // near the same place afterwards.
                    int lastFocusIndex = capturedPagesThumbnailList.FocusIndex;
                    // The pages are collected before either list changes. Thumbnails go first,
                    // then the matching pages leave the core collection, so the two stay
                    // index-aligned.
                    List<ScanToPDFPage> pagesToRemove = GetSelectedPages(deleteUnselected);
                    RemoveThumbnailsCorrespondingToPages(pagesToRemove);
                    scanToPDFCore.CapturedPageCollection.RemoveAll(item => pagesToRemove.Contains(item));
                    // The capture batch counter and the status bar are updated after the removal
                    // so they reflect the new page count.
                    scanToPDFCore.ResetCaptureBatchCounter();
                    SetStatusBarToNumberOfPages();

                    // reset last focus 
                    if (lastFocusIndex >= capturedPagesThumbnailList.Items.Count)
                    {
                        // Clamps focus to the last remaining item; for example, focus at 7 with 5
                        // items left becomes 4.
                        lastFocusIndex = capturedPagesThumbnailList.Items.Count - 1;
                    }
                    // When the list is now empty, Count - 1 is -1, so focus is left unset.
                    if (lastFocusIndex >= 0)
                    {
                        capturedPagesThumbnailList.FocusIndex = lastFocusIndex;
                    }

                    // The core state is reset and plugins are asked to redraw their view of the
                    // batch.
                    scanToPDFCore.ResetStateToIdleOrWaitingForSave();
                    scanToPDFCore.TriggerPlugInMessage("RefreshVisualisation", null);
                }
            }
        }

        /// <summary>
        /// Method to check if the user really wants to remove an image.
        /// </summary>
        private void DeleteImageWithUIQuestion()
        {
            // Works on the current page; a null result is ignored by the overload.
            DeleteImageWithUIQuestion(GetCurrentPage());
        }

        /// <summary>
        /// Method to check if the user really wants to remove an image.
        /// </summary>
        /// <param name="page">specific page to remove</param>
        private void DeleteImageWithUIQuestion(ScanToPDFPage page)
        {
            // A null page shows no question and changes nothing.
            if (page is not null)
            {
                if (MessageBoxQuestion(MessageBoxType.YesNoWarning,
                        scanToPDFCore.Localiser.ResourceString("MessageBox.DeleteImageQuestion.Text"),
                        scanToPDFCore.Localiser.ResourceString("MessageBox.DeleteImageQuestion.Caption")) > 0)
                {
                    // The thumbnail is removed before the page so both lists lose the same entry.
                    // The status bar, core state, subscribers and plugins are then refreshed in
                    // turn.
                    RemoveThumbnailsCorrespondingToPage(page);
                    scanToPDFCore.CapturedPageCollection.Remove(page);
                    SetStatusBarToNumberOfPages();
                    scanToPDFCore.ResetStateToIdleOrWaitingForSave();
                    scanToPDFCore.BroadcastUICommand(UICommand.RefreshSubscribers);
                    scanToPDFCore.TriggerPlugInMessage("RefreshVisualisation", null);
                }
            }
        }

        /// <summary>
        /// Show the number of pages in the status bar
        /// </summary>
        private void SetStatusBarToNumberOfPages()
        {
            // The count comes from the thumbnail list, so this must run after thumbnails are
            // removed or added.
            int pageCount = capturedPagesThumbnailList.Items.Count;
            string message = String.Empty;
            ILocaliser localiser = scanToPDFCore.Localiser;
            // The resource key is chosen by count. For example, 0 gives "StatusBar.NoPages", 1
            // gives "StatusBar.1Page", and 5 gives "StatusBar.nPages", each formatted with the
            // count.
            switch (pageCount)
            {
                case 0:
                    message = localiser.ResourceString("StatusBar.NoPages", new object[] { pageCount });
                    break;

                case 1:
                    message = localiser.ResourceString("StatusBar.1Page", new object[] { pageCount });
                    break;

                default:
                    message = localiser.ResourceString("StatusBar.nPages", new object[] { pageCount });
                    break;
            }
            SetStatusBarMessage(message);
        }

        /// <summary>
        /// The insert handlers differ only in capture mode; the position comes from the last
        /// context click.
        /// </summary>
        private void CaptureInsertImagesScan(object sender, EventArgs e)
        {
            CaptureInsertImagesAtPosition(CaptureMode.Scan);
        }

        private void CaptureInsertImagesImportFromFolder(object sender, EventArgs e)
        {
            CaptureInsertImagesAtPosition(CaptureMode.ImportFromFolder);
        }

        private void CaptureInsertImagesImportFromFile(object sender, EventArgs e)
        {
            CaptureInsertImagesAtPosition(CaptureMode.ImportFromFile);
        }

        /// <summary>
        /// Move and copy act on the checked thumbnails at the drop position stored by
        /// ShowHoverDropBar.
        /// </summary>
        private void MoveSelectedPages(object sender, EventArgs e)
        {
            CopyMoveCheckedThumbnails(false);
        }

        private void CopySelectedPages(object sender, EventArgs e)
        {
            CopyMoveCheckedThumbnails(true);
        }

        private void ShowHoverDropBar(object sender, EventArgs e)
        {
            // The drop position returned here is kept for CopyMoveCheckedThumbnails;
            // contextClickPoint is set when the context menu opens.
            hoverPositionWhereToDropCopyMove = capturedPagesThumbnailList.DrawHoverBar(contextClickPoint, true);
        }

        private void HideHoverDropBar(object sender, EventArgs e)
        {
            // Point.Empty means no context click has been recorded, so there is no bar to erase.
            if (contextClickPoint != Point.Empty)
            {
                capturedPagesThumbnailList.DrawHoverBar(contextClickPoint, false);
            }
        }

        /// <summary>
        /// The strip built on the previous opening, kept only so the next opening can release it.
        /// </summary>
        private ContextMenuStrip lastContextMenu;

        /// <summary>
        /// Builds a new context menu for each right-click on a list and reports whether it should
        /// be shown. The click arguments are stored for the menu handlers, and the items offered
        /// depend on the trigger, the UI state and the selection. Plugins then receive the menu
        /// through "plugInBuildMenu" and may change it. The method returns false when a plugin set
        /// Cancel, but contextMenu is still assigned a strip.
        /// </summary>
        internal bool CustomiseContextMenu(EventTriggerId eventTriggerId, ListClickEventArgs e, out ContextMenuStrip contextMenu, out Point contextMenuOrigin)
        {
            ContextMenuListClickEventArgs = e;

            // set the generic default for the context menu origin
            contextMenuOrigin = new Point(e.X, e.Y);

            // set context menu options based on the item(s) selected
            bool listIsPopulated = capturedPagesThumbnailList.Items.Count > 0;
            // For example, with 3 of 3 pages checked, Select All and Delete Unselected are
            // disabled. With 0 of 3 checked, Clear Selection and Delete Unselected are disabled.
            bool allAreSelected = e.SelectedItemCount == capturedPagesThumbnailList.Items.Count;
            bool anyAreSelected = e.SelectedItemCount > 0;

            miSelectAllPages.Enabled = !allAreSelected;
            miSelectCurrentDocument.Enabled = listIsPopulated;
            miClearSelection.Enabled = anyAreSelected;
            miSaveImages.Enabled = true;
            miSaveImagesRetain.Enabled = true;
            miDeleteImages.Enabled = true;
            miDeleteUnselectedImages.Enabled = anyAreSelected && !allAreSelected;
            miReplacePage.Enabled = true;
            miCaptureInsertImages.Enabled = true;
            miRotateClockwise.Enabled = true;
            miRotateAntiClockwise.Enabled = true;
            // Texts are reloaded on every opening, with the click arguments, so they follow the
            // current language and click.
            LoadContextualMenuLanguageDependentResources(scanToPDFCore.Localiser, e);
            // The viewer's menu images are used in this order: anticlockwise, clockwise, then
            // delete for both delete entries.
            if (pictureViewer.MenuImages is not null)
            {
                miRotateAntiClockwise.Image = pictureViewer.MenuImages[0];
                miRotateClockwise.Image = pictureViewer.MenuImages[1];
                miDeleteImages.Image = pictureViewer.MenuImages[2];
                miDeleteUnselectedImages.Image = pictureViewer.MenuImages[2];
            }

            // the items made once leave the menu of the last opening before they join the new one
            if (lastContextMenu != null)
            {
                lastContextMenu.Items.Clear();
                lastContextMenu.Dispose();
            }
            // contextMenu must not be null when passed back 
            contextMenu = lastContextMenu = new ContextMenuStrip(components);
            // The strip is drawn at 70% opacity.
            contextMenu.AllowTransparency = true;
            contextMenu.Opacity = 0.7;

            List<ToolStripItem> items = new List<ToolStripItem>();

            // The scan-to-email file list gets no selection entries.
            if (eventTriggerId != EventTriggerId.FileListContextMenuClickForScanToEmail)
            {
                items.Add(miSelectAllPages);
                items.Add(miClearSelection);

                items.Add(new ToolStripSeparator());
            }

            // Save entries appear only outside scan-to-email and when the UI state allows
            // documents to be released.
            if (!scanToPDFCore.IsScanToEmail && UIState.AllowDocumentRelease)
            {
                items.Add(miSaveImages);
                items.Add(miSaveImagesRetain);

                items.Add(new ToolStripSeparator());
            }

            // Delete Unselected is left out for the scan-to-email file list even when deleting is
            // allowed.
            if (UIState.AllowPageDelete)
            {
                items.Add(miDeleteImages);
                if (eventTriggerId != EventTriggerId.FileListContextMenuClickForScanToEmail)
                {
                    items.Add(miDeleteUnselectedImages);
                }

                items.Add(new ToolStripSeparator());
            }
            // The rotate entries are offered for every trigger.
            items.Add(miRotateClockwise);
            items.Add(miRotateAntiClockwise);

            items.Add(new ToolStripSeparator());

            // The capture/insert submenu appears only when capture is allowed and the click did
            // not come from the scan-to-email file list or the destination list.
            if (UIState.AllowCapture && eventTriggerId != EventTriggerId.FileListContextMenuClickForScanToEmail &&
                eventTriggerId != EventTriggerId.DestinationListContextMenuClick)
            {
                // The submenu is emptied and rebuilt on each opening because its items are shared
                // between openings.
                miCaptureInsertImages.DropDownItems.Clear();
                miCaptureInsertImages.DropDownItems.AddRange(new ToolStripItem[]
                {
                    miCaptureInsertImagesScan,
                    new ToolStripSeparator(),
                    miCaptureInsertImagesImportSingleFile,
                    miCaptureInsertImagesImportFromFolder
                });

                // Move and copy are added only when some pages are checked, since they work on the
                // checked set.
                if (anyAreSelected)
                {
                    miCaptureInsertImages.DropDownItems.AddRange(new ToolStripItem[] { new ToolStripSeparator(), miMoveSelectedImages, miCopySelectedImages });
                }

                items.Add(miCaptureInsertImages);
                items.Add(new ToolStripSeparator());
            }

            if (eventTriggerId != EventTriggerId.DestinationListContextMenuClick)
            {
                // Zoom is offered for every trigger except the destination list.
                items.Add(pictureViewer.ZoomMenuItem);
            }

            contextMenu.Items.AddRange(items.ToArray());

            // The blank-page toggle appears only for a single-page click while blank-page removal
            // is on, and it shows that page's current flag.
            if (scanToPDFCore.RemoveBlankPages && e.SelectedItemCount == 0)
            {
                miBlankPage.Checked = e.Page.IsBlank;
                contextMenu.Items.Add(miBlankPage);
            }

            // Plugin handlers receive these arguments, and their flags (ShowSelectDocument,
            // ShowSaveAsTemplate, ShowImageCrop, Cancel) are read after the event returns.
            BuildMenuEventArgs args = new BuildMenuEventArgs
                (scanToPDFCore, e.Page, contextMenu);
            args.ShowSaveAsTemplate = scanToPDFCore.UseDocumentTemplates &&
                                       this.UISettings.IsVisibleOnUI(UIObjects.SaveAstemplate);
            args.ShowImageCrop = this.UISettings.IsVisibleOnUI(UIObjects.ImageCrop);
            scanToPDFCore.TriggerSpecificPlugInEvent("plugInBuildMenu", args, eventTriggerId);

            // Select Current Document goes just before Select All, and only if a plugin has not
            // already added it.
            if (args.ShowSelectDocument && contextMenu is not null &&
                !contextMenu.Items.ContainsKey(STR_SelectCurrentDocument))
            {
                int positionOfInsert = contextMenu.Items.IndexOfKey(STR_SelectAllPages);
                contextMenu.Items.Insert(positionOfInsert, miSelectCurrentDocument);
            }

            if (args.ShowSaveAsTemplate)
            {
                // A new item is made on each opening. Its click handler captures e, so it saves
                // the page that was right-clicked at that opening.
                ToolStripMenuItem miSaveAsTemplate = new ToolStripMenuItem(String.Empty);
                miSaveAsTemplate.Name = STR_SaveAsTemplate;
                miSaveAsTemplate.Text = scanToPDFCore.Localiser.ResourceString(STR_SaveAsTemplate);
                miSaveAsTemplate.Click += delegate(Object ms, EventArgs me)
                {
                    scanToPDFCore.SavePageAsTemplate(e.Page, scanToPDFCore.TemplatesFolder);
                };
                if (contextMenu is not null && !contextMenu.Items.ContainsKey(STR_SaveAsTemplate))
                {
                    contextMenu.Items.Add(miSaveAsTemplate);
                }
            }

            if (args.ShowImageCrop)
            {
                // Crop is offered only when a zone was selected on the page.
                if (!e.SelectedZone.IsEmpty)
                {
                    ToolStripMenuItem miImageCrop = new ToolStripMenuItem(String.Empty);
                    miImageCrop.Name = STR_ImageCrop;
                    miImageCrop.Text = scanToPDFCore.Localiser.ResourceString(STR_ImageCrop);
                    miImageCrop.Click += delegate(Object ms, EventArgs me)
                    {
                        string queryText = scanToPDFCore.Localiser.ResourceString("MessageBox.CropPageQuestion.Text");
                        string queryCaption = scanToPDFCore.Localiser.ResourceString("MessageBox.CropPageQuestion.Caption");

                        if (MessageBoxQuestion(MessageBoxType.YesNoWarning, queryText, queryCaption) > 0)
                        {
                            // After cropping, the page is reread from its file into the viewer and
                            // its thumbnail is rebuilt at the clicked index.
                            e.Page.Crop(e.SelectedZone);
                            pictureViewer.Image = e.Page.ReadBitmapFromFile();
                            MainView.RefreshThumbnail(e.Index);
                            scanToPDFCore.BroadcastUICommand(UICommand.RefreshSubscribers);
                        }
                    };
                    if (contextMenu is not null && !contextMenu.Items.ContainsKey(STR_ImageCrop))
                    {
                        contextMenu.Items.Add(miImageCrop);
                    }
                }
            }

            // update from context click so forced captures can use the correct place
            scanToPDFCore.CaptureProperties.ListClickEventArgs = e;
            // A plugin setting Cancel makes the caller skip showing the menu.
            return !args.Cancel;
        }

        /// <summary>
        /// Show both active and inactive pages in the preview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scannedPagesListBox_FocusIndexChanged(object sender, EventArgs e)
        {
            // The preview follows focus only while the core is idle or waiting for save, so focus
            // moves during a capture do not replace the displayed page.
            if (scanToPDFCore.IsIdleOrWaitingForSave)
            {
                ScanToPDFPage page = GetPageFromThumbnailsListItem(capturedPagesThumbnailList.FocusIndex);
                scanToPDFCore.SelectPageToDisplay(page); // set the picture, status etc.
            }
        }

        /// <summary>
        /// Handle mouse button keys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scannedPagesListBox_ItemClicked(object sender, ListClickEventArgs e)
        {
            // Left clicks display the page under the same idle condition. Right clicks show the
            // built menu at the click point, and that point is kept for the hover drop bar.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (scanToPDFCore.IsIdleOrWaitingForSave)
                    {
                        scanToPDFCore.SelectPageToDisplay(e.Page); // set the picture, status etc.
                    }
                    break;

                case MouseButtons.Right:

                    if (CustomiseContextMenu(EventTriggerId.FileListContextMenuClick,
                            e, out var contextMenu, out var contextMenuOrigin))
                    {
                        contextClickPoint = contextMenuOrigin;
                        contextMenu.Show(this, contextMenuOrigin);

                    }

                    break;
            }
        }

        /// <summary>
        /// Check changes, and adjust the document view page if the layout/
        /// layout mode has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scannedPagesListBox_ItemCheckChanged(object sender, ItemCheckEventArgs e)
        {
            // Check changes are forwarded only when a document view page exists.
            if (documentViewPage is not null)
                documentViewPage.InformOfItemChecked(sender, e);
        }

        /// <summary>
        /// Handle some keyboard events on the file list
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">indicates the key pressed</param>
        private void scannedPagesListBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete asks before removing the current page and marks the key as handled.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteImageWithUIQuestion();
                e.Handled = true;
            }
            else if (e.KeyCode == this.UISettings.ManualDocumentBreakHotKeyCode)
            {
                // The configured hot key toggles the manual document break on the current page,
                // and plugins then redraw so the new break shows.
                ScanToPDFPage selectedPage = GetCurrentPage();
                if (selectedPage is not null)
                {
                    selectedPage.ManualDocumentBreak = !selectedPage.ManualDocumentBreak;
                    scanToPDFCore.TriggerPlugInMessage("RefreshVisualisation", null);
                }
            }
        }

        /// <summary>
        /// Handle files dragged and dropped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scannedPagesListBox_FileDrop(object sender, FileDropEventArgs e)
        {
            // Nothing happens when no file list came with the drop.
            if (e is not null && e.DropFiles is not null)
            {
                // The state switches to File and the window is brought forward before the files
                // are imported at the drop index.
                scanToPDFCore.CurrentApplicationState = ApplicationState.File;
                Activate();
                scanToPDFCore.ImportFileList(e.Index, e.DropFiles);
            }
        }

        private void scannedPagesListBox_ShowToolTip(object sender, ThumnailListBoxItemToolTipEventArgs e)
        {
            // Tooltip content for list items is left to plugins.
            scanToPDFCore.TriggerSpecificPlugInEvent("plugInThumbnailListItemToolTip", e,
                EventTriggerId.FileListContextMenuShowToolTip);
        }

        /// <summary>
        /// Regenerate the thumbnails when the width of the list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scannedPagesListBox_Resize(object sender, EventArgs e)
        {
            // Thumbnails are rebuilt only when the width has actually changed; a height-only
            // resize is skipped.
            if (capturedPagesThumbnailList.Items.Count > 0 &&
                capturedPagesThumbnailList.Width != prevScannedFilesListBoxWidth)
            {
                prevScannedFilesListBoxWidth = capturedPagesThumbnailList.Width;
                for (int index = 0; index < capturedPagesThumbnailList.Items.Count; index++)
                {
                    // The core collection is indexed by thumbnail position, so this relies on both
                    // lists having the same length.
                    ScanToPDFPage page = scanToPDFCore.CapturedPageCollection[index];
                    if (page is not null)
                    {
                        try
                        {
                            // Each page's thumbnail is rebuilt on a thread-pool thread. The index
                            // and path are fixed in the ThumbnailWorkTask when it is created, so
                            // the delegate does not read the loop variable. Any failure to queue
                            // the work is ignored.
                            ThreadPool.QueueUserWorkItem(delegate(object thumbnailWorkTask)
                                {
                                    ((ThumbnailWorkTask)thumbnailWorkTask).DoWork(null);
                                },
                                new ThumbnailWorkTask(capturedPagesThumbnailList, index, page.FilePath,
                                    capturedPagesThumbnailList.MaximumThumbNailSize));
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a capture that inserts at the last context-click position; a click on the lower
        /// half of an item inserts after it.
        /// </summary>
        private void CaptureInsertImagesAtPosition(CaptureMode mode)
        {
            // place above where the context click was performed...
            if (scanToPDFCore.CaptureProperties.ListClickEventArgs is not null &&
                !scanToPDFCore.CaptureProperties.ListClickEventArgs.TopHalf
                && scanToPDFCore.CaptureProperties.ListClickEventArgs.Index > -1)
            {
                // For example, a click on the lower half of item 2 sets the stored index to 3. The
                // stored arguments themselves are changed.
                ++scanToPDFCore.CaptureProperties.ListClickEventArgs.Index;
            }


            // The stored index is passed as the capture position before the capture in the chosen
            // mode starts.
            scanToPDFCore.CaptureProperties.Set(false, false, scanToPDFCore.CaptureProperties.ListClickEventArgs.Index);
            scanToPDFCore.Scan(mode);
        }

        /// <summary>
        /// Capture and replace at work position
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptureReplacePageScan(object sender, EventArgs e)
        {
            // The replace handlers make the same Set call without a position and with the second
            // argument true, then capture in their own mode.
            scanToPDFCore.CaptureProperties.Set(false, true);
            scanToPDFCore.Scan(CaptureMode.Scan);
        }

        private void CaptureReplacePageImportFromFolder(object sender, EventArgs e)
        {
            scanToPDFCore.CaptureProperties.Set(false, true);
            scanToPDFCore.Scan(CaptureMode.ImportFromFolder);
        }

        private void CaptureReplacePageImportFromFile(object sender, EventArgs e)
        {
            scanToPDFCore.CaptureProperties.Set(false, true);
            scanToPDFCore.Scan(CaptureMode.ImportFromFile);
        }

        /// <summary>
        /// CollectThumbnails returns the indices of the thumbnails to copy or move, given the mode,
        /// the number of checked items and the stored drop position. A null or empty result changes
        /// nothing.
        /// </summary>
        private void CopyMoveCheckedThumbnails(bool copy)
        {
            int[] indices = capturedPagesThumbnailList.CollectThumbnails
                (copy ? DragCopyMoveMode.Copy : DragCopyMoveMode.Move, capturedPagesThumbnailList.CheckedItems.Count,
                    hoverPositionWhereToDropCopyMove);
            if (indices is not null && indices.Length >= 1)
            {
                if (copy)
                {
                    CopyPages(hoverPositionWhereToDropCopyMove.DropIndex, indices);
                }
                else
                {
                    // A move reorders the core collection to the drop index.
                    scanToPDFCore.CapturedPageCollection.MoveItems(indices, hoverPositionWhereToDropCopyMove.DropIndex);
                }

                // Plugins are told the batch layout changed after either a copy or a move.
                scanToPDFCore.TriggerSpecificPlugInEvent("plugInDocumentVisualisation",
                    new DocumentBatchEventArgs(scanToPDFCore, scanToPDFCore.CapturedPageCollection),
                    EventTriggerId.DragBegin);
            }
        }

        /// <summary>
        /// Clones the pages at the given thumbnail indices and inserts the clones, in order,
        /// starting at positionToDrop in both the thumbnail list and the core collection.
        /// </summary>
        private void CopyPages(int positionToDrop, int[] indicesOfThumbnailsToCopy)
        {
            List<ThumbnailListBoxItem> thumbnailsToCopy = new List<ThumbnailListBoxItem>();
            // All items are gathered by index before inserting, because each insertion shifts the
            // later indices. For example, copying [1, 4] to 2 inserts clones of items 1 and 4 at 2
            // and 3, even though the original item 4 has moved to 5 by then.
            if (indicesOfThumbnailsToCopy is not null)
            {
                foreach (int indexOfThumbnail in indicesOfThumbnailsToCopy)
                {
                    thumbnailsToCopy.Add(capturedPagesThumbnailList[indexOfThumbnail]);
                }
            }

            foreach (ThumbnailListBoxItem itemBeingCopied in thumbnailsToCopy)
            {
                bool copiedSuccessfully = false;
                ScanToPDFPage clonedPage = null!;
                try
                {
                    // A failed clone is ignored; the page is skipped and the position does not
                    // advance.
                    clonedPage = scanToPDFCore.ClonePage(itemBeingCopied.Page);
                }
                catch (Exception)
                {
                }

                if (clonedPage is not null)
                {
                    // copy the created page (pageToCopy) into the required position.
                    try
                    {
                        ThumbnailListBoxItem newItemBeingCopied
                            = capturedPagesThumbnailList.CreateItem(clonedPage);
                        capturedPagesThumbnailList.Items.Insert(positionToDrop, newItemBeingCopied);
                        copiedSuccessfully = true;
                    }
                    catch
                    {
                    }

                    // The page joins the core collection only after its thumbnail was inserted.
                    if (copiedSuccessfully)
                    {
                        // A drop position at or past the end of the collection appends the clone
                        // instead of inserting it.
                        if (positionToDrop >= scanToPDFCore.CapturedPageCollection.Count)
                        {
                            scanToPDFCore.CapturedPageCollection.Add(clonedPage);
                        }
                        else
                        {
                            scanToPDFCore.CapturedPageCollection.Insert(positionToDrop, clonedPage);
                        }
                    }

                    // The position advances so the next clone lands after this one.
                    ++positionToDrop; // just move along a little until done
                }
            }
        }

        /// <summary>
        /// Handles a drop of dragged thumbnails. A copy effect clones the pages, and any other
        /// effect moves them in the core collection. The page at the drop index is then displayed
        /// and plugins are notified twice. Any exception ends the handler silently.
        /// </summary>
        private void scannedPagesListBox_ImageDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // retrieve the data residing on the received draggedItem (if any).
                var data = (ThumbnailListBoxDragData)e.Data;

                if (data is not null && data.numberOfItemsToDrag > 0)
                {
                    if (e.Effect == DragDropEffects.Copy)
                    {
                        CopyPages(data.indexOfItemUnderMouseToDrop, data.draggedIndices);
                    }
                    else
                    {
                        scanToPDFCore.CapturedPageCollection.MoveItems(data.draggedIndices, data.indexOfItemUnderMouseToDrop);
                    }

                    ScanToPDFPage page
                        = GetPageFromThumbnailsListItem(data.indexOfItemUnderMouseToDrop);

                    scanToPDFCore.SelectPageToDisplay(page);
                    scanToPDFCore.TriggerSpecificPlugInEvent("plugInDragDropImages",
                        new DragDropEventArgs(scanToPDFCore, page),
                        EventTriggerId.DragBegin);

                    scanToPDFCore.TriggerSpecificPlugInEvent("plugInDocumentVisualisation",
                        new DocumentBatchEventArgs(scanToPDFCore, scanToPDFCore.CapturedPageCollection),
                        EventTriggerId.DragBegin);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// With nothing checked, only the right-clicked page is rotated. With a selection, each
        /// checked page is rotated.
        /// </summary>
        private void RotateSelection(bool antiClockwise)
        {
            if (ContextMenuListClickEventArgs.SelectedItemCount == 0)
            {
                RotatePage(ContextMenuListClickEventArgs.Index, antiClockwise);
                if (ContextMenuListClickEventArgs.Index == capturedPagesThumbnailList.FocusIndex)
                {
                    // Subscribers are refreshed only when the rotated page is the one in focus.
                    scanToPDFCore.BroadcastUICommand(UICommand.RefreshSubscribers);
                }
            }
            else
            {
                foreach (int index in capturedPagesThumbnailList.CheckedIndices)
                {
                    if (index == capturedPagesThumbnailList.FocusIndex)
                    {
                        // The focused page is rotated through the viewer's own toolbar command
                        // rather than RotatePage.
                        pictureViewer.ButtonClick(antiClockwise ? "tbRotateAntiClockwise" : "tbRotateClockwise");
                        scanToPDFCore.BroadcastUICommand(UICommand.RefreshSubscribers);
                    }
                    else
                    {
                        RotatePage(index, antiClockwise);
                    }
                }
            }
        }

        /// <summary>
        /// Anticlockwise maps to a 270-degree rotation and clockwise to 90. The rotated image is
        /// reread from the file into the viewer, and the thumbnail at the index is rebuilt.
        /// </summary>
        private void RotatePage(int index, bool antiClockwise)
        {
            ScanToPDFPage page = GetPageFromThumbnailsListItem(index);
            page.Rotate(antiClockwise
                ? RotateFlipType.Rotate270FlipNone
                : RotateFlipType.Rotate90FlipNone);
            pictureViewer.Image = page.ReadBitmapFromFile();
            MainView.RefreshThumbnail(index);
        }

        /// <summary>
        /// Same rotation by page instead of index; a null page is ignored.
        /// </summary>
        private void RotatePage(ScanToPDFPage page, bool antiClockwise)
        {
            if (page is not null)
            {
                page.Rotate(antiClockwise
                    ? RotateFlipType.Rotate270FlipNone
                    : RotateFlipType.Rotate90FlipNone);
                pictureViewer.Image = page.ReadBitmapFromFile();
                MainView.RefreshThumbnail(page);
            }
        }

        // Code to Handle Call back from Plugins
        #region OpenFileDialogBrowseForFile/s

        /// <summary>
        /// behave nicely with plugins
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="tmpFolder"></param>
        /// <returns></returns>
        public string BrowseForFolder(string caption, string tmpFolder)
        {
            // In silent mode no dialog is shown and an empty string is returned; the file dialogs
            // return null instead.
            if (scanToPDFCore.Silent)
                return String.Empty;

            // The dialog is built inside a delegate handed to ExecuteUIFunction, whose result is
            // returned.
            Func<string> func = delegate()
            {
                string returnValue = String.Empty;
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.SelectedPath = tmpFolder;
                    dialog.Description = caption;
                    // Cancelling leaves the result as an empty string.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        returnValue = dialog.SelectedPath;
                    }
                }
                return returnValue;
            };
            return ExecuteUIFunction(func);
        }

        public string OpenFileDialogBrowseForFile(string caption, string filter, string initialDirectory)
        {
            return OpenFileDialogBrowseForFile(this, caption, filter, initialDirectory);
        }

        /// <summary>
        /// The folder must exist, but the file need not, so a name for a new file can be returned.
        /// A single name is returned, or null on cancel.
        /// </summary>
        private string OpenFileDialogBrowseForFile(IWin32Window owner, string caption, string filter,
            string initialDirectory)
        {
            if (scanToPDFCore.Silent)
                return null;

            Func<String> func = delegate()
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = caption;
                    dialog.Filter = filter;
                    dialog.InitialDirectory = initialDirectory;
                    dialog.CheckPathExists = true;
                    dialog.CheckFileExists = false;
                    dialog.Multiselect = false;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        return dialog.FileName;
                    }
                }

                return null;
            };
            return ExecuteUIFunction(func);
        }

        public string[] OpenFileDialogBrowseForFiles(string caption, string filter, string initialDirectory)
        {
            return OpenFileDialogBrowseForFiles(this, caption, filter, initialDirectory);
        }

        /// <summary>
        /// Same as the single-file dialog but with multiple selection; it returns all chosen names,
        /// or null on cancel or in silent mode.
        /// </summary>
        private string[] OpenFileDialogBrowseForFiles(IWin32Window owner, string caption, string filter,
            string initialDirectory)
        {
            if (scanToPDFCore.Silent)
                return null;

            Func<String[]> func = delegate()
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = caption;
                    dialog.Filter = filter;
                    dialog.InitialDirectory = initialDirectory;
                    dialog.CheckPathExists = true;
                    dialog.CheckFileExists = false;
                    dialog.Multiselect = true;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        return dialog.FileNames;
                    }
                }

                return null;
            };
            return ExecuteUIFunction(func);
        }

        #endregion
    }
}
