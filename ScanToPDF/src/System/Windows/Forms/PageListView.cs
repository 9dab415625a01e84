/*
 * Shows scanned pages as owner-drawn thumbnails in a grouped large-icon list, one group per
 * document, each item's Tag holding its ScanToPDF.ScanToPDFPage. An item's Checked flag is the
 * selection, read by drawing, clicks, Space and the drag code, while FocusIndex tracks keyboard
 * focus separately. A left mouse down on an item arms a drag; leaving the
 * SystemInformation.DragSize box starts DoDragDrop with the REORDER string, which OnDragEnter,
 * OnDragOver and OnDragDrop accept, marking the drop line and then reordering through
 * CollectThumbnails. File drops, clicks, check changes, tooltips and reorders reach the owner
 * through delegate fields and the ImageDragDrop event.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms.VisualStyles;
using Vallator.Core.Localisation;

namespace System.Windows.Forms
{
    /// <summary>
    /// Every item is expected to carry a ScanToPDF.ScanToPDFPage in its Tag: drawing, clicks,
    /// tooltips and the drag cursor cast Tag directly, so items added other than through AddItem
    /// must set it too.
    /// </summary>
    public class PageListView:    ListViewExtended,
                                  ILocalisable
    {
        public const int NoMatches = -1;
        internal const DragDropEffects AllowedDragDropEffect = DragDropEffects.Copy | DragDropEffects.Move;

        #region Page Constants
        /// <summary>
        /// Pixel sizes used by GetRectangles: the height reserved below each thumbnail is (1 + 3) *
        /// 2 + 2 = 10 pixels plus the number badge height.
        /// </summary>
        const short imageFrameThickness = 1;
        const short imageFrameShadowThickness = 3;
        const short numberFrameImageInterGap = 2;
        #endregion

        #region Page Static variable
        /// <summary>
        /// Static, so one marker bitmap is shared by every PageListView; while it is null, excluded
        /// pages get a red "X" drawn in the item font instead.
        /// </summary>
        public static Bitmap ExcludedPageMarker { get; set; } = null;
        /// <summary>
        /// When true, pages whose IsBlank flag is set are also drawn with the excluded-page marker;
        /// it only changes drawing, not which items exist.
        /// </summary>
        public bool RemoveBlankPages { get; set; } = false;
        #endregion

        #region Page Variable
        /// <summary>
        /// Set only when the last key down was the Ctrl key itself, because OnKeyDown clears it for
        /// every other key; OnMouseDown and OnMouseMove use it to draw the initial drag cursor as
        /// Copy instead of Move.
        /// </summary>
        private bool controlPressed;
        /// <summary>
        /// Custom drag cursor built by GetDragCursor, with dragCursorEffect recording the effect it
        /// was drawn for; the old cursor is disposed before each replacement and by ResetTheCursor,
        /// and OnGiveFeedback rebuilds it only when the effect changes.
        /// </summary>
        private Cursor dragCursor;
        private DragDropEffects dragCursorEffect;
        /// <summary>
        /// Armed by OnMouseDown on an item and by OnDragEnter, cleared by StopDragging; OnMouseMove
        /// starts a drag and OnDragOver accepts a reorder only while it is set.
        /// </summary>
        private bool dragginginProgress;
        private bool allowDropFile;
        /// <summary>
        /// Text payload of this control's own drags; OnDragEnter treats incoming string data equal
        /// to it as a reorder.
        /// </summary>
        const string REORDER = "Reorder";
        /// <summary>
        /// Index of the item ShowToolTip was last raised for, so moving around within one item
        /// raises it only once.
        /// </summary>
        private int LastIndex = -1;
        private string documentCaption;
        /// <summary>
        /// Area from the top of the last item down to the client bottom, recomputed whenever the
        /// last item is drawn.
        /// </summary>
        private Rectangle blankSpace = Rectangle.Empty;
        /// <summary>
        /// Backing field of FocusIndex; -1 means no item has focus.
        /// </summary>
        private int _FocusIndex = -1;
        /// <summary>
        /// Hover position captured at the mouse down that armed a drag; it names the dragged item
        /// when nothing is checked, and OnDragDrop compares it with the drop position to skip a
        /// single move back onto the same spot.
        /// </summary>
        private HoverPosition positionOfItemUnderMouseToDrag = HoverPosition.Empty;
        /// <summary>
        /// Box of SystemInformation.DragSize centred on the mouse-down point; a drag starts once
        /// the mouse leaves it, and Rectangle.Empty means no drag is pending.
        /// </summary>
        Rectangle dragBoxFromMouseDown = Rectangle.Empty;
        private ToolTip tp = new ToolTip();
        /// <summary>
        /// Used only by DrawHoverBar: the position its timer keeps redrawing, and the timer itself,
        /// which is created once and then restarted.
        /// </summary>
        private HoverPosition hoverPositionOfItemUnderMouse;
        private Timer hoverTimer;
        /// <summary>
        /// Static and flipped on every DrawUndrawDropLine call across all instances, so successive
        /// timed redraws alternate between two fill colours.
        /// </summary>
        static bool negative = false;
        private bool allowRowReorder = true;
        /// <summary>
        /// Last drop line drawn by DrawDropLine, kept so it can be erased before a line is drawn
        /// somewhere else.
        /// </summary>
        private HoverPosition m_DropPos = HoverPosition.Empty;

        /// <summary>
        /// Plain delegate fields rather than events: owners assign or combine handlers directly,
        /// and each is raised only after a null check.
        /// </summary>
        public EventHandler FocusIndexChanged;
        public EventHandler<Vallator.Gui.ThumbnailListBox.ListClickEventArgs> ItemClick;
        public EventHandler<ItemCheckEventArgs> ItemCheckChanged;
        public EventHandler<ScanToPDF.Plugin.FileDropEventArgs> FileDrop;
        public EventHandler<Vallator.Gui.ThumbnailListBox.ThumnailListBoxItemToolTipEventArgs> ShowToolTip;


        public DelegateItemResfresh delegateThumbnail;

        /// <summary>
        /// Whether to display tooltips or not
        /// </summary>
        public bool DisplayToolTips {get; set; } = false;
        #endregion

        #region Initialisation
        /// <summary>
        /// Sets up an owner-drawn large-icon view with groups and one auto-sized column. The image
        /// list holds no images; its ImageSize of PageSize (60 x 100) gives the large-icon view its
        /// icon size.
        /// </summary>
        public PageListView()
            : base()
        {
            // Setup report appearance
            View = System.Windows.Forms.View.LargeIcon;
            HeaderStyle = ColumnHeaderStyle.None;
            ShowGroups = true;
            OwnerDraw = true;
            ColumnHeader column = new ColumnHeader();
            column.Text = "Title";
            column.Width = -1; // auto size
            Columns.Add(column);

            ImageList il = new ImageList();
            il.ImageSize = PageSize;
            LargeImageList = il;

            // documentCaption is always null here, so it becomes empty; groups created by AddItem
            // before LoadLanguageDependentResources runs get an empty header, since string.Format
            // of an empty format yields an empty string whatever the number.
            if (String.IsNullOrEmpty(documentCaption))
            {
                documentCaption = string.Empty;
            }
        }

        /// <summary>
        /// Builds a composite format whose {0} AddItem fills with the 1-based group number, giving
        /// the localised document name followed by 2 for the second group. Only groups created
        /// afterwards use it; existing group headers are not rewritten.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            documentCaption = localiser.ResourceString("Standard.DocumentName") + " {0}";
        }
        #endregion

        #region Page Pointsize properties
        /// <summary>
        /// Read-only views of the layout constants used by GetRectangles.
        /// </summary>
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
        #endregion

        #region Page OnDraw
        /// <summary>
        /// Fixed item image size; it is also the basis of the scroll strips in ScrollTo.
        /// </summary>
        private Size PageSize
        {
            get
            {
                Size b = new Size(60, 100);
                return b;
            }
        }

        /// <summary>
        /// The item is painted completely by DrawPageListViewItem; DrawDefault is set false before
        /// calling the base so the default item rendering is not drawn over it.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            this.DrawPageListViewItem(e, false);
            e.DrawDefault = false;
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Paints one page: thumbnail, excluded marker, frame, number badge and check box, laid out
        /// by GetRectangles. Indexes outside Items are ignored, so redraw requests that arrive
        /// after items were removed do nothing.
        /// </summary>
        private void DrawPageListViewItem(DrawListViewItemEventArgs pe, bool clearBackGround)
        {
            if (pe.ItemIndex >= 0 && pe.ItemIndex < this.Items.Count)
            {
                ScanToPDF.ScanToPDFPage imageObject = (ScanToPDF.ScanToPDFPage)pe.Item.Tag;

                Image thumbNail = imageObject.Thumbnail;
                Size thumbNailSize = Size.Empty;
                if (thumbNail != null) 
                    thumbNailSize = thumbNail.Size;

                int focusedIndex = -1;
                if (FocusedItem != null)
                    focusedIndex = FocusedItem.Index;

            // Work out the position of the item in its containing group, not the whole list view
            int groupItemPosition = pe.ItemIndex + 1;
                // Numbering restarts in every group: the third page of the second document shows
                // 3, not its overall index plus one; an item without a group falls back to its
                // list index plus one.
                if (pe.Item.Group != null)
            groupItemPosition = pe.Item.Group.Items.IndexOf(pe.Item) + 1;

            bool focused = pe.ItemIndex == focusedIndex;

                // Checked is the selection; the hovered flag below just copies it, so the frame
                // and badge highlight checked pages.
                bool selected = pe.Item.Checked;

                bool hovered = selected;

                // obtain the ImageFrameRectangle and FocusTangle and ImageRect
                // for drawing
                PositionRectangles posRects = new PositionRectangles();
                // Fills posRects in place; the badge is measured for groupItemPosition, so it
                // widens as the number gains digits.
                GetRectangles(pe.Graphics, pe.Item.Font, pe.Bounds, thumbNailSize, groupItemPosition, 0, posRects);

                //if the item is to be redrawn, drawn the whole rectange
                if (clearBackGround) DrawBlank(pe);


                //#################  Now start the drawing process

                if (posRects.ImageRect != Rectangle.Empty && thumbNail != null)
                {
                    // The whole thumbnail is drawn into ImageRect, which has the thumbnail's own
                    // size, so it is copied unscaled.
                    pe.Graphics.DrawImage(thumbNail, posRects.ImageRect, 0, 0, imageObject.Thumbnail.Width, imageObject.Thumbnail.Height, GraphicsUnit.Pixel);
                    bool thePageIsBlank = false;
                    if (RemoveBlankPages) thePageIsBlank = imageObject.IsBlank;
                    // A page gets the marker when it is excluded from the output, or when
                    // RemoveBlankPages is on and the page reports IsBlank.
                    if (!imageObject.IncludeInOutputDocument || thePageIsBlank)
                    {
                        if (ExcludedPageMarker != null)
                            pe.Graphics.DrawImage(ExcludedPageMarker, posRects.MarkerRect.Location);
                        else
                            pe.Graphics.DrawString("X", pe.Item.Font, Brushes.Red, posRects.MarkerRect.Location);
                    }
                }

                // Frame colour and focus rectangle depend on focus and on the checked state passed
                // as hovered.
                DrawFrameFocusAndShadow(pe, posRects.ImageFrameRect, posRects.ImageFocusRect, focused, hovered);

                DrawNumberAndFrameImplementation(pe, posRects.NumberRect, groupItemPosition, focused, hovered);

                // Check if this is the last item in the list (for drawing the blank space at the bottom of the list view control)
                if (pe.ItemIndex == this.Items.Count - 1)
                    blankSpace = new Rectangle(0, pe.Bounds.Top, this.ClientSize.Width, this.ClientSize.Height - pe.Bounds.Top);


                // The check box is drawn by CheckBoxRenderer at CheckRect, which OnMouseDown
                // recomputes with GetCheckRectangle for its hit test.
                CheckBoxState p = selected ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                CheckBoxRenderer.DrawCheckBox(pe.Graphics, posRects.CheckRect.Location, p);
            }
        }

        /// <summary>
        /// Mutable holder so GetRectangles can return six rectangles at once; the members are
        /// public Rectangle fields, so callers can Offset or Inflate them in place.
        /// </summary>
        private class PositionRectangles
        {
            public Rectangle ImageFrameRect;
            public Rectangle ImageFocusRect;
            public Rectangle ImageRect;
            public Rectangle NumberRect;
            public Rectangle CheckRect;
            public Rectangle MarkerRect;

            // Constructor.
            public PositionRectangles()
            {
            }
        }
        /// <summary>
        /// Centres the thumbnail in the item bounds and places the badge, check box and marker
        /// around it. Example with bounds (0, 0, 100, 150), thumbnail 60 x 80, badge 20 x 15 and
        /// margin 0: the block height is 80 + 8 + 2 + 15 = 105, extra = 40 and extra2 = 45, so
        /// ImageRect starts at (20, 4 + 22 = 26); the badge goes to (40, 106 + 2 - 1 = 107), the
        /// check box to (75, 130) and the marker to (20, 128).
        /// </summary>
        private void GetRectangles(Graphics g, Font f,
            Rectangle bounds,
            Size thumbNailSize, int imageNumber, int drawBatchVisualisationMargin, PositionRectangles posRects)
        {
            Size numberSize = NumberFrameSize(g, f, imageNumber).ToSize();

            Rectangle AllImageRect = new Rectangle(bounds.Location, thumbNailSize);
            posRects.ImageRect = AllImageRect;

            // Adds frame and shadow on both sides, the gap and the badge height to the thumbnail
            // height to get the block that is centred vertically.
            AllImageRect.Height += (ImageFrameThickness + ImageFrameShadowThickness) * 2 
                + NumberFrameImageInterGap
                + numberSize.Height;
            
            // Leftover space is clamped at zero, so a thumbnail larger than its item stays pinned
            // at the top-left instead of being shifted by a negative half.
            int extra = bounds.Width - AllImageRect.Width - drawBatchVisualisationMargin;
            if (extra < 0) extra = 0;

            int extra2 = bounds.Height - AllImageRect.Height;
            if (extra2 < 0) extra2 = 0;

            // Half the horizontal leftover plus the margin centres the block across; downwards it
            // moves by frame plus shadow (4 pixels) and half the vertical leftover.
            AllImageRect.Offset(
                extra / 2 + drawBatchVisualisationMargin,
                ImageFrameThickness + ImageFrameShadowThickness + extra2 / 2);

            posRects.ImageRect.Location = AllImageRect.Location;

            posRects.ImageFocusRect = posRects.ImageRect;
            // The focus rectangle lies one pixel inside the image on each side.
            posRects.ImageFocusRect.Inflate(-1, -1);

            // The frame coincides with the image rectangle.
            posRects.ImageFrameRect = posRects.ImageRect;

            int nfExtraWidth = posRects.ImageFrameRect.Width - numberSize.Width;
            if (nfExtraWidth < 0) nfExtraWidth = 0;

            // The badge is centred under the frame and starts 1 pixel below its bottom (gap 2
            // minus 1).
            posRects.NumberRect = new Rectangle(new Point(posRects.ImageFrameRect.Left
                + nfExtraWidth / 2, posRects.ImageFrameRect.Bottom
                + NumberFrameImageInterGap
                - 1), numberSize);
            posRects.CheckRect = this.GetCheckRectangle(bounds, drawBatchVisualisationMargin);

            // The marker box sits 30 pixels left of the item centre and 22 above its bottom, moved
            // 25 pixels right when a margin is in use.
            var thumbNailLocation = new Point(bounds.Left + bounds.Width / 2
                - 30 + (drawBatchVisualisationMargin > 0 ? 25 : 0),
                bounds.Bottom - 22);
            posRects.MarkerRect = new Rectangle(thumbNailLocation, new Size(20, 20));
        }
        /// <summary>
        /// Shared by drawing and by the OnMouseDown hit test so both use the same box: 20 x 20, its
        /// left edge 25 pixels right of the item centre (50 with a margin) and its top 20 pixels
        /// above the item bottom.
        /// </summary>
        private Rectangle GetCheckRectangle(Rectangle bounds, int drawBatchVisualisationMargin)
        {
            Point checkBoxLocation = new Point(bounds.Left + bounds.Width / 2
                + 25 + (drawBatchVisualisationMargin > 0 ? 25 : 0),
                bounds.Bottom - 20);
            return new Rectangle(checkBoxLocation, new Size(20, 20));
        }

        private void DrawBlank(DrawListViewItemEventArgs pe)
        {
            pe.Graphics.FillRectangle(Brushes.White, pe.Bounds);
        }

        /// <summary>
        /// Draws the CornflowerBlue focus rectangle when focused and the frame in a colour chosen
        /// from the flags; the selected parameter receives the checked state.
        /// </summary>
        private void DrawFrameFocusAndShadow(
            DrawListViewItemEventArgs pe,
            Rectangle imageFrameRectangle,
            Rectangle imageFocusRectangle,
            bool focused,
            bool selected)
        {
            // Draw the rectangle around the image (Frame)
            if (imageFrameRectangle != Rectangle.Empty)
            {
                // Draw the focus image
                if (focused)
                    pe.Graphics.DrawRectangle(Pens.CornflowerBlue, imageFocusRectangle);

                // Checked wins over focus: DarkBlue for checked, Black for focused only, DarkGray
                // otherwise.
                Color imageFrameColor = selected ? Color.DarkBlue : focused ? Color.Black : Color.DarkGray;
                using (Pen p = new Pen(imageFrameColor, (float)ImageFrameThickness))
                {
                    pe.Graphics.DrawRectangle(p, imageFrameRectangle);
                }
            }
        }

        /// <summary>
        /// Paints the number badge. The fill checks focus first and the border checks the selection
        /// first, so a focused, checked page gets a CornflowerBlue fill, a Blue border and white
        /// digits. Any drawing exception is swallowed so the rest of the item still paints.
        /// </summary>
        private void DrawNumberAndFrameImplementation(DrawListViewItemEventArgs pe, Rectangle numberRectangle, int imageNumber, bool focused, bool selected)
        {
            if (numberRectangle != Rectangle.Empty)
            {
                try
                {
                    Brush backBrush = focused ? Brushes.CornflowerBlue : selected ? Brushes.DarkBlue : Brushes.Gainsboro;
                    pe.Graphics.FillRectangle(backBrush, numberRectangle);
                    Pen pen = selected ? Pens.Blue : focused ? Pens.Black : Pens.SlateGray;
                    pe.Graphics.DrawRectangle(pen, numberRectangle);

                    Brush foreBrush = focused | selected ? Brushes.White : Brushes.SlateGray;
                    using (var sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        try
                        {
                            pe.Graphics.DrawString(imageNumber.ToString(), pe.Item.Font, foreBrush, numberRectangle, sf);
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }
        #region DrawPosition and interation
        /// <summary>
        /// Read only by NumberFrameHeight, which reports 0 while this is false.
        /// </summary>
        public bool DrawImagePosition { get; set; } = false;

        /// <summary>
        /// Horizontal offset used by the check-box hit test and the drop line; DrawPageListViewItem
        /// passes 0 to GetRectangles instead.
        /// </summary>
        public int DrawBatchVisualisationMargin { get; set; } = 0;

        /// <summary>
        /// Height of a badge measured for "00" in the control font, using a temporary Graphics that
        /// is disposed at once; 0 when DrawImagePosition is off.
        /// </summary>
        private int NumberFrameHeight
        {
            get
            {
                int h = 0;
                if (DrawImagePosition)
                {
                    SizeF s = ((SizeF)Size.Empty);
                    using (Graphics g = this.CreateGraphics())
                        if (g != null) {
                            s = NumberFrameSize(g, this.Font, 0);
                        }
                    h = (int)s.Height;
                }
                return h;
            }
        }
        /// <summary>
        /// Measures a run of zeros one character longer than the number's digit count, giving the
        /// badge a digit of padding: 5 gives "00", 42 gives "000", 150 gives "0000"; zero and
        /// negatives give "00", and the run stops growing at seven characters. If measuring throws,
        /// the size stays at 20 x 20.
        /// </summary>
        private SizeF NumberFrameSize(Graphics g, Font f, int number)
        {
            string blank = "00"
                + (number > 9 ? "0" : "")
                + (number > 99 ? "0" : "")
                + (number > 999 ? "0" : "")
                + (number > 9999 ? "0" : "")
                + (number > 99999 ? "0" : "");
            SizeF sz = new SizeF(20, 20);
            try
            {
                sz = g.MeasureString(blank, f);
            }
            catch { }
            return sz;
        }

        #region Page Thumbnail render
        /// <summary>
        /// Scales the bitmap to fit itemSize with its aspect ratio kept, using
        /// Image.GetThumbnailImage; the returned bitmap is a new image the caller must dispose.
        /// </summary>
        public static Bitmap GetThumbnailFromImage(Bitmap bmp, Size itemSize)
        {
            Size thumbNailSize = GetThumbnailSize(itemSize, bmp.Size);

            // Necessary evil...
            Image.GetThumbnailImageAbort ia = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            return (Bitmap)bmp.GetThumbnailImage(thumbNailSize.Width, thumbNailSize.Height, ia, IntPtr.Zero);
        }

        /// <summary>
        /// Abort callback required by GetThumbnailImage; returning false means the thumbnail is
        /// never aborted.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }

        // From the itemSize and bitmapSize work out how big the thumbnail is supposed to be.
        public static Size GetThumbnailSize(Size itemSize, Size bitmapSize)
        {
            // First, try fitting the bitmap height to the itemSize height
            Size thumbNailSize = itemSize;

            // Work out how much bigger/smaller the bitmap is
            float ratio = (float)itemSize.Width / (float)bitmapSize.Width;
            // Fits the width first and falls back to fitting the height. With itemSize 60 x 100, a
            // 2480 x 3508 bitmap gives ratio 0.0242 and height 84, so 60 x 84; a 1000 x 3000
            // bitmap would be 180 tall, so ratio2 = 0.0333 gives 33 x 100. Results are truncated
            // to whole pixels.
            thumbNailSize.Height = (int)((float)bitmapSize.Height * ratio);

            // See if the height is correct
            if (thumbNailSize.Height > itemSize.Height)
            {
                // Image is too squat, so fit on the height
                float ratio2 = (float)itemSize.Height / (float)bitmapSize.Height;
                thumbNailSize.Width = (int)((float)bitmapSize.Width * ratio2);

                thumbNailSize.Height = itemSize.Height;
            }
            else
            {
                // The item width and height are either correct or too tall.  Either way, choose the width version
                thumbNailSize.Height = (int)((float)bitmapSize.Height * ratio);
            }
            return thumbNailSize;
        }
        #endregion

        /// <summary>
        /// The item layout is centred in the item bounds, so the whole control is repainted on
        /// every resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate(); //Repaint the listview
        }

        /// <summary>
        /// Moves focus one item at a time: Page Down and Page Up step forward and back unless Ctrl
        /// is held, Home goes to the first item and End to the last, while Ctrl+End steps one
        /// forward, held at the last item. Space toggles the focused page's check without raising
        /// ItemCheckChanged. Arrow keys and other keys are left to the base ListView.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            int newFocusIndex = -1;
            int currentFocusIndex = this.FocusIndex;
            controlPressed = false; // Used in drag and drop to indicate a copy or a move

            switch (e.KeyCode)
            {
                case Keys.Next:
                    if (!e.Control
                        && currentFocusIndex < (Items.Count - 1))
                    {
                        newFocusIndex = currentFocusIndex;
                        newFocusIndex++;
                    }
                    if (newFocusIndex > -1)
                        FocusIndex = newFocusIndex;
                    e.Handled = true;
                    break;
                case Keys.Prior:
                    if (!e.Control
                        && currentFocusIndex > 0)
                    {
                        newFocusIndex = currentFocusIndex;
                        newFocusIndex--;
                    }
                    if (newFocusIndex > -1)
                        FocusIndex = newFocusIndex;
                    e.Handled = true;
                    break;
                case Keys.Home:
                    if (Items.Count > 0)
                        newFocusIndex = 0;
                    if (newFocusIndex > -1)
                        FocusIndex = newFocusIndex;
                    e.Handled = true;
                    break;
                case Keys.End:
                    if (e.Control)
                    {
                        newFocusIndex = currentFocusIndex + 1;
                        // Holds the index at the last item; on an empty list this leaves -1, so
                        // the focus does not move.
                        if (newFocusIndex > (Items.Count - 1)) newFocusIndex = (Items.Count - 1);
                    }
                    if (newFocusIndex == -1
                        && Items.Count > 0)
                        newFocusIndex = Items.Count - 1;
                    if (newFocusIndex > -1)
                        FocusIndex = newFocusIndex;
                    e.Handled = true;
                    break;
                case Keys.Space:
                    CheckItem(currentFocusIndex);
                    e.Handled = true;
                    break;
                case Keys.ControlKey:
                    controlPressed = true;
                    break;
                default:
                    break;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Left and right clicks on an item set the focus. A left click inside the enlarged
        /// check-box area toggles the check and raises ItemCheckChanged with the new and old state;
        /// any other left click raises ItemClick and arms a drag; a right click only raises
        /// ItemClick. Clicks on empty space change nothing.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool handled = false;
            int newFocusIndex = -1;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                var under = GetItemAt(e.X, e.Y);
                if (under == null)
                    newFocusIndex = -1;
                else
                    newFocusIndex = under.Index;

                if (newFocusIndex != -1)
                {

                    // See if the user has clicked on the image to toggle the check box
                    if (e.Button == MouseButtons.Left)
                    {
                        Rectangle bounds = under.Bounds;
                        Rectangle checkRect = GetCheckRectangle(bounds, this.DrawBatchVisualisationMargin);
                        // Enlarges the 20 x 20 box to 40 x 40 and shifts it by 5, so a box at (x,
                        // y) accepts clicks from (x - 5, y - 5) up to but not including (x + 35, y
                        // + 35).
                        checkRect.Inflate(10, 10);
                        checkRect.Offset(5, 5);
                        if (checkRect.Contains(e.Location))
                        {
                            bool bChecked = GetItemChecked(newFocusIndex);
                            bool newCheck = CheckItem(newFocusIndex);
                            if (ItemCheckChanged != null) ItemCheckChanged(this, new ItemCheckEventArgs(newFocusIndex, newCheck ? CheckState.Checked : CheckState.Unchecked, bChecked ? CheckState.Checked : CheckState.Unchecked));
                            FocusIndex = newFocusIndex;
                        }
                        else
                        {
                            handled = true;
                            this.FocusIndex = newFocusIndex;

                            if (ItemClick is not null)
                            {
                                // Before tells the handler whether the click fell in the first or
                                // second half of the item; the checked count lets it act on the
                                // whole selection.
                                var hoverPos = GetListViewHoverPosition(new Point(e.X, e.Y), false);
                                ScanToPDF.ScanToPDFPage page = (ScanToPDF.ScanToPDFPage)Items[newFocusIndex].Tag;
                                int numberOfCheckedItems = GetCheckedItemCount();
                                ItemClick(this, new Vallator.Gui.ThumbnailListBox.ListClickEventArgs(newFocusIndex, hoverPos.Before, page, numberOfCheckedItems, e, Rectangle.Empty));
                            }
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        FocusIndex = newFocusIndex;
                        if (ItemClick is not null)
                        {
                            var hoverPos = GetListViewHoverPosition(new Point(e.X, e.Y), false);
                            ScanToPDF.ScanToPDFPage page = (ScanToPDF.ScanToPDFPage)Items[newFocusIndex].Tag;
                            int numberOfCheckedItems = GetCheckedItemCount();
                            ItemClick(this, new Vallator.Gui.ThumbnailListBox.ListClickEventArgs(newFocusIndex, hoverPos.Before, page, numberOfCheckedItems, e, Rectangle.Empty));
                        }
                    }

                }
            }

            // handled is set only by a left click outside the check-box area, so only those clicks
            // can start a drag.
            if (handled && this.AllowRowReorder)
            {
                // Set up the start of a drag event
                // Get the index of the item to drag
                this.positionOfItemUnderMouseToDrag = GetListViewHoverPosition(new Point(e.X, e.Y), false);

                // Allow this to have dual behaviour.  If the mousedown was a normal
                // click, no big deal.  However, if the mousedown was the start of a
                // drag, allow that dragging
                if (positionOfItemUnderMouseToDrag.Valid)
                {
                    // Remember the point where the mouse down occurred. The DragSize indicates
                    // the size that the mouse can be moved before a drag event should be started.                
                    Size dragSize = SystemInformation.DragSize;

                    // Create a rectangle using the DragSize, with the mouse position being
                    // at the center of the rectangle.
                    dragBoxFromMouseDown = new Rectangle(
                        new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);

                    if (dragCursor is not null)
                        dragCursor.Dispose();
                    // Passing KEYSTATE_CTRL as the key state when controlPressed is set makes
                    // GetDragEffect pick Copy, so the cursor shows the right effect before the
                    // drag begins.
                    var dde = GetDragEffect(controlPressed ? KEYSTATE_CTRL : 0, DragDropEffects.Move | DragDropEffects.Copy);
                    dragCursor = GetDragCursor(dde);
                    dragCursorEffect = dde;
                    dragginginProgress = true;
                }
                else
                {
                    // Reset the rectangle if the mouse is not over an item in the list to
                    // signal that no drag should begin.
                    dragBoxFromMouseDown = Rectangle.Empty;
                }

            }
        }

        /// <summary>
        /// While a drag is armed and the left button is held, leaving the drag box starts
        /// DoDragDrop, which runs the whole drag loop before returning; once the mouse is outside
        /// the client area another DoDragDrop with no allowed effect is started. Without a held
        /// left button any armed drag is dropped, the drop line erased, the cursor reset and, if
        /// enabled, a tooltip offered.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragginginProgress && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // The cursor is rebuilt because the checks or the Ctrl state may have changed
                    // since the mouse down.
                    if (positionOfItemUnderMouseToDrag.Valid)
                    {
                        if (dragCursor is not null)
                            dragCursor.Dispose();
                        var dde = GetDragEffect(controlPressed ? KEYSTATE_CTRL : 0, DragDropEffects.Move | DragDropEffects.Copy);
                        dragCursor = GetDragCursor(dde);
                        dragCursorEffect = dde;
                    }
                    this.DoDragDrop(REORDER, DragDropEffects.Move | DragDropEffects.Copy);
                }
                if (dragBoxFromMouseDown != Rectangle.Empty)
                {
                    if (!this.ClientRectangle.Contains(e.X, e.Y))
                        this.DoDragDrop(REORDER, DragDropEffects.None);
                }
            }
            else
            {
                StopDragging();
                ResetTheCursor();
                if (DisplayToolTips && ShowToolTip is not null)
                    DisplayToolTip(e);

            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A left release restores the default cursor and disposes the drag cursor.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                ResetTheCursor();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Raises ShowToolTip only on entering a different item; the handler may set SetToolTip and
        /// ToolTip on the event arguments, and that text then becomes the tooltip of the whole
        /// control until another item replaces it.
        /// </summary>
        private void DisplayToolTip(MouseEventArgs e)
        {
            ListViewItem under = null;
            try
            {
                under = GetItemAt(e.X, e.Y);
            }
            catch
            {
                //just in case we receive a mouse move event while the mouse is 
                //still over the list, but we decided to drag something
                //(items are deleted from the list in mid-drag, so no point
                //in trying to display a tooltip)
            }
            if (under == null)
                return;
            int hoveredOverItemIndex = under.Index;
            if (hoveredOverItemIndex != -1)
            {
                if (LastIndex != hoveredOverItemIndex)
                {
                    Vallator.Gui.ThumbnailListBox.ThumnailListBoxItemToolTipEventArgs pge = new Vallator.Gui.ThumbnailListBox.ThumnailListBoxItemToolTipEventArgs(hoveredOverItemIndex, (ScanToPDF.ScanToPDFPage)(under.Tag), e);
                    ShowToolTip(this, pge);
                    if (pge.SetToolTip && pge.ToolTip is not null) tp.SetToolTip(this, pge.ToolTip);
                    LastIndex = hoveredOverItemIndex;
                }
            }
        }

        /// <summary>
        /// The setter accepts -1 or a valid index; any other value makes Items[...] throw. On
        /// change it repaints the old and new items, moves FocusedItem, scrolls the new item into
        /// view and raises FocusIndexChanged. Setting -1 repaints only the old item and raises no
        /// event.
        /// </summary>
        public int FocusIndex
        {
            get { return _FocusIndex; }
            set
            {
                if (_FocusIndex != value)
                {
                    int OldIndex = _FocusIndex;
                    _FocusIndex = value;

                    // The old index can be stale after removals, so it is repainted only while
                    // below Items.Count; -1 passes here and is ignored by InvalidateThumbnail.
                    if (OldIndex < Items.Count)
                        InvalidateThumbnail(OldIndex);
                    if (_FocusIndex != -1)
                    {
                        // Ensure the item is visible as well, if the index is not -1
                        FocusedItem = Items[_FocusIndex];
                        EnsureVisible(_FocusIndex);

                        InvalidateThumbnail(_FocusIndex);
                        if (FocusIndexChanged != null)
                            FocusIndexChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the check and returns the new state; for an index outside Items nothing changes
        /// and false is returned.
        /// </summary>
        public bool CheckItem(int index)
        {
            bool b = false;
            if (index > -1 && index < Items.Count)
            {
                b = !GetItemChecked(index);
                SetItemChecked(index, b);
            }
            return b;
        }

        /// <summary>
        /// Out-of-range indexes are ignored and any exception from setting Checked is swallowed.
        /// </summary>
        public void SetItemChecked(int index, bool iChecked)
        {
            try
            {
                if (index >= 0 && index < Items.Count)
                {
                    Items[index].Checked = iChecked;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns false for an index outside Items or when reading Checked throws.
        /// </summary>
        private bool GetItemChecked(int index)
        {
            try
            {
                if (index >= 0 && index < Items.Count)
                    return Items[index].Checked;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Redraw the thumbnail at the nominated thumbnail index, including
        /// its width outside the thumbnail for the numbering display.
        /// </summary>
        public void InvalidateThumbnail(int thumbnailIndex)
        {
            // Negative indexes are skipped; an index past the end throws inside the try and is
            // ignored.
            if (thumbnailIndex > -1)
            {
                try
                {
                    this.Invalidate(Items[thumbnailIndex].Bounds);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Returns null when the stored index does not fit Items, for example after pages were
        /// removed.
        /// </summary>
        public ListViewItem FocusItem
        {
            get
            {
                if (_FocusIndex > -1 && _FocusIndex < Items.Count)
                    return Items[_FocusIndex];
                else
                    return null;
            }
        }
        #endregion
        #endregion
        #region Drag and Drop
        #region Events
        /// <summary>
        /// Raised after an internal reorder or copy with a PageListViewDragData built from the
        /// drop, not with the original drag data.
        /// </summary>
        public event DragEventHandler ImageDragDrop;
        #endregion
        #region Structure
        /// <summary>
        /// AllowDrop is kept as the OR of both flags, so switching one feature off leaves drops
        /// enabled while the other is still on.
        /// </summary>
        public bool AllowDropFile
        {
            get { return allowDropFile; }
            set
            {
                allowDropFile = value;
                AllowDrop = value || allowRowReorder;
            }
        }
        public bool AllowRowReorder
        {
            get { return allowRowReorder; }
            set
            {
                allowRowReorder = value;
                AllowDrop = value || allowDropFile;
            }
        }

        /// <summary>
        /// Define whether an item is before or after another item in thumbnail display
        /// </summary>
        public class HoverPosition
        {
            /// <summary>
            /// Item under the mouse, or null when the point was over empty space; the other members
            /// derive index, bounds and side from it and the stored ClientMousePoint.
            /// </summary>
            internal ListViewItem Item;

            /// <summary>
            /// Set by GetListViewHoverPosition when the client area is narrower than two item
            /// widths; it chooses which half decides Before and how the drop line is drawn.
            /// </summary>
            internal bool VerticalLayout;
            internal int Index
            {
                get
                {
                    if (Item is not null)
                        return Item.Index;
                    return -1;
                }
            }
            internal Rectangle ClientRect
            {
                get
                {
                    if (Item is not null)
                        return Item.Bounds;
                    return Rectangle.Empty;
                }
            }
            /// <summary>
            /// True when the mouse is in the left half of the item in vertical layout, or in its
            /// top half otherwise. Example: bounds (0, 0, 100, 150), not vertical, give the half
            /// (0, 0, 100, 75); a point at (50, 40) is Before and (50, 100) is not. With no item
            /// the rectangle is empty and the result is false.
            /// </summary>
            internal bool Before
            {
                get
                {
                    Rectangle top;
                    if (VerticalLayout)
                        top = new Rectangle(ClientRect.X, ClientRect.Y, ClientRect.Width / 2, ClientRect.Height);
                    else
                        top = new Rectangle(ClientRect.X, ClientRect.Y, ClientRect.Width, ClientRect.Height / 2);
                    return top.Contains(ClientMousePoint);
                }
            }

            /// <summary>
            /// Returns a fresh instance each time, so callers can set its fields without affecting
            /// any other position.
            /// </summary>
            public static HoverPosition Empty
            {
                get { return new HoverPosition(); }
            }

            internal Point ClientMousePoint = Point.Empty;

            public HoverPosition()
            {
            }
            /// <summary>
            /// Copies the fields; the ListViewItem reference is shared, not cloned.
            /// </summary>
            public HoverPosition(HoverPosition b)
            {
                Item = b.Item;
                ClientMousePoint = b.ClientMousePoint;
                VerticalLayout = b.VerticalLayout;
            }
            /// <summary>
            /// Equality compares only the item reference and the mouse point, ignoring
            /// VerticalLayout; the hash uses the item bounds, which match whenever the items are
            /// the same.
            /// </summary>
            public override bool Equals(Object obj)
            {
                if (obj == null)
                    return false;
                HoverPosition p = obj as HoverPosition;
                if ((Object)p == null)
                    return false;
                return Equality(ref p);
            }
            public bool Equals(HoverPosition b)
            {
                // If parameter is null return false:
                if (b == null)
                    return false;
                return Equality(ref b);
            }
            public override int GetHashCode()
            {
                return ClientRect.GetHashCode();
            }
            private bool Equality(ref HoverPosition b)
            {
                return (Item == b.Item)
                    && ClientMousePoint == b.ClientMousePoint;
            }
            public bool Valid
            {
                get { return Item is not null; }
            }

            /// <summary>
            /// Index to insert at: the item's index, plus one when the mouse is past its first
            /// half. An invalid position gives -1 + 1 = 0, because Before is false without an item.
            /// </summary>
            public int DropIndex
            {
                get
                {
                    int pos = Index;
                    if (!Before)
                        pos++;
                    return pos;
                }
            }
            /// <summary>
            /// True when a drop line for the other position would be drawn somewhere else: another
            /// item, another layout or the other half. Moves within the same half return false.
            /// </summary>
            public bool DifferentLine(HoverPosition pos)
            {
                return (pos.Item != Item)
                    || (pos.VerticalLayout != VerticalLayout)
                    || (pos.Before != Before);
            }
            public override string ToString()
            {
                return string.Format("Index = {0}, TopHalf={1}, Valid={2}, ClientMousePoint={3}, ClientRectIndex={4}",
                    Index, Before, Valid, ClientMousePoint, ClientRect);
            }
        }
        #endregion
        /// <summary>
        /// Updates the remembered hover position and draws or erases its drop line. Point.Empty
        /// forgets both the position and the timer. Drawing starts a 650 ms timer that redraws the
        /// line with timed set, so it changes colour; erasing stops the timer. Returns a copy of
        /// the position found.
        /// </summary>
        internal HoverPosition DrawHoverBar(Point point, bool draw)
        {
            HoverPosition hp = HoverPosition.Empty;
            if (point == Point.Empty)
            {
                hoverPositionOfItemUnderMouse = null;
                hoverTimer = null;
            }
            else
            {
                using (var g = CreateGraphics())
                {
                    this.hoverPositionOfItemUnderMouse = GetListViewHoverPosition(point, false);
                    hp = new HoverPosition(hoverPositionOfItemUnderMouse);
                    this.DrawUndrawDropLine(g, hoverPositionOfItemUnderMouse, draw, false);
                    if (draw)
                    {
                        if (hoverTimer is null)
                        {
                            hoverTimer = new Timer();
                            hoverTimer.Interval = 650;
                            // The handler keeps the draw value from the call that created the
                            // timer, which is always true because the timer is created only while
                            // drawing.
                            hoverTimer.Tick += (sender, e) =>
                            {
                                if (hoverPositionOfItemUnderMouse is not null)
                                    using (var tg = CreateGraphics())
                                        DrawUndrawDropLine(tg, hoverPositionOfItemUnderMouse, draw, true);
                            };
                        }
                        hoverTimer.Start();
                    }
                    else
                    {
                        this.hoverTimer.Stop();
                        this.hoverPositionOfItemUnderMouse = null;
                    }
                }
            }
            return hp;
        }
        /// <summary>
        /// Erases the previous line only when the new position is on a different line, then draws
        /// the new one and stores a copy. Passing HoverPosition.Empty erases the old line and draws
        /// nothing, which is how StopDragging and OnDragLeave clear it.
        /// </summary>
        private void DrawDropLine(HoverPosition pos)
        {
            using (Graphics g = CreateGraphics())
            {
                // Draw over the old drop bar, if required
                if (m_DropPos.DifferentLine(pos))
                    DrawUndrawDropLine(g, m_DropPos, false, false);
                // Draw the new drop bar
                DrawUndrawDropLine(g, pos, true, false);
                // Save the new drop bar
                m_DropPos = new HoverPosition(pos);
            }
        }
        /// <summary>
        /// Paints straight onto the control through the given Graphics, outside the paint cycle;
        /// erasing repeats the same shapes in white. An untimed draw always fills LightBlue, a
        /// timed draw LightBlue or LightSeaGreen depending on the shared negative flag.
        /// </summary>
        private void DrawUndrawDropLine(Graphics g, HoverPosition pos, bool draw, bool timed)
        {
            if (pos.Valid)
            {
                ListViewItem atRight = null;
                try
                {
                    // The item may have been removed since the position was taken; the failed
                    // lookup is swallowed and nothing is drawn.
                    atRight = Items[pos.Index];
                }
                catch { }
                if (atRight is not null)
                {
                    Pen linePen = Pens.Blue;
                    negative = !negative;
                    Pen lineFillPen = negative ? Pens.LightBlue : timed ? Pens.LightSeaGreen : Pens.LightBlue;
                    Brush lineFillBrush = negative ? Brushes.LightBlue : timed ? Brushes.LightSeaGreen : Brushes.LightBlue;
                    Point primaryPoint;
                    Point secondaryPoint;

                    bool vertical = pos.VerticalLayout;
                    // In vertical layout the line runs across the item at its top or bottom edge;
                    // otherwise it runs down its left edge (after the margin) or its right edge.
                    if (vertical)
                    {
                        primaryPoint = pos.Before ? new Point(atRight.Bounds.Left + DrawBatchVisualisationMargin, atRight.Bounds.Top) : new Point(atRight.Bounds.Left + DrawBatchVisualisationMargin, atRight.Bounds.Bottom);
                        secondaryPoint = pos.Before ? new Point(atRight.Bounds.Right - 1, atRight.Bounds.Top) : new Point(atRight.Bounds.Right - 1, atRight.Bounds.Bottom);
                    }
                    else
                    {
                        primaryPoint = pos.Before ? new Point(atRight.Bounds.Left + DrawBatchVisualisationMargin, atRight.Bounds.Top) : new Point(atRight.Bounds.Right - 1, atRight.Bounds.Top);
                        secondaryPoint = pos.Before ? new Point(atRight.Bounds.Left + DrawBatchVisualisationMargin, atRight.Bounds.Bottom) : new Point(atRight.Bounds.Right - 1, atRight.Bounds.Bottom);
                    }
                    g.DrawLine(
                        draw ? lineFillPen : Pens.White, //erase with the background colour
                        primaryPoint,
                        secondaryPoint
                        );

                    DrawTriangle(g, draw ? linePen : Pens.White, draw ? lineFillBrush : Brushes.White, primaryPoint, true, vertical);
                    DrawTriangle(g, draw ? linePen : Pens.White, draw ? lineFillBrush : Brushes.White, secondaryPoint, false, vertical);
                }
            }
        }
        /// <summary>
        /// Draws a small triangle with an 8 pixel base on the line end and its tip 10 pixels
        /// further along, pointing right or down at the primary end and left or up at the secondary
        /// end, so the two arrows face each other.
        /// </summary>
        private void DrawTriangle(Graphics g, Pen linePen, Brush fillBrush, Point p, bool primaryPoint, bool verticalLayout)
        {
            Point[] poly;
            if (verticalLayout)
                poly = new Point[]{
                        new Point(p.X,                      p.Y - 4),
                        new Point(p.X + (primaryPoint ? 10 : -10), p.Y),
                        new Point(p.X,                      p.Y + 4),
                        };
            else
                poly = new Point[]{
                        new Point(p.X - 4,    p.Y),
                        new Point(p.X,        p.Y + (primaryPoint ? 10 : -10)),
                        new Point(p.X + 4,    p.Y),
                        };
            g.FillPolygon(fillBrush, poly);
            g.DrawPolygon(linePen, poly);
        }

        /// <summary>
        /// Scrolls one item when the mouse is near the client edge during a drag. thirdHeight is
        /// PageSize.Height / 2 = 50; with a 500 pixel client the rectangle named lowerThird is the
        /// top 10 pixels, where the previous item is made visible, and upperThird starts at 49 *
        /// 500 / 50 = 490, where the next item is made visible. A client under 50 pixels high
        /// leaves the top strip empty.
        /// </summary>
        private void ScrollTo(HoverPosition hoverPos)
        {
            int pos = hoverPos.Index;
            int thirdHeight = PageSize.Height / 2;
            Rectangle lowerThird = this.ClientRectangle;
            lowerThird.Height = this.ClientRectangle.Height / thirdHeight;
            Rectangle upperThird = this.ClientRectangle;
            upperThird.Y = this.ClientRectangle.Top + ((thirdHeight - 1) * this.ClientRectangle.Height / thirdHeight);
            if (lowerThird.Contains(hoverPos.ClientMousePoint))
            {
                if ((pos - 1) >= 0)
                {
                    Items[pos - 1].EnsureVisible();
                }
            }
            else if (upperThird.Contains(hoverPos.ClientMousePoint))
            {
                if ((pos + 1) < Items.Count)
                {
                    Items[pos + 1].EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Handles both drop kinds. Files raise FileDrop with the insertion index under the mouse,
        /// or -1 away from any item, and leave the effect None. For a Move or Copy reorder the
        /// dragged count is the number of checked pages, or 1 when none are, and a lone Move onto
        /// the same half of the same item is ignored. Otherwise CollectThumbnails rearranges the
        /// list for Move, or only collects source indexes for Copy, and ImageDragDrop receives the
        /// result.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            Application.DoEvents();
            // Raise the event to the parent
            HoverPosition positionOfItemUnderMouseToDrop;
            int numberOfItemsToDrag = 0;
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && AllowDropFile)
            {
                string[] sfiles = (string[])drgevent.Data.GetData(DataFormats.FileDrop, false);
                StopDragging();
                drgevent.Effect = DragDropEffects.None;

                if (FileDrop is not null)
                {
                    // Drag event coordinates are screen coordinates, so the hover position
                    // converts them to client coordinates.
                    positionOfItemUnderMouseToDrop = GetListViewHoverPosition(new Point(drgevent.X, drgevent.Y), true);
                    int index = positionOfItemUnderMouseToDrop.Valid ? positionOfItemUnderMouseToDrop.DropIndex : -1;
                    FileDrop(this, new ScanToPDF.Plugin.FileDropEventArgs(index, sfiles));
                }
            }
            else
            {
                numberOfItemsToDrag = 0;

                StopDragging();

                if (AllowRowReorder && (drgevent.Effect == DragDropEffects.Move || drgevent.Effect == DragDropEffects.Copy))
                {
                    positionOfItemUnderMouseToDrop = GetListViewHoverPosition(new Point(drgevent.X, drgevent.Y), true);
                    numberOfItemsToDrag = GetCheckedItemCount();
                    if (numberOfItemsToDrag == 0) numberOfItemsToDrag = 1; 

                    // Check that the mouse release did not happen on a non Item
                    if (positionOfItemUnderMouseToDrop.Valid)
                    {
                        // Check that it is not a single drop in the same place.
                        if (!(numberOfItemsToDrag == 1
                            && !positionOfItemUnderMouseToDrop.DifferentLine(positionOfItemUnderMouseToDrag)
                            && drgevent.Effect == DragDropEffects.Move))
                        {
                            // For a Move the list has already been rearranged when this returns.
                            int[] thumbNailsIndexToDrop = CollectThumbnails(
                                drgevent.Effect == DragDropEffects.Copy ? DragCopyMoveMode.Copy : DragCopyMoveMode.Move,
                                numberOfItemsToDrag,
                                positionOfItemUnderMouseToDrop);

                            // Raise an event to the parent to see if there is anything one needs to do after the drop
                            if (this.ImageDragDrop is not null)
                            {
                                // DropIndex is read after CollectThumbnails may have moved items,
                                // so it is based on the target item's current index.
                                IDataObject pageListViewData = new ScanToPDFUI.WinForms.Controls.PageListViewDragData(
                                    numberOfItemsToDrag,
                                    positionOfItemUnderMouseToDrop.DropIndex,
                                    thumbNailsIndexToDrop);

                                this.ImageDragDrop(this, new DragEventArgs(pageListViewData, drgevent.KeyState, drgevent.X, drgevent.Y, drgevent.AllowedEffect, drgevent.Effect));
                            }

                            drgevent.Effect = DragDropEffects.None;
                            this.ResetTheCursor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides the effect shown over the list: Copy for files when allowed; for a reorder None
        /// unless reordering is allowed, a drag is armed and text data is present, else Copy with
        /// Ctrl held and Move otherwise. An accepted drag redraws the drop line and scrolls near
        /// the edges.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && AllowDropFile)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else if (!AllowRowReorder || !dragginginProgress)
                drgevent.Effect = DragDropEffects.None;
            else if (!drgevent.Data.GetDataPresent(DataFormats.Text))
                drgevent.Effect = DragDropEffects.None;
            else
            {
                drgevent.Effect = GetDragEffect(drgevent.KeyState, drgevent.AllowedEffect);
            }

            // If we are in a drag, draw the 'focus' box around the item that the mouse is over
            if (drgevent.Effect != DragDropEffects.None)
            {
                HoverPosition hoverPos = GetListViewHoverPosition(new Point(drgevent.X, drgevent.Y), true);
                this.DrawDropLine(hoverPos);
                this.ScrollTo(hoverPos);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            // Acts only when the cursor is really outside the client area: then it shows the No
            // cursor and erases the drop line.
            Point posOfMouse = this.PointToClient(Cursor.Position);
            if (!this.ClientRectangle.Contains(posOfMouse))
            {
                this.Cursor = Cursors.No;
                DrawDropLine(HoverPosition.Empty);
            }
            base.OnDragLeave(e);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            // Check if the drag should be cancelled (ie, user presses escape)
            if (qcdevent.EscapePressed)
            {
                // Escape cancels the drag and clears the cursor and the drop line.
                qcdevent.Action = DragAction.Cancel;
                this.ResetTheCursor();
                StopDragging();
            }

            base.OnQueryContinueDrag(qcdevent);
        }

        /// <summary>
        /// Marks a drag in progress, then rejects it and clears the flag for anything other than
        /// allowed files or this control's own reorder text. Files get Copy; an accepted reorder
        /// starts as Move and OnDragOver refines it.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            dragginginProgress = true;
            base.OnDragEnter(drgevent);
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop) && AllowDropFile)
                drgevent.Effect = DragDropEffects.Copy;
            else
            {
                if (!AllowRowReorder)
                {
                    drgevent.Effect = DragDropEffects.None;
                    StopDragging();
                    return;
                }

                // Check that this is a valid format
                if (!drgevent.Data.GetDataPresent(DataFormats.Text))
                {
                    drgevent.Effect = DragDropEffects.None;
                    StopDragging();
                    return;
                }

                // Check that the string is a reorder string
                if (((string)drgevent.Data.GetData(REORDER.GetType())).CompareTo(REORDER) == 0)
                {
                    drgevent.Effect = DragDropEffects.Move;
                }
                else
                {
                    StopDragging();
                    drgevent.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Replaces the system cursor with the thumbnail cursor for Move and Copy, rebuilding it
        /// only when the effect differs from the one it was drawn for; other effects restore the
        /// default cursors.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            if (gfbevent.Effect == DragDropEffects.Move
                || gfbevent.Effect == DragDropEffects.Copy)
            {
                gfbevent.UseDefaultCursors = false;
                if (dragCursor is null || dragCursorEffect != gfbevent.Effect)
                {
                    if (dragCursor is not null)
                        dragCursor.Dispose();
                    dragCursor = GetDragCursor(gfbevent.Effect);
                    dragCursorEffect = gfbevent.Effect;
                }
                if (dragCursor is not null)
                    this.Cursor = dragCursor;
            }
            else
            {
                gfbevent.UseDefaultCursors = true;
                this.Cursor = Cursors.Default;
            }

            base.OnGiveFeedback(gfbevent);
        }

        private void StopDragging()
        {
            // Reset the drop indicator
            DrawDropLine(HoverPosition.Empty);
            dragginginProgress = false;
        }

        /// <summary>
        /// Builds a cursor picturing the dragged page: the mouse-down item when nothing is checked,
        /// otherwise the first checked item. Its thumbnail is drawn into a bitmap 12 pixels wider
        /// and 35 pixels taller and turned into an icon handle. Any failure, including having no
        /// valid item, falls back to the DragPage cursor resource, and null is returned if that
        /// fails as well.
        /// </summary>
        private Cursor GetDragCursor(DragDropEffects dragDropEffect)
        {
            IntPtr ptr = IntPtr.Zero;
            int noItemsToDrag = GetCheckedItemCount();
            try
            {
                int itemIndex = -1;
                if (noItemsToDrag < 1)
                {
                    itemIndex = positionOfItemUnderMouseToDrag.Index;
                }
                else
                {
                    // Scans backwards so the last assignment is the lowest checked index: with
                    // pages 2, 5 and 7 checked, page 2 is pictured.
                    for (int i = Items.Count - 1; i >= 0; i--)
                        if (GetItemChecked(i)) itemIndex = i;
                }
                var page = (ScanToPDF.ScanToPDFPage)Items[itemIndex].Tag;
                var thumbNail = page?.Thumbnail;
                if (thumbNail is not null && thumbNail.Width > 0 && thumbNail.Height > 0)
                {
                    Size thumbNailBoxSize = new Size(thumbNail.Width + 12, thumbNail.Height + 35);
                    using (Bitmap b = new Bitmap(thumbNailBoxSize.Width, thumbNailBoxSize.Height))
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        if (g is not null)
                        {
                            DrawThumbBoxAndCursor(g, thumbNailBoxSize, 0, thumbNail, noItemsToDrag, dragDropEffect);
                            ptr = b.GetHicon();
                        }
                    }
                }
            }
            catch
            {
            }
            Cursor c = null;
            try
            {
                if (ptr != IntPtr.Zero)
                    c = new Cursor(ptr);
                else
                    using (Stream st = Vallator.Core.ResourceHelper.LoadStream(GetType(), "Vallator.Gui.DragPage.cur"))
                    {
                        c = new Cursor(st);
                    }
            }
            catch { }
            return c;
        }
        /// <summary>
        /// Bit of the drag key state that is set while Ctrl is held.
        /// </summary>
        const int KEYSTATE_CTRL = 8;
        /// <summary>
        /// Copy only when Ctrl is down and Copy is allowed; every other case returns Move, even
        /// when Move is not in allowedEffect.
        /// </summary>
        private DragDropEffects GetDragEffect(int keyState, DragDropEffects allowedEffect)
        {
            if (((keyState & KEYSTATE_CTRL) == KEYSTATE_CTRL) && (allowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                return DragDropEffects.Copy;
            return DragDropEffects.Move;
        }
        /// <summary>
        /// Paints the drag picture. GetRectangles with bounds equal to the thumbnail puts the image
        /// at (0, 4), and the badge is then recentred over the thumbnail. For several pages three
        /// white frames are stacked at (4, 8), (6, 12) and (8, 16) and the image moves by (8, 16)
        /// onto the top one. An arrow is drawn at the centre, a blue "+" for Copy, a count badge
        /// for several pages and the Move bitmap at the marker.
        /// </summary>
        private void DrawThumbBoxAndCursor(
            Graphics g, Size gSize,
            int drawBatchVisualisationMargin,
            Image thumbNail, int numberOfPages, DragDropEffects dragDropEffect)
        {
            Size thumbNailSize = thumbNail.Size;

            PositionRectangles posRects = new PositionRectangles();
            GetRectangles(g, this.Font,
                new Rectangle(new Point(0, 0), thumbNailSize),
                thumbNailSize, numberOfPages, drawBatchVisualisationMargin, posRects);

            if (posRects.ImageFrameRect.X < 0)
                posRects.ImageFrameRect.X = 0;
            
            if (posRects.ImageFrameRect.Y < 0)
                posRects.ImageFrameRect.Y = 0;

            // The marker starts at the badge position before recentring, 10 pixels further right,
            // and moves another (10, 15) for several pages.
            Rectangle marker = posRects.NumberRect;
            marker.Offset(10, 0);

            posRects.NumberRect.Y = (posRects.ImageRect.Height
                - posRects.NumberRect.Height) / 2;
            posRects.NumberRect.X = (posRects.ImageRect.Width
                - posRects.NumberRect.Width) / 2;

            int deltaX = 2;
            int deltaY = 4;
            if (numberOfPages > 1)
            {
                posRects.ImageFrameRect.Offset(deltaX, deltaY);
                for (int k = 0; k < 3; k++)
                {
                    posRects.ImageFrameRect.Offset(deltaX, deltaY);
                    g.FillRectangle(Brushes.White, posRects.ImageFrameRect);
                    g.DrawRectangle(Pens.SlateGray, posRects.ImageFrameRect);
                }
                posRects.ImageRect.Offset(deltaX * 4, deltaY * 4);
                posRects.NumberRect.Offset(10, 0);
                marker.Offset(10, 15);

            }
            if (thumbNail is not null)
                g.DrawImage(thumbNail, posRects.ImageRect, 0, 0, thumbNail.Width, thumbNail.Height, GraphicsUnit.Pixel);

            g.DrawRectangle(Pens.SlateGray, posRects.ImageFrameRect);
            // The arrow's rectangle extends past the bitmap, and anything drawn outside the bitmap
            // is clipped.
            Cursors.Arrow.Draw(g, new Rectangle(new Point(gSize.Width / 2, gSize.Height / 2), gSize));
            if (dragDropEffect == DragDropEffects.Copy)
            {
                using (var font = new Font(FontFamily.GenericMonospace, 30, FontStyle.Bold))
                {
                    g.DrawString("+", font, Brushes.Blue, new Point(thumbNailSize.Width * 2 / 3, thumbNailSize.Height * 2 / 3));
                }
            }
            if (numberOfPages > 1)
            {
                DrawRoundRect(g, Pens.Gray, Brushes.Blue, posRects.NumberRect, 5);
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(numberOfPages.ToString(), this.Font, Brushes.White, posRects.NumberRect, sf);
                }
            }
            using (var imgStream = Vallator.Core.ResourceHelper.LoadBitmap(GetType(), "Vallator.Gui.Move.bmp", true, new Point(1, 1)))
            {
                if (imgStream is not null)
                    g.DrawImage(imgStream, marker, 0, 0, imgStream.Width, imgStream.Height, GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// Builds a closed path of four edges and four corner arcs; radius is used as each arc's
        /// bounding width and height, so each corner curve spans radius pixels across.
        /// </summary>
        private void DrawRoundRect(Graphics g, Pen pen, Brush brush, Rectangle rect, int radius)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.AddLine(rect.X + radius, rect.Y, rect.X + (rect.Width - radius), rect.Y);
                gp.AddArc(rect.X + (rect.Width - radius), rect.Y, radius, radius, 270, 90);
                gp.AddLine(rect.X + rect.Width, rect.Y + radius, rect.X + rect.Width, rect.Y + (rect.Height - radius));
                gp.AddArc(rect.X + (rect.Width - radius), rect.Y + (rect.Height - radius), radius, radius, 0, 90);
                gp.AddLine(rect.X + (rect.Width - radius), rect.Y + rect.Height, rect.X + radius, rect.Y + rect.Height);
                gp.AddArc(rect.X, rect.Y + (rect.Height - radius), radius, radius, 90, 90);
                gp.AddLine(rect.X, rect.Y + (rect.Height - radius), rect.X, rect.Y + radius);
                gp.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                gp.CloseFigure();
                if (brush is not null)
                    g.FillPath(brush, gp);
                g.DrawPath(pen, gp);
            }
        }

        /// <summary>
        /// Tidy up the thumbnail collection when dragging
        /// </summary>
        internal int[] CollectThumbnails(DragCopyMoveMode mode, int numberOfItemsToDrag, HoverPosition positionOfItemUnderMouseToDrop)
        {
            // Returns the original indexes of the dragged pages in list order, and for the move
            // modes also rearranges Items. numberOfItemsToDrag must equal the checked count, or be
            // 1 when nothing is checked, because the arrays are sized from it. Copy and DragCopy
            // only collect indexes. A move of every item moves nothing and returns null.
            int[] thumbnails = null;
            switch (mode)
            {
                case DragCopyMoveMode.Copy:
                    thumbnails = new int[numberOfItemsToDrag];
                    // With no checks the single entry is the item the drag started on; otherwise
                    // checked indexes are taken in order until the array is full.
                    if (GetCheckedItemCount() == 0)
                        thumbnails[0] = positionOfItemUnderMouseToDrag.Index;
                    else
                        for (int i = 0, j = 0; i < Items.Count && j < numberOfItemsToDrag; i++)
                            if (GetItemChecked(i)) thumbnails[j++] = i;
                    break;

                case DragCopyMoveMode.DragCopy:
                    if (numberOfItemsToDrag == Items.Count)
                    {
                        thumbnails = new int[numberOfItemsToDrag];
                        for (int i = 0; i < Items.Count; i++)
                            thumbnails[i] = i;
                    }
                    else
                    {
                        if (numberOfItemsToDrag < 2)
                        {
                            thumbnails = new int[] { positionOfItemUnderMouseToDrag.Index };
                        }
                        else
                        {
                            thumbnails = new int[numberOfItemsToDrag];
                            // Go through the list of items in collection and get the items for use in later steps
                            int j = 0;
                            for (int i = 0; i < Items.Count; i++)
                                if (GetItemChecked(i))
                                {
                                    thumbnails[j] = i;
                                    j++;
                                }
                        }
                    }
                    break;

                case DragCopyMoveMode.DragMove:
                case DragCopyMoveMode.Move:
                    if (numberOfItemsToDrag != Items.Count)
                    {
                        // The single-item path is used for DragMove with fewer than two pages, or
                        // for Move when nothing is checked; with one page checked, Move takes the
                        // batch path below, which moves that checked page.
                        if (numberOfItemsToDrag < 2 && (mode == DragCopyMoveMode.DragMove || GetCheckedItemCount() == 0))
                        {
                            thumbnails = new int[] { positionOfItemUnderMouseToDrag.Index };
                            MoveOneListBoxItem(positionOfItemUnderMouseToDrag.Index, positionOfItemUnderMouseToDrop);
                        }
                        else
                        {
                            // Batch move example: six items, 1 and 3 checked, dropped after item 4
                            // (DropIndex 5). Removing item 1 lowers the destination to 4; removing
                            // the old item 3, now at index 1, lowers it to 3, leaving [0, 2, 4,
                            // 5]; inserting at 3 gives [0, 2, 4, 1, 3, 5], and indexes 3 and 4 are
                            // checked again.
                            int destinationPosition = positionOfItemUnderMouseToDrop.DropIndex;
                            thumbnails = new int[numberOfItemsToDrag];

                            ListViewItem[] t = new ListViewItem[numberOfItemsToDrag];
                            //if items are in a batch, they must be rearranged
                            int j = 0;

                            // Go through the list of items in collection and get the items for use in later steps
                            for (int i = 0; i < Items.Count; i++)
                                if (GetItemChecked(i))
                                {
                                    thumbnails[j] = i;
                                    t[j] = Items[i];
                                    j++;
                                }

                            // Removes checked items in place: i2 advances only past unchecked
                            // items because a removal shifts the next item into i2, and each
                            // removal before the destination moves the destination back by one.
                            int i2 = 0;
                            while (this.CheckedItems.Count > 0 && i2 < Items.Count)
                            {
                                if (GetItemChecked(i2))
                                {
                                    Items.RemoveAt(i2);
                                    if (destinationPosition > i2)
                                        destinationPosition--;
                                }
                                else
                                    i2++;
                            }

                            if (destinationPosition < 0) destinationPosition = 0;
                            int newItemIndex = destinationPosition;
                            // A destination past the end appends the block; otherwise the pages
                            // are inserted one after another in their original order.
                            if (destinationPosition >= Items.Count)
                                Items.AddRange(t);
                            else
                            {
                                foreach (var item in t)
                                {
                                    try
                                    {
                                        Items.Insert(destinationPosition, item);
                                    }
                                    catch { }
                                    destinationPosition++;
                                }
                            }

                            //Recheck the pages which got reordered
                            for (int i = 0; i < numberOfItemsToDrag; i++)
                                if (newItemIndex + i < Items.Count)
                                    SetItemChecked(newItemIndex + i, true);
                        }

                    }
                    break;
            }
            return thumbnails;
        }

        /// <summary>
        /// Moves one item and focuses it at its new index, adjusting the target for the removal
        /// that happens first: moving item 1 after item 4 inserts at 4, before item 4 at 3; moving
        /// item 4 after item 1 inserts at 2, before item 1 at 1. The hover position must be valid.
        /// </summary>
        private void MoveOneListBoxItem(int fromIndex, HoverPosition toH)
        {
            int toIndex = toH.Index;
            if (fromIndex > toH.Index)
            {
                if (!toH.Before)
                    toIndex++;
            }
            else if ((fromIndex < toH.Index) && toH.Before)
                toIndex--;
            ListViewItem droppedItem = Items[fromIndex];
            Items.RemoveAt(fromIndex);
            Items.Insert(toIndex, droppedItem);
            FocusIndex = toIndex;
        }

        /// <summary>
        /// convertPoint is true for drag events, whose coordinates are screen coordinates, and
        /// false for mouse events, which are already in client coordinates. VerticalLayout is set
        /// when fewer than two items fit across: an item 100 pixels wide in a 180 pixel client
        /// gives true.
        /// </summary>
        private HoverPosition GetListViewHoverPosition(Point mousePoint, bool convertPoint)
        {
            HoverPosition hp = HoverPosition.Empty;
            hp.ClientMousePoint = convertPoint ? PointToClient(mousePoint) : mousePoint;
            hp.Item = GetItemAt(hp.ClientMousePoint.X, hp.ClientMousePoint.Y);

            if (hp.Item is not null)
            {
                hp.VerticalLayout = this.ClientSize.Width < (hp.Item.Bounds.Width * 2) ? true : false;
            }
            return hp;
        }

        /// <summary>
        /// Restores the default cursor before disposing the drag cursor, so the control no longer
        /// refers to it.
        /// </summary>
        private void ResetTheCursor()
        {
            this.Cursor = Cursors.Default;
            if (dragCursor is not null)
                dragCursor.Dispose();
            dragCursor = null;
        }
        #endregion
        #region Page Structure
        /// <summary>
        /// Appends an untitled item for the page and puts it in the requested group, with negative
        /// numbers raised to 0. Missing groups up to that number are created with keys "0", "1" and
        /// so on and headers formatted from documentCaption with the 1-based number, so groupNumber
        /// 2 on an empty list creates three groups and uses the third.
        /// </summary>
        public ListViewItem AddItem(ScanToPDF.ScanToPDFPage page, int groupNumber)
        {
            int pageNumber = page.DocumentNumberId;
            string itemCaption = string.Empty;

            ListViewItem thisItem = Items.Add(itemCaption);
            thisItem.Tag = page;

            if (groupNumber < 0) groupNumber = 0;
            if (groupNumber > -1)
            {
                if (Groups.Count <= groupNumber)
                {
                    for (int i = Groups.Count; i <= groupNumber; i++)
                    {
                        int pageDisplayNumber = i + 1;
                        Groups.Add(i.ToString(), string.Format(this.documentCaption, pageDisplayNumber));
                    }
                }
                if (Groups.Count > groupNumber) thisItem.Group = Groups[groupNumber];
            }
            return thisItem;
        }

        /// <summary>
        /// Checks every item through SetItemChecked; no ItemCheckChanged is raised.
        /// </summary>
        internal void SelectAll()
        {
            for (int i = 0; i < Items.Count; i++)
                SetItemChecked(i, true);
        }

        /// <summary>
        /// Unchecks every item the same way, again without raising ItemCheckChanged.
        /// </summary>
        internal void ClearAllChecked()
        {
            for (int i = 0; i < Items.Count; i++)
                SetItemChecked(i, false);
        }
        /// <summary>
        /// Checks exactly the pages the document contains and unchecks every other page; items
        /// whose Tag is not a page keep their state.
        /// </summary>
        internal void SelectDocument(ScanToPDF.ScanToPDFDocument document)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                ListViewItem page = Items[i];
                if (page is not null
                    && page.Tag is not null
                    && page.Tag is ScanToPDF.ScanToPDFPage)
                {
                    ScanToPDF.ScanToPDFPage sPage = (ScanToPDF.ScanToPDFPage)page.Tag;
                    bool checkThisPage = document.Contains(sPage);
                    this.SetItemChecked(i, checkThisPage);
                }
            }
        }

        /// <summary>
        /// Counts by reading each item's Checked through GetItemChecked rather than through the
        /// CheckedItems collection.
        /// </summary>
        private int GetCheckedItemCount()
        {
            int num = 0;
            for (int i = 0; i < Items.Count; i++)
                if (GetItemChecked(i)) num++;
            return num;
        }
        #endregion
    }
}
