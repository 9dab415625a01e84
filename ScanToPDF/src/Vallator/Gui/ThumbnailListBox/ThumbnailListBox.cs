/*
 * An owner-drawn CheckedListBox that shows one framed, numbered page thumbnail per item, where
 * every item is a ThumbnailListBoxItem wrapping a ScanToPDFPage. The ListBox's own selection is
 * switched off: a separate focus index marks the current page and the check boxes mark the
 * multi-page selection used by drags. Painting runs from OnDrawItem through DrawListBoxItem, which
 * lays each item out with GetRectangles, draws it and raises a plugin paint event through
 * scanToPDFCore. Reordering starts in OnMouseDown, which records the origin and builds a cursor,
 * and OnMouseMove, which calls DoDragDrop with the "Reorder" string. OnDragEnter and OnDragOver
 * vet the data and draw the drop line, and OnDragDrop rearranges Items with CollectThumbnails and
 * raises ImageDragDrop, while dropped files raise FileDrop. HoverPosition carries the item index
 * and item half under the pointer between these steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using ScanToPDF;
using Vallator.Core;
using Vallator.Images;
using Win32Interop;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using System.Drawing.Drawing2D;


namespace Vallator.Gui.ThumbnailListBox
{

	[DefaultEvent("FocusIndexChanged")]
	[DefaultProperty("Items")]
	public class ThumbnailListBox : CheckedListBox
	{

		#region Fields (25)



		/// <summary>
		/// Copy and Move together, the pair of effects a reorder drag offers; the drag methods
		/// below pass the same combination literally.
		/// </summary>
		internal const System.Windows.Forms.DragDropEffects AllowedDragDropEffect = System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move;

		/// <summary>
		/// Backing value for the ItemHeight override; every layout calculation here (visible item
		/// count, maximum thumbnail size, auto-scroll bands) reads this value.
		/// </summary>
		private int _ItemHeight = 120;
		/// <summary>
		/// The two drop flags are kept separately so that AllowDrop can always be recomputed as
		/// their OR by either setter.
		/// </summary>
		private bool allowDropFile;
		private bool allowRowReorder = true;
		/// <summary>
		/// Set in OnMouseDown to the item and half where a reorder drag began. GetDragCursor uses
		/// it when nothing is checked, OnDragDrop compares against it to skip moving an item onto
		/// its own line, and CollectThumbnails uses its Index for single-item drags.
		/// </summary>
		private ThumbnailListBox.HoverPosition positionOfItemUnderMouseToDrag = ThumbnailListBox.HoverPosition.Empty;
		/// <summary>
		/// The control owns this cursor and disposes it whenever it is replaced or reset;
		/// dragCursorEffect records the effect it was drawn for, so OnGiveFeedback rebuilds it only
		/// when the effect changes.
		/// </summary>
		private System.Windows.Forms.Cursor dragCursor;
		private System.Windows.Forms.DragDropEffects dragCursorEffect;
		/// <summary>
		/// A SystemInformation.DragSize box centred on the mouse-down point; the drag starts only
		/// once the pointer leaves it, and Empty means no drag is pending.
		/// </summary>
		private System.Drawing.Rectangle dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// -1 means no page has focus.
		/// </summary>
		private int _FocusIndex = -1;
		private System.Windows.Forms.ToolTip tp;
		/// <summary>
		/// Plain delegate fields that are invoked directly after a null check. FocusIndexChanged
		/// fires only when focus moves to a real index, never when it is cleared to -1.
		/// </summary>
		public System.EventHandler FocusIndexChanged;

		/// <summary>
		/// Raised only by mouse clicks on the check box area; Space and the bulk check methods do
		/// not raise it.
		/// </summary>
		public System.EventHandler<System.Windows.Forms.ItemCheckEventArgs> ItemCheckChanged;
		public System.EventHandler<ListClickEventArgs> ItemClick;
		public System.EventHandler<FileDropEventArgs> FileDrop;

		public System.EventHandler<ThumnailListBoxItemToolTipEventArgs> ShowToolTip;

		/// <summary>
		/// Bound in the constructor to the RefreshItem overload that matches the delegate's
		/// signature.
		/// </summary>
		public DelegateItemResfresh delegateThumbnail;

		/// <summary>
		/// Layout sizes in pixels: a 1 px frame and a 3 px shadow on each side (8 px in all per
		/// axis), plus a 2 px gap above the number badge.
		/// </summary>
		private const short imageFrameThickness = 1;
		private const short imageFrameShadowThickness = 3;
		private const short numberFrameImageInterGap = 2;
		/// <summary>
		/// Set by a reorder mouse-down and by OnDragEnter, and cleared by StopDragging. OnMouseMove
		/// starts DoDragDrop only while it is set, and OnDragOver refuses reorder drops while it is
		/// clear.
		/// </summary>
		private bool dragginginProgress = false;
		/// <summary>
		/// The drop line currently on screen, so DrawDropLine can paint it out in white before it
		/// draws a line at a different position.
		/// </summary>
		private ThumbnailListBox.HoverPosition m_DropPos = ThumbnailListBox.HoverPosition.Empty;
		/// <summary>
		/// Set when the Control key itself goes down and cleared by any other key down. It stands
		/// in for key-state bit 8 (Ctrl) when the drag cursor is built before a drag has any
		/// DragEventArgs.
		/// </summary>
		private bool controlPressed = false;
		/// <summary>
		/// Created lazily by DrawHoverBar; each 650 ms tick redraws the hover bar in its timed
		/// colour.
		/// </summary>
		private System.Windows.Forms.Timer hoverTimer;
		/// <summary>
		/// Index for which ShowToolTip was last asked, so a handler is consulted once per item
		/// entered rather than on every mouse move.
		/// </summary>
		private int LastIndex = -1;
		/// <summary>
		/// The area from the top of the last item to the bottom of the client area, recorded when
		/// the last item paints. It lets hovering below the list count as hovering the last item.
		/// </summary>
		private System.Drawing.Rectangle blankSpace = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Shared between DrawHoverBar and its timer callback; setting it to null makes the timer
		/// tick draw nothing.
		/// </summary>
		private ThumbnailListBox.HoverPosition hoverPositionOfItemUnderMouse;
		/// <summary>
		/// Payload of reorder drags; OnDragEnter accepts a drag as a reorder only when its string
		/// data equals this value.
		/// </summary>
		private const string REORDER = "Reorder";
		/// <summary>
		/// Static, so the toggle in DrawUndrawDropLine is shared by every instance; each draw or
		/// erase flips it, which alternates the line colour on timed redraws.
		/// </summary>
		private static bool negative = false;

		#endregion Fields



		/// <summary>
		/// Static and shared by all instances. It is drawn over thumbnails of pages that are
		/// excluded from output or, with RemoveBlankPages, blank; leaving it null turns the marker
		/// off.
		/// </summary>
		public static System.Drawing.Bitmap ExcludedPageMarker { get; set; }



		public bool RemoveBlankPages { get; set; }



		/// <summary>
		/// The setter also writes base.ItemHeight, because the ListBox uses that value to size rows
		/// in OwnerDrawFixed mode. The getter answers from the field alone.
		/// </summary>
		public override int ItemHeight
		{
			get { return _ItemHeight; }
			set { base.ItemHeight = value; _ItemHeight = value; }
		}



		/// <summary>
		/// Tooltips are requested only when this is true and a ShowToolTip handler is attached.
		/// </summary>
		public bool DisplayToolTips { get; set; }





		#region Constructors (2)

		public ThumbnailListBox()
			: base()
		{
			// The setter also turns AllowDrop on. CheckOnClick is off because check toggling is
			// done by the hit test in OnMouseDown and by the Space key.
			DoubleBuffered = true;
			this.AllowRowReorder = true;
			this.IntegralHeight = false;
			this.CheckOnClick = false;
			// DrawMode is written on base because this class's DrawMode setter discards values.
			// OwnerDrawFixed routes all painting to OnDrawItem, and SelectionMode None leaves
			// focus and selection to FocusIndex and the check boxes.
			base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.delegateThumbnail = new DelegateItemResfresh(this.RefreshItem);
			this.scanToPDFCore = null;  //managed when thumbnail list is displayed (constructor too early because scanToPDFCore not initialized)

			// Delays are in milliseconds: half a second before showing or reshowing, and three
			// seconds before the tooltip hides.
			this.tp = new ToolTip();
			tp.InitialDelay = 500;
			tp.ReshowDelay = 500;
			tp.AutoPopDelay = 3000;
			tp.Active = true;
		}

		#endregion Constructors



		/// <summary>
		/// DrawListBoxItem checks this for null, but OnMouseDown and Ctrl+PageUp/PageDown
		/// dereference it directly, so it has to be assigned before the control receives mouse or
		/// those key events.
		/// </summary>
		internal ScanToPDFCore scanToPDFCore { get; set; }



		/// <summary>
		/// Frees only the tooltip, hover timer and drag cursor that the control creates itself; the
		/// items are disposed separately through DisposeOfItems.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (tp != null) tp.Dispose();
				if (hoverTimer != null) hoverTimer.Dispose();
				if (dragCursor != null) dragCursor.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Properties (8)



		/// <summary>
		/// Changing focus repaints the old and new item rectangles, scrolls the new one into view
		/// and raises FocusIndexChanged. For example, moving from 3 to 5 invalidates item 3, calls
		/// EnsureVisible(5), invalidates item 5 and then fires the event.
		/// </summary>
		public int FocusIndex
		{
			get { return _FocusIndex; }

			set
			{
				if (_FocusIndex != value)
				{
					int oldFocusIndex = _FocusIndex;
					_FocusIndex = value;
					// The old index may lie past the end once items have been removed. A value of
					// -1 passes this test, but InvalidateThumbnail ignores negative indices.
					if (oldFocusIndex < this.Items.Count)
					{
						InvalidateThumbnail(oldFocusIndex);
					}
					// Clearing focus to -1 only repaints the old item: nothing scrolls and no
					// event fires.
					if (_FocusIndex != -1)
					{
						EnsureVisible(_FocusIndex);
						InvalidateThumbnail(_FocusIndex);
						if (FocusIndexChanged != null)
						{
							FocusIndexChanged(this, new EventArgs());
						}
					}
				}
			}
		}



		#endregion Properties



		#region Methods (24)


		/// <summary>
		/// Toggles the check and returns the new state. An out-of-range index changes nothing and
		/// also returns false, so false alone does not say whether anything happened.
		/// </summary>
		public bool CheckItem(int index)
		{
			bool result = false;

			if (index > -1 && index < this.Items.Count)
			{
				result = !this.GetItemChecked(index);
				SetItemChecked(index, result);
			}

			return result;
		}



		/// <summary>
		/// Only the lower bound is checked here; callers must pass an index below Items.Count, as
		/// FocusIndex and RefreshItem do.
		/// </summary>
		public void InvalidateThumbnail(int thumbnailIndex)
		{
			if (thumbnailIndex > -1)
			{
				Invalidate(this.GetItemRectangle(thumbnailIndex));
			}
		}



		/// <summary>
		/// This will scroll down for a single element
		/// </summary>
		/// <param name="index">The index of the element that we want to see</param>
		/// <returns>
		/// True if we had to scroll. False if the element was already visible
		/// </returns>
		public bool EnsureVisible(int index)
		{
			// Integer division counts only fully shown rows. For example, a 500 px client with 120
			// px items gives 4, and with TopIndex 0 an index of 6 sets TopIndex to 6-4+1=3, so
			// item 6 becomes the bottom full row. Scrolling up applies the same formula clamped at
			// 0, which also leaves the item near the bottom.
			int visibleItemCount = this.ClientSize.Height / ItemHeight;

			if (TopIndex > index ||
				TopIndex + visibleItemCount <= index)
			{
				TopIndex = Math.Max(index - visibleItemCount + 1, 0);
				return true;
			}
			else
			{
				return false;
			}
		}



		/// <summary>
		/// Result of GetMovementDirection, which ScrollTo turns into one line of vertical scrolling
		/// during a drag.
		/// </summary>
		private enum MovementDirection
		{
			Up,
			Down,
			StayPut
		}



		/// <summary>
		/// Null both when nothing has focus and when the stored focus index points past the end of
		/// Items.
		/// </summary>
		public IThumbnailListBoxItem FocusItem
		{
			get
			{
				if (_FocusIndex <= -1)
					return null;

				if (_FocusIndex >= this.Items.Count)
					return null;

				return (IThumbnailListBoxItem)this.Items[_FocusIndex];
			}
		}



		/// <summary>
		/// A bounds-checked form of InvalidateThumbnail, so stale indices are ignored.
		/// </summary>
		public void RefreshItem(int index)
		{
			if (index >= 0 && index < this.Items.Count)
			{
				this.Invalidate(this.GetItemRectangle(index));
			}
		}



		/// <summary>
		/// Returns true when the page's item has focus. If the page is not listed, the index is -1,
		/// nothing repaints, and the result is true only when FocusIndex is also -1.
		/// </summary>
		public bool RefreshItem(ScanToPDFPage page)
		{
			int itemIndex = FindThumbnailListBoxItemIndexFromPage(page);

			this.RefreshItem(itemIndex);

			return itemIndex == FocusIndex;
		}




		#region ListBox Mods

		/// <summary>
		/// The setter discards every value, so the control stays OwnerDrawFixed as set in the
		/// constructor; the property is also hidden from the designer's property grid.
		/// </summary>
		[Browsable(false)]
		public override System.Windows.Forms.DrawMode DrawMode
		{
			get { return base.DrawMode; }
			set { }
		}



		/// <summary>
		/// DefaultValue only guides the designer; the auto-property itself starts false. In this
		/// code it only affects NumberFrameHeight, and so the space MaximumThumbNailSize reserves
		/// for the badge, because DrawListBoxItem draws the number badge in every case.
		/// </summary>
		[Description("Draw the items numbers")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool DrawImagePosition { get; set; }



		/// <summary>
		/// A left margin in pixels that shifts the thumbnail and the start of the drop line; when
		/// it is positive, the check box and the excluded-page marker also move 25 px right.
		/// </summary>
		public int DrawBatchVisualisationMargin { get; set; }



		#endregion ListBox Mods

		/// <summary>
		/// Each axis loses 8 px for frame and shadow. The height also loses the 2 px badge gap, the
		/// badge height and a further 18 px. For example, with ItemHeight 120, a 13 px badge and a
		/// 200 px client, the size is 192 x 79.
		/// </summary>
		public Size MaximumThumbNailSize
		{
			get
			{
				return new Size(
						this.ClientSize.Width - (ImageFrameThickness + ImageFrameShadowThickness) * 2,
						ItemHeight - (ImageFrameThickness + ImageFrameShadowThickness) * 2 - NumberFrameImageInterGap - NumberFrameHeight - 18
					);
			}
		}


		public short ImageFrameThickness
		{
			get { return imageFrameThickness; }
		}



		public short ImageFrameShadowThickness
		{
			get { return imageFrameShadowThickness; }
		}



		public short NumberFrameImageInterGap
		{
			get { return numberFrameImageInterGap; }
		}



		/// <summary>
		/// Creates a Graphics on every call to measure the badge for number 0, which is the string
		/// "00" in the control font; without position drawing it is 0.
		/// </summary>
		private int NumberFrameHeight
		{
			get
			{
				if (DrawImagePosition)
				{
					SizeF numberFrameSize = Size.Empty;
					using (Graphics g = this.CreateGraphics())
					{
						if (g != null)
						{
							numberFrameSize = this.NumberFrameSize(g, this.Font, 0);
						}
					}
					return (int)numberFrameSize.Height;
				}
				else
				{
					return 0;
				}
			}
		}



		/// <summary>
		/// Measures a run of zeros one character longer than the number's digit count, so every
		/// number with the same digit count gets the same badge width: 5 measures "00" and 123
		/// measures "0000". If MeasureString throws, the size falls back to 20 x 20.
		/// </summary>
		private SizeF NumberFrameSize(Graphics g, Font f, int number)
		{
			string th = "00" + (number > 9 ? "0" : "") +
							(number > 99 ? "0" : "") +
							(number > 999 ? "0" : "") +
							(number > 9999 ? "0" : "") +
							(number > 99999 ? "0" : "");

			SizeF res = new SizeF(20, 20);
			try
			{
				res = g.MeasureString(th, f);
			}
			catch { };

			return res;
		}



		/// <summary>
		/// Takes a screen point, as DragEventArgs supplies, and converts it to client coordinates.
		/// </summary>
		private ThumbnailListBox.HoverPosition GetListBoxHoverPosition(System.Drawing.Point mousePoint)
		{
			return GetListBoxHoverPosition(mousePoint, true);
		}



		/// <summary>
		/// Finds the item under the point. When no item matches (-1) but the point is in blankSpace
		/// below the list, the last item is used. TopHalf then decides insertion before or after:
		/// for an item at Y 240 with height 120, y 310 is in the bottom half, so DropIndex is
		/// Index+1.
		/// </summary>
		private ThumbnailListBox.HoverPosition GetListBoxHoverPosition(System.Drawing.Point mousePoint, bool convertPoint)
		{
			ThumbnailListBox.HoverPosition res = ThumbnailListBox.HoverPosition.Empty;
			res.ClientMousePoint = convertPoint ? this.PointToClient(mousePoint) : mousePoint;
			res.Index = this.IndexFromPoint(res.ClientMousePoint.X, res.ClientMousePoint.Y);

			if (blankSpace != System.Drawing.Rectangle.Empty && res.Index == -1)
			{
				if (blankSpace.Contains(res.ClientMousePoint))
				{
					res.Index = this.Items.Count - 1;
				}
			}

			if (res.Index != -1)
			{
				res.ClientRect = this.GetItemRectangle(res.Index);
				System.Drawing.Rectangle topHalf = new System.Drawing.Rectangle(res.ClientRect.X, res.ClientRect.Y, res.ClientRect.Width, res.ClientRect.Height / 2);
				res.TopHalf = topHalf.Contains(res.ClientMousePoint);
			}
			return res;
		}



		/// <summary>
		/// The Cursor property is reset before the custom cursor is disposed, so the control never
		/// keeps a disposed cursor assigned.
		/// </summary>
		private void ResetTheCursor()
		{
			Cursor = System.Windows.Forms.Cursors.Default;
			if (dragCursor != null) dragCursor.Dispose();
			dragCursor = null;
		}



		/// <summary>
		/// Disposes each item that implements IDisposable but leaves it in Items; the caller has to
		/// clear the collection itself.
		/// </summary>
		public void DisposeOfItems()
		{
			if (Items != null)
			{
				foreach (object item in Items)
				{
					IDisposable disposableItem = item as IDisposable;
					if (disposableItem != null) disposableItem.Dispose();
				}
			}
		}



		/// <summary>
		/// SetItemChecked raises the base ItemCheck event for each item, but the ItemCheckChanged
		/// delegate of this class is not raised.
		/// </summary>
		internal void ClearAllChecked()
		{
			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				this.SetItemChecked(itemIndex, false);
			}
		}



		/// <summary>
		/// Here "select" means checking every item.
		/// </summary>
		internal void SelectAll()
		{
			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				this.SetItemChecked(itemIndex, true);
			}
		}



		/// <summary>
		/// Leaves checked exactly the items whose page belongs to the document and unchecks the
		/// rest. Items without a page keep their state.
		/// </summary>
		internal void SelectDocument(ScanToPDFDocument document)
		{
			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				ThumbnailListBoxItem item = this[itemIndex];
				if (item != null && item.Page != null)
				{
					bool isPageInDocument = document.Contains(item.Page);
					this.SetItemChecked(itemIndex, isPageInDocument);
				}
			}
		}



		/// <summary>
		/// Returns the first item whose page compares equal with ==. A null page never matches
		/// because of the null check.
		/// </summary>
		internal ThumbnailListBoxItem FindThumbnailListBoxItemFromPage(ScanToPDFPage page)
		{
			foreach (ThumbnailListBoxItem item in Items)
			{
				if (item != null && item.Page != null && item.Page == page)
				{
					return item;
				}
			}
			return null;
		}



		/// <summary>
		/// Returns -1 when no item matches, and callers such as RefreshItem(ScanToPDFPage) pass
		/// that value on unchanged.
		/// </summary>
		internal int FindThumbnailListBoxItemIndexFromPage(ScanToPDFPage page)
		{
			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				ThumbnailListBoxItem item = (ThumbnailListBoxItem)Items[itemIndex];
				if (item != null && item.Page != null && item.Page == page)
				{
					return itemIndex;
				}
			}

			return -1;
		}



		#region Drawing and sizing



		/// <summary>
		/// The base CheckedListBox drawing is skipped; DrawListBoxItem paints the whole item,
		/// including its check box, without first filling the background white.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs pe)
		{
			DrawListBoxItem(pe, false);
		}



		/// <summary>
		/// Every item is cast directly, so Items must hold only ThumbnailListBoxItem objects with a
		/// non-null Page. Without a thumbnail, the layout uses the estimated size scaled to fit, or
		/// the maximum size, so the frame and number still mark the slot until the image exists.
		/// </summary>
		private void DrawListBoxItem(DrawItemEventArgs pe, bool clearBackGround)
		{
			if (pe.Index >= 0 && pe.Index < Items.Count)
			{
				ThumbnailListBoxItem itemAsThumbnailLinkBoxItem = (ThumbnailListBoxItem)Items[pe.Index];

				Image thumbnail = itemAsThumbnailLinkBoxItem.Page.Thumbnail;
				Size sizeToUse = Size.Empty;
				if (thumbnail == null)
				{
					if (itemAsThumbnailLinkBoxItem.EstimatedBitmapSize != Size.Empty)
					{
						sizeToUse = ImageHelper.GetThumbnailSize(this.MaximumThumbNailSize, itemAsThumbnailLinkBoxItem.EstimatedBitmapSize);
					}
					else
					{
						sizeToUse = this.MaximumThumbNailSize;
					}
				}
				else
				{
					sizeToUse = itemAsThumbnailLinkBoxItem.Page.Thumbnail.Size;
				}

				// Displayed numbers start at 1.
				int curIndex = pe.Index + 1;

				bool focused = (pe.Index == FocusIndex);

				bool selected = GetItemChecked(pe.Index);
				bool forSelectedShadow = selected;

				PositionRectangles positionRectangles = new PositionRectangles();
				GetRectangles(pe.Graphics,
								pe.Font,
								pe.Bounds,
								sizeToUse,
								curIndex, this.DrawBatchVisualisationMargin,
								positionRectangles);

				if (clearBackGround)
				{
					this.DrawBlank(pe);
				}

				if (positionRectangles.ImageRect != System.Drawing.Rectangle.Empty && thumbnail != null)
				{
					pe.Graphics.DrawImage(
						thumbnail,
						positionRectangles.ImageRect,
						0, 0, itemAsThumbnailLinkBoxItem.Page.Thumbnail.Width, itemAsThumbnailLinkBoxItem.Page.Thumbnail.Height,
						GraphicsUnit.Pixel
					);

					// Blank pages receive the excluded marker only when RemoveBlankPages is on.
					bool isblank = false;
					if (RemoveBlankPages)
					{
						isblank = itemAsThumbnailLinkBoxItem.Page.IsBlank;
					}

					if (ExcludedPageMarker != null && (!itemAsThumbnailLinkBoxItem.Page.IncludeInOutputDocument || isblank))
					{
						pe.Graphics.DrawImage((System.Drawing.Image)ExcludedPageMarker, positionRectangles.MarkerRect.Location);
					}
				}

				this.DrawFrameFocusAndShadow(pe, positionRectangles.ImageFrameRect, positionRectangles.ImageFocusRect, focused, forSelectedShadow);
				this.DrawNumberAndFrameImplementation(pe, positionRectangles.NumberRect, curIndex, focused, forSelectedShadow);

				// Recorded only when the last item repaints. For example, if its top is at 360 in
				// a 600 px client, blankSpace becomes Y 360 with height 240.
				if (pe.Index == Items.Count - 1)
				{
					blankSpace = new System.Drawing.Rectangle(0, pe.Bounds.Top, this.ClientSize.Width, this.ClientSize.Height - pe.Bounds.Top);
				}

				// CurrentlyProcessedPage is set before the plugin event fires, so handlers know
				// which page is being painted; the args carry the DrawItemEventArgs so they can
				// draw on the same Graphics.
				if (scanToPDFCore != null)
				{
					ThumbnailListItemPaintEventArgs argsItemPaintEvent = new ThumbnailListItemPaintEventArgs(scanToPDFCore, itemAsThumbnailLinkBoxItem, pe);
					scanToPDFCore.CurrentlyProcessedPage = itemAsThumbnailLinkBoxItem.Page;
					scanToPDFCore.TriggerSpecificPlugInEvent("plugInThumbnailListItemPaint", argsItemPaintEvent, EventTriggerId.Default);  // Trigger the plugin event
				}

				// The check box is drawn last, so it stays on top of the image and of anything the
				// plugins draw.
				System.Windows.Forms.VisualStyles.CheckBoxState state = selected ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
				System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(pe.Graphics, positionRectangles.CheckRect.Location, state);
			}
		}



		/// <summary>
		/// Fills posRects with the image, focus, frame, number, check box and marker rectangles.
		/// For bounds (0,240,200,120), a 150x80 thumbnail, a 13 px badge and no margin, the whole
		/// block is 103 px tall, the image lands at (25,252) and the badge top at 333.
		/// </summary>
		private void GetRectangles(Graphics g, Font f, Rectangle bounds, Size thumbNailSize, int imageNumber, int drawBatchVisualisationMargin, PositionRectangles posRects)
		{
			Size sz = NumberFrameSize(g, f, imageNumber).ToSize();

			Rectangle imageRectangle = new Rectangle(bounds.Location, thumbNailSize);
			// Rectangle is a struct, so ImageRect keeps the thumbnail size while the local copy
			// grows to the height of the whole block.
			posRects.ImageRect = imageRectangle;
			imageRectangle.Height += (ImageFrameThickness + ImageFrameShadowThickness) * 2 + NumberFrameImageInterGap + sz.Height;

			//vertical positionning
			int widthRemainingSpace = bounds.Width - imageRectangle.Width - drawBatchVisualisationMargin;
			if (widthRemainingSpace < 0) widthRemainingSpace = 0;
			int heightRemainingSpace = bounds.Height - imageRectangle.Height;
			if (heightRemainingSpace < 0) heightRemainingSpace = 0;

			// Centres the block in the width left of the margin and in the free height, and adds
			// the frame-plus-shadow offset.
			imageRectangle.Offset(widthRemainingSpace / 2 + drawBatchVisualisationMargin, ImageFrameThickness + ImageFrameShadowThickness + heightRemainingSpace / 2);
			posRects.ImageRect.Location = imageRectangle.Location;

			posRects.ImageFocusRect = posRects.ImageRect;
			posRects.ImageFocusRect.Inflate(-1, -1);

			posRects.ImageFrameRect = posRects.ImageRect;

			int numberRemainingSpace = posRects.ImageFrameRect.Width - sz.Width;
			if (numberRemainingSpace < 0) numberRemainingSpace = 0;

			posRects.NumberRect = new Rectangle(new Point(posRects.ImageFrameRect.Left + numberRemainingSpace / 2, posRects.ImageFrameRect.Bottom + NumberFrameImageInterGap - 1), sz);

			posRects.CheckRect = GetCheckRectangle(bounds, drawBatchVisualisationMargin);

			// The check box and marker are placed relative to the whole control width, not the
			// item bounds, and sit in the bottom 20 to 22 px of the item.
			Point markerLocation = new Point((this.ClientRectangle.Width / 2) - 30 + (drawBatchVisualisationMargin > 0 ? 25 : 0), bounds.Bottom - 22);
			posRects.MarkerRect = new Rectangle(markerLocation, new Size(20, 20));
		}



		/// <summary>
		/// OnMouseDown uses the same rectangle for its hit test, so the drawn box and the clickable
		/// area stay aligned.
		/// </summary>
		private System.Drawing.Rectangle GetCheckRectangle(System.Drawing.Rectangle bounds, int drawBatchVisualisationMargin)
		{
			return new Rectangle(new Point((this.ClientRectangle.Width / 2) + 25 + (drawBatchVisualisationMargin > 0 ? 25 : 0), bounds.Bottom - 20), new System.Drawing.Size(20, 20));
		}



		private void DrawBlank(DrawItemEventArgs pe)
		{
			pe.Graphics.FillRectangle(System.Drawing.Brushes.White, pe.Bounds);
		}



		/// <summary>
		/// The frame colour gives priority to the check: checked items are dark blue, focused ones
		/// black, the rest dark gray. The focus rectangle sits 1 px inside the frame.
		/// </summary>
		private void DrawFrameFocusAndShadow(DrawItemEventArgs pe, Rectangle imageFrameRectangle, Rectangle imageFocusRectangle, bool focused, bool selected)
		{
			if (imageFrameRectangle != Rectangle.Empty)
			{
				//Focus Image
				if (focused)
				{
					pe.Graphics.DrawRectangle(Pens.CornflowerBlue, imageFocusRectangle);
				}
				// draw the image frame
				using (System.Drawing.Pen thickPen = new System.Drawing.Pen(selected ? Color.DarkBlue : focused ? Color.Black : Color.DarkGray, ImageFrameThickness))
				{
					pe.Graphics.DrawRectangle(thickPen, imageFrameRectangle);
				} // page
			}
		}



		/// <summary>
		/// The fill and the outline use opposite priorities: the fill prefers focus (cornflower
		/// blue) over checked (dark blue), while the outline prefers checked. Drawing exceptions
		/// are swallowed so one failed badge does not stop the item painting.
		/// </summary>
		private void DrawNumberAndFrameImplementation(DrawItemEventArgs pe, Rectangle numberRectangle, int imageNumber, bool focused, bool selected)
		{
			if (numberRectangle != Rectangle.Empty)
			{
				//ImageNumbers
				try
				{
					System.Drawing.Brush numberBrush = focused ? Brushes.CornflowerBlue : selected ? Brushes.DarkBlue : Brushes.Gainsboro;
					pe.Graphics.FillRectangle(numberBrush, numberRectangle);

					System.Drawing.Pen framePen = selected ? System.Drawing.Pens.Blue : focused ? System.Drawing.Pens.Black : System.Drawing.Pens.SlateGray;
					pe.Graphics.DrawRectangle(framePen, numberRectangle);

					System.Drawing.Brush drawBrush = (focused | selected) ? Brushes.White : Brushes.SlateGray;

					using (StringFormat format = new StringFormat())
					{
						format.Alignment = StringAlignment.Center;

						try
						{
							pe.Graphics.DrawString(imageNumber.ToString(), pe.Font, drawBrush, numberRectangle, format);
						}
						catch { };
					}
				}
				catch { };
			}
		}

		#endregion Drawing and sizing



		#region Events (6)

		/// <summary>
		/// The whole control repaints because centring, check box and marker positions all depend
		/// on the client width.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Invalidate();
		}



		/// <summary>
		/// Keys.Next and Keys.Prior move focus by one page, or with Ctrl to the index scanToPDFCore
		/// returns for the next or previous separated document. A result of -1 leaves focus
		/// unchanged, so focus stops at both ends.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			int focusIndex = -1;
			int currFocus = FocusIndex;
			controlPressed = false;
			switch (e.KeyCode)
			{
				case (System.Windows.Forms.Keys.Next):
					if (e.Control)
					{
						focusIndex = this.scanToPDFCore.GetPageIndexFromSeparatedDocuments(currFocus, 1);
					}
					else if (currFocus < this.Items.Count - 1)
					{
						focusIndex = currFocus;
						focusIndex++;
					}
					if (focusIndex > -1)
					{
						this.FocusIndex = focusIndex;
					}
					e.Handled = true;
					break;
				case (System.Windows.Forms.Keys.Prior):
					if (e.Control)
					{
						focusIndex = this.scanToPDFCore.GetPageIndexFromSeparatedDocuments(currFocus, -1);
					}
					else if (currFocus > 0)
					{
						focusIndex = currFocus;
						focusIndex--;
					}
					if (focusIndex > -1)
					{
						this.FocusIndex = focusIndex;
					}
					e.Handled = true;
					break;
				case (System.Windows.Forms.Keys.Home):
					if (this.Items.Count > 0)
					{
						focusIndex = 0;
					}
					if (focusIndex > -1)
					{
						this.FocusIndex = focusIndex;
					}
					e.Handled = true;
					break;
				case (System.Windows.Forms.Keys.End):
					// Ctrl+End moves only one step forward, clamped to the last item: with 10
					// items and focus on 9, 10 is clamped back to 9. Without Ctrl, End goes to the
					// last item.
					if (e.Control)
					{
						focusIndex = currFocus + 1;
						if (focusIndex > this.Items.Count - 1)
						{
							focusIndex = this.Items.Count - 1;
						}
					}
					if (focusIndex == -1 && this.Items.Count > 0)
					{
						focusIndex = this.Items.Count - 1;
					}
					if (focusIndex > -1)
					{
						this.FocusIndex = focusIndex;
					}
					e.Handled = true;
					break;
				case (System.Windows.Forms.Keys.Space):
					// Toggles the focused item without raising ItemCheckChanged; with no focus,
					// CheckItem rejects -1 and nothing changes.
					CheckItem(currFocus);
					e.Handled = true;
					break;
				case (System.Windows.Forms.Keys.ControlKey):
					controlPressed = true;
					break;
				default:
					break;
			}
			base.OnKeyDown(e);
		}



		/// <summary>
		/// Left clicks near the check box toggle it; other left clicks focus the item, raise
		/// ItemClick and prepare a reorder drag. Right clicks only focus the item and raise
		/// ItemClick.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (this.scanToPDFCore.CurrentApplicationState == ApplicationState.movingPages)
			{
				// no interaction allowed here
				return;
			}

			bool itemNeedsRowReorder = false;
			int elementIndex = -1;
			if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				elementIndex = this.IndexFromPoint(e.X, e.Y);
				if (elementIndex != -1)
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
					{
						Rectangle itemBounds = this.GetItemRectangle(elementIndex);
						// The hit area is the 20 px box inflated to 40 px and shifted by (5,5), so
						// it reaches 5 px left of and above the box and 15 px right of and below
						// it.
						Rectangle selectRectangle = GetCheckRectangle(itemBounds, DrawBatchVisualisationMargin);
						selectRectangle.Inflate(10, 10);
						selectRectangle.Offset(5, 5);
						if (selectRectangle.Contains(e.Location))
						{
							// The old state is read before the toggle so the event args can carry
							// both states.
							CheckState oldState = GetItemCheckState(elementIndex);
							bool newState = CheckItem(elementIndex);
							if (ItemCheckChanged != null)
							{
								CheckState current = newState ? CheckState.Checked : CheckState.Unchecked;
								ItemCheckChanged(
									this,
									new ItemCheckEventArgs(
										elementIndex,
										current,
										oldState)
								);
							}
							FocusIndex = elementIndex;
						}
						else
						{
							itemNeedsRowReorder = true;
							FocusIndex = elementIndex;
							if (ItemClick != null)
							{
								// The mouse coordinates are already client-relative, so no
								// conversion is asked for.
								ThumbnailListBox.HoverPosition clickPosition = GetListBoxHoverPosition(new System.Drawing.Point(e.X, e.Y), false);
								ScanToPDF.ScanToPDFPage page = ((ThumbnailListBoxItem)this.Items[elementIndex]).Page;
								ItemClick(this, new ListClickEventArgs(elementIndex, clickPosition.TopHalf, page, this.CheckedItems.Count, e, System.Drawing.Rectangle.Empty));
							}
						}
					}
					else if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						FocusIndex = elementIndex;
						if (ItemClick != null)
						{
							ThumbnailListBox.HoverPosition clickPosition = GetListBoxHoverPosition(new System.Drawing.Point(e.X, e.Y), false);
							ScanToPDF.ScanToPDFPage page = ((ThumbnailListBoxItem)this.Items[elementIndex]).Page;
							ItemClick(this, new ListClickEventArgs(elementIndex, clickPosition.TopHalf, page, this.CheckedItems.Count, e, System.Drawing.Rectangle.Empty));
						}
					}
				}
			}

			if (itemNeedsRowReorder && this.AllowRowReorder)
			{
				this.positionOfItemUnderMouseToDrag = GetListBoxHoverPosition(new System.Drawing.Point(e.X, e.Y), false);
				if (this.positionOfItemUnderMouseToDrag.Valid)
				{
					// Remember the point where the mouse down occurred. 
					// The DragSize indicates the size that the mouse can move 
					// before a drag event should be started.                
					Size dragSize = System.Windows.Forms.SystemInformation.DragSize;

					// Create a rectangle using the DragSize, with the mouse position being
					// at the center of the rectangle.
					this.dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
																		e.Y - (dragSize.Height / 2)),
																		dragSize);

					if (this.dragCursor != null)
					{
						this.dragCursor.Dispose();
					}

					// 8 is the Ctrl bit of a drag key state, so holding Control at mouse-down
					// builds a Copy cursor in advance.
					System.Windows.Forms.DragDropEffects effect = GetDragEffect(this.controlPressed ? 8 : 0, System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move);
					this.dragCursor = GetDragCursor(effect);
					this.dragCursorEffect = effect;
					dragginginProgress = true;
				}
				else
				{
					// Reset the rectangle if the position is invalid
					this.dragBoxFromMouseDown = Rectangle.Empty;
				}
			}
		}



		/// <summary>
		/// While a left-button drag is pending, leaving the drag box rebuilds the cursor and calls
		/// DoDragDrop, which blocks until the drag ends. Any move without the button or without a
		/// pending drag clears the drop line and cursor and may show a tooltip.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{

			if ((this.dragginginProgress) && ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left))
			{
				// If the mouse moves outside the rectangle, start the drag.

				if (dragBoxFromMouseDown != Rectangle.Empty &&
					!dragBoxFromMouseDown.Contains(e.X, e.Y))
				{
					if (positionOfItemUnderMouseToDrag.Valid)
					{
						if (dragCursor != null)
						{
							this.dragCursor.Dispose();
						}

						System.Windows.Forms.DragDropEffects altAndOrCtrl = GetDragEffect(controlPressed ? 8 : 0, System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move);
						this.dragCursor = GetDragCursor(altAndOrCtrl);
						this.dragCursorEffect = altAndOrCtrl;
					}
					// Proceed with the drag and drop, passing in the list item.
					this.DoDragDrop(ThumbnailListBox.REORDER, System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move);

				}

				// With a drag box still recorded, a pointer outside the client area starts a drag
				// that offers no effect.
				if (dragBoxFromMouseDown != Rectangle.Empty)
				{
					if (!this.ClientRectangle.Contains(e.X, e.Y))
					{
						this.DoDragDrop(ThumbnailListBox.REORDER, System.Windows.Forms.DragDropEffects.None);
					}
				}
			}
			else
			{
				StopDragging();
				ResetTheCursor();
				if (DisplayToolTips && ShowToolTip != null)
				{
					DisplayToolTip(e);
				}
			}
			base.OnMouseMove(e);
		}



		/// <summary>
		/// Only the cursor is reset here; dragginginProgress stays set until the next mouse move
		/// calls StopDragging.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				ResetTheCursor();

			}
			base.OnMouseUp(e);
		}



		/// <summary>
		/// LastIndex is updated even when the handler declines, so the same item is not asked
		/// again. Moving over empty space does not reset it, so returning to the same item does not
		/// ask again either.
		/// </summary>
		private void DisplayToolTip(MouseEventArgs e)
		{
			int elementIndex = this.IndexFromPoint(e.X, e.Y);
			if ((elementIndex != -1) && (LastIndex != elementIndex))
			{
				// ToolTip of thumbnails
				ThumbnailListBoxItem item = (ThumbnailListBoxItem)Items[elementIndex];
				if (item != null)
				{
					ThumnailListBoxItemToolTipEventArgs args = new ThumnailListBoxItemToolTipEventArgs(elementIndex, item.Page, e);
					ShowToolTip(this, args);
					if (args.SetToolTip && args.ToolTip != null)
					{
						tp.SetToolTip(this, args.ToolTip);
					}
				}
				LastIndex = elementIndex;
			}
		}

		#endregion Events



		#region Drap and drop

		/// <summary>
		/// Raised after a reorder drop with a ThumbnailListBoxDragData holding the count, the drop
		/// index and the original indices.
		/// </summary>
		public event System.Windows.Forms.DragEventHandler ImageDragDrop;

		public bool AllowDropFile
		{
			get { return allowDropFile; }
			set
			{
				allowDropFile = value;
				this.AllowDrop = value || allowRowReorder;
			}
		}



		public bool AllowRowReorder
		{
			get { return allowRowReorder; }
			set
			{
				allowRowReorder = value;
				this.AllowDrop = value || allowDropFile;
			}
		}



		/// <summary>
		/// The divisor is half the item height, 60 for 120 px items. In a 600 px client the upper
		/// band is the top 10 px and the lower band starts at 590, so scrolling happens only right
		/// at the edges.
		/// </summary>
		private MovementDirection GetMovementDirection(HoverPosition pos)
		{
			// We want to scroll if the mouse point is outside of the thumbnail area
			int visibleItemCount = this.ItemHeight / 2;
			Rectangle upperThird = this.ClientRectangle;
			upperThird.Height = this.ClientRectangle.Height / visibleItemCount;
			Rectangle lowerThird = this.ClientRectangle;
			lowerThird.Y = this.ClientRectangle.Top + ((visibleItemCount - 1) * this.ClientRectangle.Height / visibleItemCount);
			if (upperThird.Contains(pos.ClientMousePoint))
			{
				return MovementDirection.Up;
			}
			else if (lowerThird.Contains(pos.ClientMousePoint))
			{
				return MovementDirection.Down;
			}
			return MovementDirection.StayPut;
		}



		/// <summary>
		/// Point.Empty is the request to clear: it stops and disposes the timer, so a real point at
		/// (0,0) is treated the same way. Other points are taken in client coordinates; the bar is
		/// drawn or erased and a copy of its position is returned.
		/// </summary>
		internal HoverPosition DrawHoverBar(System.Drawing.Point point, bool draw)
		{
			ThumbnailListBox.HoverPosition res = HoverPosition.Empty;
			if (point == System.Drawing.Point.Empty)
			{
				hoverPositionOfItemUnderMouse = null;
				if (hoverTimer != null)
				{
					hoverTimer.Stop();
					hoverTimer.Dispose();
				}
				hoverTimer = null;
			}
			else
			{
				using (Graphics g = this.CreateGraphics())
				{
					hoverPositionOfItemUnderMouse = GetListBoxHoverPosition(point, false);
					res = new HoverPosition(hoverPositionOfItemUnderMouse);

					DrawUndrawDropLine(g, hoverPositionOfItemUnderMouse, draw, false);
					if (draw)
					{
						if (hoverTimer == null)
						{
							hoverTimer = new System.Windows.Forms.Timer();
							hoverTimer.Interval = 650;
							// The timer is created only in the draw branch, so the captured draw
							// flag is true and every tick redraws the bar in its timed colours.
							hoverTimer.Tick += new EventHandler((sender, e) =>
							{
								if (hoverPositionOfItemUnderMouse != null)
								{
									using (Graphics g2 = this.CreateGraphics())
									{
										DrawUndrawDropLine(g2, hoverPositionOfItemUnderMouse, draw, true);
									}
								}
							});
						}
						hoverTimer.Start();
					}
					else
					{
						hoverTimer.Stop();
						hoverPositionOfItemUnderMouse = null;
					}
				}
			}
			return res;
		}



		/// <summary>
		/// Erases the old line only when the new one is on a different line, draws the new one and
		/// keeps a copy. Passing Empty erases the current line and draws nothing, because an
		/// invalid position is skipped.
		/// </summary>
		private void DrawDropLine(ThumbnailListBox.HoverPosition pos)
		{
			using (Graphics g = this.CreateGraphics())
			{
				if (m_DropPos.DifferentLine(pos))
				{
					DrawUndrawDropLine(g, m_DropPos, false, false);
				}
				DrawUndrawDropLine(g, pos, true, false);
				m_DropPos = new HoverPosition(pos);
			}
		}



		/// <summary>
		/// Draws along an item's top edge for the top half and its bottom edge otherwise, from the
		/// margin to the right edge, with an inward triangle at each end. Erasing paints the same
		/// shapes white.
		/// </summary>
		private void DrawUndrawDropLine(Graphics g, HoverPosition pos, bool draw, bool timed)
		{
			if (pos.Valid)
			{
				Rectangle r = this.GetItemRectangle(pos.Index);
				if (r != Rectangle.Empty)
				{
					Point p1 = pos.TopHalf ? new Point(r.Left + this.DrawBatchVisualisationMargin, r.Top) : new Point(r.Left + this.DrawBatchVisualisationMargin, r.Bottom);
					Point p2 = pos.TopHalf ? new Point(r.Right - 1, r.Top) : new Point(r.Right - 1, r.Bottom);

					System.Drawing.Pen borderPen = System.Drawing.Pens.Blue;
					negative = !negative;

					// Untimed draws are light blue either way; timed draws alternate between light
					// blue and light sea green as the static toggle flips.
					System.Drawing.Pen linePen = negative ? Pens.LightBlue : (timed ? Pens.LightSeaGreen : Pens.LightBlue);
					System.Drawing.Brush fillBrush = negative ? Brushes.LightBlue : (timed ? Brushes.LightSeaGreen : Brushes.LightBlue);

					g.DrawLine(draw ? linePen : System.Drawing.Pens.White, p1, p2);
					DrawTriangle(g, (draw ? borderPen : System.Drawing.Pens.White), draw ? fillBrush : System.Drawing.Brushes.White, p1, true);
					DrawTriangle(g, (draw ? borderPen : System.Drawing.Pens.White), draw ? fillBrush : System.Drawing.Brushes.White, p2, false);
				}
			}
		}



		/// <summary>
		/// Each triangle is 8 px tall and 10 px long, pointing right at the left end and left at
		/// the right end.
		/// </summary>
		private void DrawTriangle(Graphics g, System.Drawing.Pen linePen, System.Drawing.Brush fillBrush, System.Drawing.Point p, bool left)
		{
			Point[] triangleArray = 
			{
				new Point(p.X, p.Y - 4), 
				new Point(p.X + (left ? 10 : -10), p.Y), 
				new Point(p.X, p.Y + 4)
			};

			g.FillPolygon(fillBrush, triangleArray);
			g.DrawPolygon(linePen, triangleArray);
		}


		/// <summary>
		/// Sends WM_VSCROLL to the control's own handle, scrolling one line per call; because
		/// OnDragOver calls it repeatedly, the drag auto-scroll speed follows the DragOver rate.
		/// </summary>
		private void ScrollTo(MovementDirection movementDirection)
		{
			const int WM_VSCROLL = 0x0115;
			const int SB_LINEUP = 0;
			const int SB_LINEDOWN = 1;

			IntPtr scrollDirection = IntPtr.Zero;
			bool scroll = false;
			if (movementDirection == MovementDirection.Up)
			{
				scrollDirection = (IntPtr)SB_LINEUP;
				scroll = true;
			}
			else if (movementDirection == MovementDirection.Down)
			{
				scrollDirection = (IntPtr)SB_LINEDOWN;
				scroll = true;
			}
			if (scroll)
			{
				Win32Interop.User32.NativeMethods.SendMessage(Handle, WM_VSCROLL, scrollDirection, IntPtr.Zero);
			}
		}

		#region DragDrop events



		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			// Pending window messages are processed before the drop is handled.
			Application.DoEvents();
			if (
				drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) &&
				this.AllowDropFile)
			{
				string[] fileNames = (string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);

				this.StopDragging();

				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;

				if (FileDrop != null)
				{
					ThumbnailListBox.HoverPosition posisionOfItemUnderMouseToDrop = GetListBoxHoverPosition(new System.Drawing.Point(drgevent.X, drgevent.Y));
					// Files dropped in the bottom half of an item get that item's index plus one,
					// and files dropped outside any item get -1.
					int IndexOfitemUnderMouseToDrop = posisionOfItemUnderMouseToDrop.Valid ? posisionOfItemUnderMouseToDrop.DropIndex : -1;
					FileDrop(this, new FileDropEventArgs(IndexOfitemUnderMouseToDrop, fileNames));
				}

			}
			else
			{
				// With nothing checked, the single item under the mouse-down is dragged, so the
				// count is raised to 1.
				int numberOfItemsToDrag = 0;
				this.StopDragging();
				if (AllowRowReorder && (drgevent.Effect == System.Windows.Forms.DragDropEffects.Move || drgevent.Effect == System.Windows.Forms.DragDropEffects.Copy))
				{
					ThumbnailListBox.HoverPosition PositionOfitemUnderMouseToDrop = GetListBoxHoverPosition(new System.Drawing.Point(drgevent.X, drgevent.Y));
					numberOfItemsToDrag = this.CheckedItems.Count;
					if (numberOfItemsToDrag == 0) numberOfItemsToDrag = 1;

					if (PositionOfitemUnderMouseToDrop.Valid)
					{
						if (
							numberOfItemsToDrag == 1 &&
							!PositionOfitemUnderMouseToDrop.DifferentLine(positionOfItemUnderMouseToDrag) &&
							drgevent.Effect == System.Windows.Forms.DragDropEffects.Move
							)
						{
							// The same item is being moved to the same position, exit
							return;
						}

						// With no checked items, the Drag modes are used, which work on the drag
						// origin; otherwise Copy or Move work on the checked items. Move modes
						// have already rearranged Items when this returns, whereas Copy modes
						// leave Items untouched.
						int[] indices = CollectThumbnails(
											this.CheckedItems.Count == 0
												? (drgevent.Effect == DragDropEffects.Copy ? DragCopyMoveMode.DragCopy : DragCopyMoveMode.DragMove)
												: (drgevent.Effect == DragDropEffects.Copy ? DragCopyMoveMode.Copy : DragCopyMoveMode.Move),
											numberOfItemsToDrag,
											PositionOfitemUnderMouseToDrop
									);

						if (this.ImageDragDrop != null)
						{
							// DropIndex is computed from the hover position taken before Items
							// changed, and indices hold positions from before the move.
							IDataObject dataObject = new ThumbnailListBoxDragData(numberOfItemsToDrag, PositionOfitemUnderMouseToDrop.DropIndex, indices);
							this.ImageDragDrop(this, new System.Windows.Forms.DragEventArgs(dataObject, drgevent.KeyState, drgevent.X, drgevent.Y, drgevent.AllowedEffect, drgevent.Effect));
						}
						drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
						ResetTheCursor();
					}
				}
			}
		}



		/// <summary>
		/// Files always get Copy. A reorder needs AllowRowReorder, a drag in progress and string
		/// data; its effect then follows the key state. Any accepted effect draws the drop line and
		/// may auto-scroll.
		/// </summary>
		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{

			base.OnDragOver(drgevent);
			if (
				drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) &&
				this.AllowDropFile
				)
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
			else if (
				this.AllowRowReorder == false ||
				!dragginginProgress)
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
			}
			else if (!drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
			}
			else
			{
				drgevent.Effect = GetDragEffect(drgevent.KeyState, drgevent.AllowedEffect);
			}
			if (drgevent.Effect != System.Windows.Forms.DragDropEffects.None)
			{
				// Draw the feedback drop line - must move point to this components space
				ThumbnailListBox.HoverPosition hp = GetListBoxHoverPosition(new System.Drawing.Point(drgevent.X, drgevent.Y));
				DrawDropLine(hp);
				// Auto scroll?
				this.ScrollTo(GetMovementDirection(hp));
			}
		}



		/// <summary>
		/// DragLeave carries no coordinates, so the cursor position decides; the line is erased
		/// only when the pointer has really left the client area.
		/// </summary>
		protected override void OnDragLeave(System.EventArgs e)
		{
			System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);
			if (!this.ClientRectangle.Contains(p))
			{
				this.Cursor = System.Windows.Forms.Cursors.No;
				DrawDropLine(ThumbnailListBox.HoverPosition.Empty);
			}
			base.OnDragLeave(e);
		}



		protected override void OnQueryContinueDrag(System.Windows.Forms.QueryContinueDragEventArgs qcdevent)
		{
			if (qcdevent.EscapePressed)
			{
				qcdevent.Action = System.Windows.Forms.DragAction.Cancel;
				ResetTheCursor();
				StopDragging();
			}
			base.OnQueryContinueDrag(qcdevent);
		}



		/// <summary>
		/// dragginginProgress is set first even for external drags; the branches that reject the
		/// data clear it again through StopDragging.
		/// </summary>
		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			dragginginProgress = true;
			base.OnDragEnter(drgevent);
			if (
				drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) &&
				this.AllowDropFile
				)
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
			else if (!this.AllowRowReorder)
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
				StopDragging();
			}
			else if (!drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
				StopDragging();
			}
			else if (((string)drgevent.Data.GetData(ThumbnailListBox.REORDER.GetType())).CompareTo(ThumbnailListBox.REORDER) == 0)
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.Move;
			}
			else
			{
				StopDragging();
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
				// Do nothing, it's not allowed
			}
		}



		/// <summary>
		/// For Copy and Move the custom cursor is assigned to the control's Cursor property and
		/// rebuilt only when the effect changes; any other effect returns to the default cursors.
		/// </summary>
		protected override void OnGiveFeedback(System.Windows.Forms.GiveFeedbackEventArgs gfbevent)
		{
			if ((gfbevent.Effect == System.Windows.Forms.DragDropEffects.Move) || (gfbevent.Effect == System.Windows.Forms.DragDropEffects.Copy))
			{
				// We want to use our own cursor
				gfbevent.UseDefaultCursors = false;
				if (dragCursor == null || dragCursorEffect != gfbevent.Effect)
				{
					if (dragCursor != null) dragCursor.Dispose();
					dragCursor = GetDragCursor(gfbevent.Effect);
					dragCursorEffect = gfbevent.Effect;
				}
				if (dragCursor != null)
				{
					this.Cursor = dragCursor;
				}
			}
			else
			{
				gfbevent.UseDefaultCursors = true;
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			base.OnGiveFeedback(gfbevent);
		}



		/// <summary>
		/// Erases the drop line through DrawDropLine with an empty position, then clears the drag
		/// flag.
		/// </summary>
		private void StopDragging()
		{
			DrawDropLine(ThumbnailListBox.HoverPosition.Empty);
			dragginginProgress = false;
		}

		#endregion DragDrop events



		/// <summary>
		/// The image comes from the first checked item, or from the drag origin when nothing is
		/// checked. The cursor bitmap is the thumbnail plus 12 px wide and 35 px high. If building
		/// fails, for example because the origin index is -1, the exception is caught and the
		/// embedded DragPage.cur resource is used; this can still return null.
		/// </summary>
		private System.Windows.Forms.Cursor GetDragCursor(System.Windows.Forms.DragDropEffects dragDropEffect)
		{
			IntPtr res = IntPtr.Zero;
			int numberOfPages = this.CheckedItems.Count;
			try
			{
				int sourceItemIndex = -1;
				if (numberOfPages < 1)
				{
					sourceItemIndex = this.positionOfItemUnderMouseToDrag.Index;
				}
				else
				{
					sourceItemIndex = CheckedIndices[0];
				}
				Image thumbNail = ((ThumbnailListBoxItem)Items[sourceItemIndex]).Page.Thumbnail;
				if (thumbNail != null && thumbNail.Width > 0 && thumbNail.Height > 0)
				{
					Size gSize = new Size(thumbNail.Width + 12, thumbNail.Height + 35);
					using (System.Drawing.Bitmap cursor_bmp = new System.Drawing.Bitmap(gSize.Width, gSize.Height))
					{
						using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(cursor_bmp))
						{
							if (g != null)
							{
								DrawThumbBoxAndCursor(g, gSize, 0, thumbNail, numberOfPages, dragDropEffect);
								res = cursor_bmp.GetHicon();
							}
						}
					}
				}
			}
			catch { };

			System.Windows.Forms.Cursor dragCursor = null;
			try
			{
				if (res != IntPtr.Zero)
				{
					dragCursor = new System.Windows.Forms.Cursor(res);
				}
				else
				{
					using (System.IO.Stream cursorStream = Vallator.Core.ResourceHelper.LoadStream(this.GetType(), "Vallator.Gui.DragPage.cur"))
					{
						dragCursor = new System.Windows.Forms.Cursor(cursorStream);
					}
				}
			}
			catch { };
			return dragCursor;
		}



		/// <summary>
		/// Bit 8 of the key state is Ctrl. Key state 9 (left button plus Ctrl) with Copy allowed
		/// gives Copy; every other case gives Move, even when Move is not in allowedEffect.
		/// </summary>
		private System.Windows.Forms.DragDropEffects GetDragEffect(int keyState, System.Windows.Forms.DragDropEffects allowedEffect)
		{
			// Control for windows, alt for macs
			if (((keyState & 8) == 8) &&
				((allowedEffect & System.Windows.Forms.DragDropEffects.Copy) == System.Windows.Forms.DragDropEffects.Copy)
					)
			{
				return System.Windows.Forms.DragDropEffects.Copy;
			}
			else
			{
				return System.Windows.Forms.DragDropEffects.Move;
			}
		}



		/// <summary>
		/// Lays the cursor out with GetRectangles, using the thumbnail size as the bounds and the
		/// page count as the badge number. For several pages, three white frames step down by (2,4)
		/// from an extra first offset, and the image moves by (8,16) so it sits in the last frame.
		/// </summary>
		private void DrawThumbBoxAndCursor(System.Drawing.Graphics g, System.Drawing.Size gSize, int drawBatchVisualisationMargin, System.Drawing.Image thumbNail, int numberOfPages, System.Windows.Forms.DragDropEffects dragDropEffect)
		{
			Size bitmSize = thumbNail.Size;
			PositionRectangles posRects = new PositionRectangles();
			this.GetRectangles(g, this.Font, new Rectangle(new Point(0, 0), bitmSize), bitmSize, numberOfPages, drawBatchVisualisationMargin, posRects);

			// additional
			if (posRects.ImageFrameRect.X < 0) posRects.ImageFrameRect.X = 0;
			if (posRects.ImageFrameRect.Y < 0) posRects.ImageFrameRect.Y = 0;
			Rectangle moveRectangle = posRects.NumberRect;
			moveRectangle.Offset(10, 0);

			posRects.NumberRect.Y = (posRects.ImageRect.Height - posRects.NumberRect.Height) / 2;
			posRects.NumberRect.X = (posRects.ImageRect.Width - posRects.NumberRect.Width) / 2;

			int offsetX = 2;
			int offsetY = 4;
			// frame simulating subsequent pages
			if (numberOfPages > 1)
			{
				posRects.ImageFrameRect.Offset(offsetX, offsetY);
				for (int frame = 0; frame < 3; frame++)
				{
					posRects.ImageFrameRect.Offset(offsetX, offsetY);
					g.FillRectangle(System.Drawing.Brushes.White, posRects.ImageFrameRect);
					g.DrawRectangle(System.Drawing.Pens.SlateGray, posRects.ImageFrameRect);
				}

				posRects.ImageRect.Offset(offsetX * 4, offsetY * 4);
				posRects.NumberRect.Offset(10, 0);
				moveRectangle.Offset(10, 15);
			}

			if (thumbNail != null)
			{
				g.DrawImage(thumbNail, posRects.ImageRect, 0, 0, thumbNail.Width, thumbNail.Height, GraphicsUnit.Pixel);
			}
			g.DrawRectangle(System.Drawing.Pens.SlateGray, posRects.ImageFrameRect);

			//Draw final cursor
			System.Windows.Forms.Cursors.Arrow.Draw(g, new System.Drawing.Rectangle(new Point(gSize.Width / 2, gSize.Height / 2), gSize));
			if (dragDropEffect == System.Windows.Forms.DragDropEffects.Copy)
			{
				using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 30, System.Drawing.FontStyle.Bold))
				{
					g.DrawString("+", font, System.Drawing.Brushes.Blue, new Point((2 * bitmSize.Width) / 3, (2 * bitmSize.Height) / 3));
				}
			}

			if (numberOfPages > 1)
			{
				DrawRoundRect(g, System.Drawing.Pens.Gray, System.Drawing.Brushes.Blue, posRects.NumberRect, 5);

				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					g.DrawString(numberOfPages.ToString(), this.Font, System.Drawing.Brushes.White, posRects.NumberRect, format);
				}
			}

			// draw move rectangle
			using (System.Drawing.Bitmap moveCursorBitmap = Vallator.Core.ResourceHelper.LoadBitmap(this.GetType(), "Vallator.Gui.Move.bmp", true, new Point(1, 1)))
			{
				if (moveCursorBitmap != null)
				{
					g.DrawImage(moveCursorBitmap, moveRectangle, 0, 0, moveCursorBitmap.Width, moveCursorBitmap.Height, System.Drawing.GraphicsUnit.Pixel);
				}
			}
		}



		/// <summary>
		/// The radius is passed as the arc's bounding size, so each corner is an arc of a
		/// radius-by-radius box. For example, a value of 5 gives corners about 2.5 px in radius,
		/// drawn clockwise from the top edge.
		/// </summary>
		private void DrawRoundRect(Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, Rectangle rect, int radius)
		{
			using (GraphicsPath gpRectangle = new GraphicsPath())
			{
				gpRectangle.AddLine(rect.X + radius, rect.Y, rect.X + (rect.Width - radius), rect.Y);
				gpRectangle.AddArc(rect.X + (rect.Width - radius), rect.Y, radius, radius, 270, 90);
				gpRectangle.AddLine(rect.X + rect.Width, rect.Y + radius, rect.X + rect.Width, rect.Y + (rect.Height - radius));
				gpRectangle.AddArc(rect.X + (rect.Width - radius), rect.Y + (rect.Height - radius), radius, radius, 0, 90);
				gpRectangle.AddLine(rect.X + (rect.Width - radius), rect.Y + rect.Height, rect.X + radius, rect.Y + rect.Height);
				gpRectangle.AddArc(rect.X, rect.Y + (rect.Height - radius), radius, radius, 90, 90);
				gpRectangle.AddLine(rect.X, rect.Y + (rect.Height - radius), rect.X, rect.Y + radius);
				gpRectangle.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
				gpRectangle.CloseFigure();

				if (brush != null)
				{
					g.FillPath(brush, gpRectangle);
				}

				g.DrawPath(pen, gpRectangle);
			}
		}



		/// <summary>
		/// Returns the original indices of the dragged items. Copy modes only collect indices. Move
		/// modes also rearrange Items, but when every item is dragged nothing moves and null is
		/// returned.
		/// </summary>
		internal int[] CollectThumbnails(DragCopyMoveMode mode, int numberOfItemsToDrag, ThumbnailListBox.HoverPosition positionOfItemUnderMouseToDrop)
		{
			int[] indices = null;
			switch (mode)
			{
				case DragCopyMoveMode.Copy:
					indices = new int[numberOfItemsToDrag];
					this.CheckedIndices.CopyTo(indices, 0);
					break;
				case DragCopyMoveMode.DragCopy:
					if (numberOfItemsToDrag == this.Items.Count)
					{
						indices = new int[numberOfItemsToDrag];
						for (int i = 0; i < Items.Count; i++)
						{
							indices[i] = i;
						}
					}
					else if (numberOfItemsToDrag < 2)
					{
						indices = new int[1] { positionOfItemUnderMouseToDrag.Index };
					}
					else
					{
						indices = new int[numberOfItemsToDrag];
						int j = 0;
						for (int i = 0; i < this.Items.Count; i++)
						{
							if (this.GetItemChecked(i))
							{
								indices[j] = i;
								j++;
							}
						}
					}

					break;
				case DragCopyMoveMode.DragMove:
				case DragCopyMoveMode.Move:
					// Remove all the elements from their current position
					if (numberOfItemsToDrag != this.Items.Count)
					{
						if ((numberOfItemsToDrag < 2) && mode == DragCopyMoveMode.DragMove)
						{
							indices = new int[1] { positionOfItemUnderMouseToDrag.Index };
							MoveOneListBoxItem(positionOfItemUnderMouseToDrag.Index, positionOfItemUnderMouseToDrop);
						}
						else
						{
							// For example, with items 0 to 5, items 1 and 3 checked and drop index
							// 5: removing both lowers the index to 3, and inserting gives
							// 0,2,4,1,3,5, so the moved pair lands just before item 5.
							int indexOfItemUnderMouseToDrop = positionOfItemUnderMouseToDrop.DropIndex;
							indices = new int[numberOfItemsToDrag];
							object[] items = new object[numberOfItemsToDrag];
							int index = 0;
							for (int i = 0; i < this.Items.Count; i++)
							{
								if (this.GetItemChecked(i))
								{
									indices[index] = i;
									items[index] = this.Items[i];
									index++;
								}
							}
							int pos = 0;
							// Removed items take their check with them, so the loop stops once no
							// checked item remains; the drop index is lowered for each removal
							// before it.
							while (this.CheckedItems.Count > 0 && pos < Items.Count)
							{
								if (this.GetItemChecked(pos))
								{
									Items.RemoveAt(pos);
									// The remove at beforehand caused the insert
									// point to shift, lets compensate
									if (indexOfItemUnderMouseToDrop > pos)
									{
										indexOfItemUnderMouseToDrop--;
									}
								}
								else
								{
									pos++;
								}
							}
							// Clamping keeps the insertion point at 0 or above.
							if (indexOfItemUnderMouseToDrop < 0)
							{
								indexOfItemUnderMouseToDrop = 0;
							}

							int index1 = indexOfItemUnderMouseToDrop;
							// Now insert them into the new position
							if (indexOfItemUnderMouseToDrop >= this.Items.Count)
							{
								// Insert at the ende
								this.Items.AddRange(items);
							}
							else
							{
								foreach (object item in items)
								{
									try
									{
										// A failed insert is skipped, but the insertion index
										// still advances so the remaining items keep their order.
										this.Items.Insert(indexOfItemUnderMouseToDrop, item);
									}
									catch { };
									indexOfItemUnderMouseToDrop++;
								}
							}
							// Select the objects that were in such a position
							for (int i = 0; i < numberOfItemsToDrag; i++)
							{
								if (index1 + i < this.Items.Count)
								{
									this.SetItemChecked((index1 + i), true);
								}
							}
						}
					}
					break;
			}
			return indices;
		}



		/// <summary>
		/// Converts the hover target into the index after removal. For example, moving item 1 onto
		/// item 4's bottom half gives 4, which is just after the old item 4; onto its top half
		/// gives 3, which is just before it. Focus follows the moved item.
		/// </summary>
		private void MoveOneListBoxItem(int fromIndex, HoverPosition toH)
		{
			int toIndex = toH.Index;
			// Take into account that the indices shift
			// in both situations
			if (fromIndex > toH.Index)
			{
				// Remove First, then insert
				if (!toH.TopHalf)
				{
					// Just set the position
					toIndex++;
				}
			}
			else if (fromIndex < toH.Index)	// Greater than
			{
				// Insert first, then remove
				if (toH.TopHalf)
				{
					// Take into account that it just
					// added an extra one
					toIndex--;
				}
			}
			object movedObject = this.Items[fromIndex];
			this.Items.RemoveAt(fromIndex);
			this.Items.Insert(toIndex, movedObject);
			this.FocusIndex = toIndex;
		}

		#endregion Drap and drop



		/// <summary>
		/// The current maximum thumbnail size is handed to the item; the item is not added to
		/// Items.
		/// </summary>
		public ThumbnailListBoxItem CreateItem(ScanToPDFPage page)
		{
			return new ThumbnailListBoxItem(page, this.MaximumThumbNailSize);
		}



		/// <summary>
		/// Returns null outside the range instead of throwing; an in-range item of another type
		/// still fails the cast.
		/// </summary>
		public ThumbnailListBoxItem this[int index]
		{
			get
			{
				if (index >= 0 && index < this.Items.Count)
				{
					return (ThumbnailListBoxItem)this.Items[index];
				}
				else
				{
					return null;
				}
			}
		}



		/// <summary>
		/// Bubble-sorts Items into the document's page order. Each pass swaps adjacent items whose
		/// document index is out of order, and passes repeat until one makes no swap. For example,
		/// the order C,A,B becomes A,C,B, then A,B,C, and a third pass confirms it. Progress
		/// restarts from 1 on each pass.
		/// </summary>
		internal void ReloadThumbnails(ScanToPDFDocument doc, System.EventHandler<ScanToPDF.Plugin.PDFProgressEventArgs> progressHandler, ScanToPDF.Plugin.PDFProgressEventArgs e)
		{
			if (doc == null || doc.Count == 0)
			{
				return;
			}

			this.SuspendLayout();
			// Order thumbnails panel
			if (this.Items.Count > 1)
			{
				// Progress indicator
				if (progressHandler != null)
				{
					e.minValue = 0;
					e.maxValue = this.Items.Count;
					e.currentValue = 0;
					e.Action = (PDFProgressEventArgs.ActionType.ReOrderingPages);
					progressHandler(this, e);
				}

				bool anotherPass = false;
				do
				{
					int i = this.Items.Count - 1;
					anotherPass = false;
					for (; i > 0; i--)
					{
						// Progress indicator
						if (progressHandler != null)
						{
							e.currentValue = this.Items.Count - i;
							e.Action = (PDFProgressEventArgs.ActionType.UpdateProgressBar);
							progressHandler(this, e);
						}

						bool move = false;
						int id1 = doc.IndexOf(this[i].Page);
						int id2 = doc.IndexOf(this[i - 1].Page);
						if (id1 < id2)
						{
							move = true;
						}
						if (move)
						{
							// Swap positions
							object elt = this.Items[i];
							this.Items[i] = this.Items[i - 1];
							this.Items[i - 1] = elt;
							anotherPass = true;
						}
					}
				}
				while (anotherPass);
			}
			this.ResumeLayout();
		}


		#endregion Methods



		/// <summary>
		/// A class, so GetRectangles can fill the caller's instance; its Rectangle members are
		/// fields, so Offset and Inflate change them in place.
		/// </summary>
		private class PositionRectangles
		{
			#region Constructors (1)

			public PositionRectangles()
			{
			}

			#endregion Constructors



			public Rectangle ImageFrameRect = new Rectangle();
			public Rectangle ImageFocusRect = new Rectangle();
			public Rectangle ImageRect = new Rectangle();
			public Rectangle NumberRect = new Rectangle();
			public Rectangle CheckRect = new Rectangle();
			public Rectangle MarkerRect = new Rectangle();
		}



		/// <summary>
		/// A reference type, so stored positions such as m_DropPos and the DrawHoverBar result are
		/// copied with the copy constructor instead of being shared.
		/// </summary>
		public class HoverPosition
		{
			#region Fields (4)

			internal int Index = -1;
			internal bool TopHalf = false;
			internal Point ClientMousePoint = Point.Empty;
			internal Rectangle ClientRect = Rectangle.Empty;

			#endregion Fields



			#region Constructors (3)

			public HoverPosition()
			{
			}



			public HoverPosition(HoverPosition b)
			{
				this.Index = b.Index;
				this.TopHalf = b.TopHalf;
				this.ClientMousePoint = b.ClientMousePoint;
				this.ClientRect = b.ClientRect;
			}

			#endregion Constructors



			#region Properties (3)

			/// <summary>
			/// Each call returns a new instance, so checks use Valid or DifferentLine rather than
			/// comparing references.
			/// </summary>
			public static HoverPosition Empty
			{
				get { return new HoverPosition(); }
			}



			public bool Valid
			{
				get { return this.Index != -1; }
			}



			/// <summary>
			/// The index to insert before: index 3 in its bottom half gives 4, and in its top half
			/// gives 3.
			/// </summary>
			public int DropIndex
			{
				get
				{
					int rowMoveToIndex = this.Index;
					if (!this.TopHalf) rowMoveToIndex = rowMoveToIndex + 1;
					return rowMoveToIndex;
				}
			}

			#endregion Properties



			#region Methods (4)


			public override bool Equals(object obj)
			{
				if (obj == null) return false;
				ThumbnailListBox.HoverPosition final_b = obj as ThumbnailListBox.HoverPosition;
				if (final_b == null) return false;
				return this.Equality(ref final_b);
			}



			public bool Equals(HoverPosition b)
			{
				if (b == null) return false;
				return this.Equality(ref b);
			}



			/// <summary>
			/// Hashing only ClientRect agrees with Equality, because equal positions always have
			/// equal rectangles.
			/// </summary>
			public override int GetHashCode()
			{
				return this.ClientRect.GetHashCode();
			}



			/// <summary>
			/// Compares all four fields, including the exact mouse point.
			/// </summary>
			private bool Equality(ref HoverPosition b)
			{
				return ((this.Index == b.Index) && (this.TopHalf == b.TopHalf) && (this.ClientMousePoint == b.ClientMousePoint) && (this.ClientRect == b.ClientRect));
			}



			/// <summary>
			/// Ignores the mouse point and rectangle, so moving within one half of an item counts
			/// as the same line; this avoids redrawing and detects drops onto the drag's own line.
			/// </summary>
			public bool DifferentLine(HoverPosition pos)
			{
				return pos.Index != this.Index || pos.TopHalf != this.TopHalf;
			}



			/// <summary>
			/// Used to display the index and top/bottom as a string (i.e for debugging)
			/// </summary>
			/// <returns>A string representation of the object.</returns>
			public override string ToString()
			{
				return string.Format("Index = {0}, TopHalf={1}, Valid={2}, ClientMousePoint={3}, ClientRectIndex={4}", this.Index, this.TopHalf, this.Valid, this.ClientMousePoint, this.ClientRect);
			}

			#endregion Methods
		}
	}
}
