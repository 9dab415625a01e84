/*
 * A picture-box control that shows one image at a chosen rendering mode and lets the user drag a
 * rectangle over it, which is kept as a selection in image pixel coordinates. OnMouseDown creates
 * a RubberBand when Selectable is on. OnMouseMove updates the band's on-screen frame. OnMouseUp
 * ends the band and stores the result through SelectionImagePixelRectangle, which also draws the
 * translucent overlay, then raises ImageSelect. A later left click inside that selection in Zoom
 * mode zooms to it through ZoomToRectangle and raises Zooming. RefreshImageLayout turns
 * ImageRendering, or the stored _zoomedRatio and _scrollPosition, into the base class's Zoom and
 * scroll position. It runs again after resize and rotation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Vallator.Gui;

using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Vallator.Images;

namespace Vallator.Gui.PictureViewer
{

	public class ImageDisplay : Vallator.Gui.PictureViewer.SpecialPictureBox
	{
        /// <summary>
        /// Public delegate field rather than an event; it is raised only on a right-button mouse
        /// up, with the current selection copied into the arguments.
        /// </summary>
        public EventHandler<RubberBandSelectEventArgs> ImageClick;
        /// <summary>
        /// Raised only after ZoomToRectangle accepts a selection, carrying the new zoom ratio.
        /// </summary>
        public event RenderingEventHandler Zooming;

        /// <summary>
        /// In the shown code this is only tested for null before the two cursors are loaded; the
        /// cursor resources themselves are found by fixed names through CursorHelper.
        /// </summary>
        public IResourcer Resourcer;
        private ImageRendering imageRendering;
        private SelectionMode selectionMode;
        private bool selectable = false;
        private bool preventSelection = false;
        private Rectangle zoomedInPixelRectangle = Rectangle.Empty;

        /// <summary>
        /// Selection in image pixel coordinates; Rectangle.Empty means there is no selection.
        /// </summary>
        private Rectangle selectionImagePixelRectangle = Rectangle.Empty;

        /// <summary>
        /// Created on the first mouse up that produces a non-empty selection, and disposed on the
        /// next mouse down.
        /// </summary>
        private ToolTip toolTip = null;

        private System.Windows.Forms.Cursor  zoomCursor = null;
        private System.Windows.Forms.Cursor rectSelectCursor = null;

        /// <summary>
        /// Created lazily by InteriorBrush and released in Dispose.
        /// </summary>
        private Brush interiorBrush = null;

        /// <summary>
        /// Raised on mouse up after a drag that produced a selection with positive width and
        /// height.
        /// </summary>
        public EventHandler<RubberBandSelectEventArgs> ImageSelect;

        private Point mOffset = Point.Empty;
        /// <summary>
        /// Applied as AutoScrollPosition only when the rendering is Zoomed; ZoomToRectangle sets
        /// it.
        /// </summary>
        private Point _scrollPosition = Point.Empty;
        /// <summary>
        /// Zoom factor used only while ImageRendering is Zoomed; set by ZoomOnRatio.
        /// </summary>
        private float _zoomedRatio = 1.0f;

        public ImageDisplay()
        {
        }
        /// <summary>
        /// Releases the lazily created cursors and brush and nulls the fields, so a repeated call
        /// does not dispose them twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!this.IsDisposed)
                {
                    if (zoomCursor != null)
                    {
                        zoomCursor.Dispose();
                        zoomCursor = null;
                    }
                    if (rectSelectCursor != null)
                    {
                        rectSelectCursor.Dispose();
                        rectSelectCursor = null;
                    }

                    if (interiorBrush != null)
                    {
                        interiorBrush.Dispose();
                        interiorBrush = null;
                    }
                }
            }
            base.Dispose(disposing);
        }

        #region properties

        /// <summary>
        /// When false, OnMouseDown never starts a rubber band, so the user cannot make a new
        /// selection.
        /// </summary>
        public bool Selectable
        {
            get { return selectable; }
            set 
            { 
                selectable = value;
            }
        }
        
        /// <summary>
        /// Zoom makes a plain left click that ends no drag zoom to the selection; the mode is also
        /// copied into both events' arguments.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
            }
        }
        public Rectangle ZoomedInPixelRectangle
        {
            get { return zoomedInPixelRectangle; }
            set { zoomedInPixelRectangle = value; }
        }
        /// <summary>
        /// The setter draws at once with CreateGraphics; an Empty value draws nothing, so callers
        /// clearing the selection must Invalidate themselves, as OnMouseDown does.
        /// </summary>
        public Rectangle SelectionImagePixelRectangle
        {
            get { return selectionImagePixelRectangle; }
            set
            {
                selectionImagePixelRectangle = value;
                DrawSelectionInteriorAndExterior(selectionImagePixelRectangle);
            }
        }

		/// <summary>
		/// Rotates the image in place, then remaps the selection against the pre-rotation size so
		/// it still covers the same pixels. It re-lays out because a quarter turn swaps width and
		/// height, which changes fit ratios.
		/// </summary>
		public void Rotate(RotateFlipType rotateFlipType)
		{
            if (Image != null)
            {
                Size sizeBeforeRotation = Image.Size;
                Image.RotateFlip(rotateFlipType);
                selectionImagePixelRectangle =
                    RotateRectangle(selectionImagePixelRectangle, sizeBeforeRotation, rotateFlipType);
                RefreshImageLayout();
            }
		}
        /// <summary>
        /// Example: a 100x50 image, Rotate90FlipNone, rect (10,5,20,10) with Right 30 and Bottom 15
        /// gives size (10,20) and start (50-15, 10), so (35,10,10,20) in the 50x100 result.
        /// RotateFlipType aliases such as Rotate90FlipXY equal these values, so they match too.
        /// Unmatched values keep the location.
        /// </summary>
        private Rectangle RotateRectangle(Rectangle startRect, Size imageSize, RotateFlipType rotateFlipType)
        {
            Rectangle rotatedRect = Rectangle.Empty;
            Point startPoint = new Point(0, 0);
            if (startRect != Rectangle.Empty &&
            !startRect.IsEmpty)
            {
                // Quarter turns swap the rectangle's width and height; the branch below restores
                // the size for the other cases.
                Size size = new Size(startRect.Height, startRect.Width);

                if (rotateFlipType == RotateFlipType.Rotate270FlipNone)
                {
                    startPoint = new Point(startRect.Top, imageSize.Width - startRect.Right);
                }
                else if (rotateFlipType == RotateFlipType.Rotate90FlipNone)
                {
                    startPoint = new Point(imageSize.Height - startRect.Bottom, startRect.Left);
                }
                else if (rotateFlipType == RotateFlipType.Rotate90FlipX)
                {
                    startPoint = new Point(startRect.Top, startRect.Left);
                }
                else if (rotateFlipType == RotateFlipType.Rotate270FlipX)
                {
                    startPoint = new Point(imageSize.Height - startRect.Bottom, imageSize.Width - startRect.Right);
                }
                else
                {
                    size = startRect.Size;
                    if (rotateFlipType == RotateFlipType.Rotate180FlipNone)
                        startPoint = new Point(imageSize.Width - startRect.Right, imageSize.Height - startRect.Bottom);
                    else if (rotateFlipType == RotateFlipType.RotateNoneFlipX)
                        startPoint = new Point(imageSize.Width - startRect.Right, startRect.Top);
                    else if (rotateFlipType == RotateFlipType.RotateNoneFlipY)
                        startPoint = new Point(startRect.Left, imageSize.Height - startRect.Bottom);
                    else
                        startPoint = startRect.Location;
                }
                rotatedRect = new Rectangle(startPoint, size);
            }
            return rotatedRect;
        }

		/// <summary>
		/// A null capture, meaning no usable rectangle and extractAll false, leaves the clipboard
		/// untouched. Passing true to SetDataObject keeps the data available after the application
		/// exits.
		/// </summary>
		public void CopyToClipBoard(Rectangle extractionRectangle, bool extractAll)
		{
            Image image = CaptureImage(extractionRectangle, extractAll);
			if (image != null)
			{
				DataObject copyData = new DataObject();
				copyData.SetData(DataFormats.Bitmap, true, image);
				System.Windows.Forms.Clipboard.SetDataObject(copyData, true);
			}
		}

        /// <summary>
        /// A rectangle with non-zero size yields a sub-bitmap. Otherwise, when extractAll is set,
        /// it yields the displayed Image object itself, not a copy. Image must be a Bitmap, or the
        /// cast throws.
        /// </summary>
        public Image CaptureImage(Rectangle extractionRectangle, bool extractAll)
        {
            Image image = null;
            if (extractionRectangle != Rectangle.Empty
                && !extractionRectangle.IsEmpty
                && extractionRectangle.Width != 0
                && extractionRectangle.Height != 0)
            {
                image = ImageHelper.ExtractSubBitmap((Bitmap)Image, extractionRectangle);
            }
            else if (extractAll)
            {
                image = Image;
            }
            return image;
        }
		#endregion

		#region Image display overrides

		/// <summary>
		/// The base class paints the image first, so the selection overlay is drawn on top of it
		/// during every repaint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(selectionImagePixelRectangle != Rectangle.Empty
				&& selectionImagePixelRectangle.Width != 0
				&& selectionImagePixelRectangle.Height != 0)
			{
				DrawSelectionInteriorAndExterior(e.Graphics, selectionImagePixelRectangle);
			}
		}

		/// <summary>
		/// WholeImage, Width and Height depend on the client size, so the zoom is recomputed on
		/// each resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RefreshImageLayout();
		}

		/// <summary>
		/// Any press hides the tooltip. A press outside the selection clears it, and a press with
		/// no selection inside the image area starts a band. A press inside an existing selection
		/// keeps it, so the following mouse up can zoom to it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
		    Point clientPoint = new Point(e.X, e.Y);

            this.Focus();

			if(toolTip != null)
			{
				toolTip.Dispose();
				toolTip = null;
			}

			if( Image != null && Image.Width > 0 && Image.Height > 0)
			{
                if (e.Button == MouseButtons.Right)
                {
                    // ImageClick is raised once, on mouse up.
                }
				else if (selectable && !preventSelection)
				{
					// Invalidate comes first because setting Empty draws nothing; the repaint is
					// what removes the old overlay.
					if(selectionImagePixelRectangle != Rectangle.Empty
						&& !selectionImagePixelRectangle.Contains(this.ClientToImage(clientPoint)))
					{
						Invalidate();
						SelectionImagePixelRectangle = Rectangle.Empty;
					}

					if (selectionImagePixelRectangle == Rectangle.Empty
                        && IsPointWithinImageClientArea( clientPoint))
					{
                        rubberBand = new RubberBand(this);
                        // rubberBanding is true only when StartIt accepts the point.
                        rubberBanding = rubberBand.StartIt(clientPoint, this.PointToScreen(clientPoint));
					}
				}
			}
			base.OnMouseDown(e);
		}

        /// <summary>
        /// Background colour passed to DrawReversibleFrame, which picks a frame colour that
        /// contrasts with it.
        /// </summary>
        private static Color rubberBandColor = Color.AliceBlue;

		/// <summary>
		/// While dragging, only the band moves; otherwise the cursor is chosen from what is under
		/// the pointer.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            Point clientPoint = new Point(e.X, e.Y);

            if (rubberBanding)
            {
                Point screenPoint = this.PointToScreen(clientPoint);
                rubberBand.UpdateIt(clientPoint, this.PointToScreen(clientPoint));
            }
            else
            {
                ChooseAppopriateCursor(e);
            }
			base.OnMouseMove(e);
		}

        /// <summary>
        /// Cursor priority: rectangle-select while dragging, zoom over the selection, default
        /// elsewhere.
        /// </summary>
        private void ChooseAppopriateCursor(MouseEventArgs e)
        {
            if (rubberBanding)
            {
                this.Cursor = RectSelectCursor;
                return;
            }

            if (SelectionImagePixelRectangle != Rectangle.Empty)
            {
                if (SelectionImagePixelRectangle.Contains(
                    this.ClientToImage(new Point(e.X, e.Y))))
                {
                    this.Cursor = ZoomCursor;
                    return;
                }
            }
            this.Cursor = Cursors.Default;
        }

		/// <summary>
		/// The drag branch wins, so the release that creates a selection never zooms; zooming needs
		/// a later click inside it. The right-button and zoom branches are therefore reached only
		/// when no drag is active.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (rubberBanding)
			{
                Point clientPoint = new Point(e.X, e.Y);
                // EndIt ignores this point and uses the last point from UpdateIt, then stores the
                // selection through the property.
                rubberBand.EndIt(clientPoint, this.PointToScreen(clientPoint), true);
                rubberBanding = false;

				// A click without movement leaves the selection Empty, so no tooltip or
				// ImageSelect follows.
				if(selectionImagePixelRectangle.Width > 0
					&& selectionImagePixelRectangle.Height > 0)
				{
					if(toolTip == null)
					{
						toolTip = new ToolTip();
					}
					// The tooltip text is the selection's Rectangle.ToString value, in image
					// pixels.
					toolTip.SetToolTip(this, selectionImagePixelRectangle.ToString());
					toolTip.ShowAlways = false;

                    if (ImageSelect != null)
                    {
                        RubberBandSelectEventArgs eventArgs = new RubberBandSelectEventArgs();
                        eventArgs.selectionMode = SelectionMode;
                        eventArgs.selectedImagePixels = SelectionImagePixelRectangle;
                        eventArgs.mouseEvent = e;
                        ImageSelect(this, eventArgs);
                    } 
				}
			}
            else if (e.Button == MouseButtons.Right)
            {
               if (ImageClick != null)
               {
                   RubberBandSelectEventArgs eventArgs = new RubberBandSelectEventArgs();
                   eventArgs.selectionMode = SelectionMode;
                   eventArgs.selectedImagePixels = SelectionImagePixelRectangle;
                   eventArgs.mouseEvent = e;
                   ImageClick(this, eventArgs);
               } 
            }
			else if (this.SelectionMode ==  SelectionMode.Zoom)
			{
				ZoomOnSelectedRegion();
			}

            ChooseAppopriateCursor(e);

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Zooming is raised only when ZoomToRectangle accepts the selection, that is at least 2
		/// pixels each way.
		/// </summary>
		private void ZoomOnSelectedRegion()
		{
			if (ZoomToRectangle(selectionImagePixelRectangle))
            {
				if( Zooming != null)
				{
					Zooming(this, new RenderingEventArgs(_zoomedRatio));
				}
			}
		}

        /// <summary>
        /// Loaded at most once and then reused; it stays null while Resourcer is null.
        /// </summary>
        private System.Windows.Forms.Cursor ZoomCursor
        {
            get
            {
                if (zoomCursor == null
                    && Resourcer != null)
                {
                    zoomCursor = CursorHelper.GetCursor("ScanToPDFUI.WinForms.Resources.Cursors.zoomin.cur");
                }
                return zoomCursor;
            }
        }

        private System.Windows.Forms.Cursor RectSelectCursor
        {
            get
            {
                if (rectSelectCursor == null
                    && Resourcer != null)
                {
                    rectSelectCursor = CursorHelper.GetCursor("ScanToPDFUI.WinForms.Resources.Cursors.rectangleselect.cur");
                }
                return rectSelectCursor;
            }
        }
        /// <summary>
        /// Alpha 32 out of 255 gives a fill about 12.5% opaque, so the image stays visible under
        /// the selection.
        /// </summary>
        private Brush InteriorBrush
        {
            get
            {
                if( interiorBrush == null)
                {
                    interiorBrush = new SolidBrush(Color.FromArgb(32, 96, 96, 255));
                }
                return interiorBrush;
            }
        }
        /// <summary>
        /// Drawing outside OnPaint is not kept; the next repaint redraws the overlay from OnPaint.
        /// </summary>
        private void DrawSelectionInteriorAndExterior(Rectangle selectionRectangle)
        {
            using (Graphics g = this.CreateGraphics())
            {
                DrawSelectionInteriorAndExterior(g, selectionRectangle);
            }
        }
        /// <summary>
        /// The rectangle is in image pixels; the transform from BitmapToDisplayMatrix maps it to
        /// display coordinates. Compositing, smoothing and pixel offset modes are saved and
        /// restored around the drawing.
        /// </summary>
        private void DrawSelectionInteriorAndExterior(Graphics g, Rectangle selectionRectangle)
        {
            if (selectionRectangle == Rectangle.Empty)
            {
                return;
            }

            using (Matrix bitmapToDisplay = BitmapToDisplayMatrix)
                g.Transform = bitmapToDisplay;

            System.Drawing.Drawing2D.CompositingMode cm = g.CompositingMode;
            g.CompositingMode = CompositingMode.SourceOver;

            SmoothingMode oldSM = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.Default;

            PixelOffsetMode oldPixelOffset = g.PixelOffsetMode;
            g.PixelOffsetMode = PixelOffsetMode.None;

            // Inset by one pixel each side: a selection of (10,10,20,20) is drawn as
            // (11,11,18,18), so the outline stays inside the selected pixels.
            Rectangle drawRect = selectionRectangle;
            drawRect.Width -= 2;
            drawRect.Height -= 2;
            drawRect.Offset(1, 1);

            g.FillRectangle(InteriorBrush, drawRect);
            g.DrawRectangle(Pens.SlateGray, drawRect);

            g.PixelOffsetMode    = oldPixelOffset;
            g.SmoothingMode      = oldSM;
            g.CompositingMode    = cm;
        }

		#endregion
		#region Image Rendering

		/// <summary>
		/// Setting this re-lays out immediately; ZoomOnRatio can set the field alone when it needs
		/// to defer that.
		/// </summary>
		public ImageRendering ImageRendering
		{
			get
			{
				return imageRendering;
			}
			set
			{
				imageRendering = value;
				RefreshImageLayout();
			}
		}

        /// <summary>
        /// With immediate false only the fields change; the caller must call RefreshImageLayout
        /// later, as ZoomToRectangle does once the scroll position is ready.
        /// </summary>
        public void ZoomOnRatio(float ratio, bool immediate)
        {
            _zoomedRatio = ratio;
            if(immediate)
            {
                this.ImageRendering = ImageRendering.Zoomed;
            }
            else
            {
                imageRendering = ImageRendering.Zoomed;
            }
        }

		/// <summary>
		/// Without an image nothing changes. In Zoomed mode, layout resumes before
		/// AutoScrollPosition is set, so the scroll range already fits the new size. Rendering
		/// values not listed in the switch fall back to zoom 1.
		/// </summary>
		public void RefreshImageLayout()
		{
			if(Image == null)
			{
				return;
			}
			try
			{
				this.SuspendLayout();
				if(imageRendering == ImageRendering.Zoomed)
				{
					Zoom = _zoomedRatio;
					this.ResumeLayout();
					
					AutoScrollPosition = _scrollPosition;
				}
				else
				{
					float zoom = 1;
					switch(imageRendering)
					{
						case ImageRendering.WholeImage:
						case ImageRendering.Width:
						case ImageRendering.Height:
							zoom = GetSpecificDisplayRatio(imageRendering);
							break;
						case ImageRendering.Percent200:
							zoom = 2F;
							break;
						case ImageRendering.Percent100:
							zoom = 1F;
							break;
						case ImageRendering.Percent75:
							zoom = .75F;
							break;
						case ImageRendering.Percent50:	
							zoom = .5F;
							break;
						case ImageRendering.Percent25:
							zoom = .25F;
							break;
					}
					Zoom = zoom;
					this.ResumeLayout();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Example: client 800x600 and image 1600x1000 give ratioX 0.5 and ratioY 0.6, so
		/// WholeImage returns 0.5. Width returns ratioX only while ratioY is below 1. Otherwise the
		/// client width is reduced by a default scroll bar's width, read from a new VScrollBar
		/// instance; Height is the mirror case.
		/// </summary>
		private float GetSpecificDisplayRatio(ImageRendering imageRendering)
		{
			int clientWidth = ClientSize.Width;
			int clientHeight = ClientSize.Height;
			
			float ratioX = (float)clientWidth / Image.Width;
			float ratioY = (float)clientHeight / Image.Height;

			if(imageRendering == ImageRendering.WholeImage)
			{
				return Math.Min(ratioX, ratioY);
			}
			else if(imageRendering == ImageRendering.Width)
			{
				if (ratioY < 1)
				{
					return ratioX;
				}
				ratioX = (float)(clientWidth - new VScrollBar().Width) / Image.Width;
				return ratioX;
			}
			else
			{
				if (ratioX < 1)
				{
					return ratioY;
				}
				ratioY = (float)(clientHeight - new HScrollBar().Height) / Image.Height;
				return ratioY;
			}
		}

		#endregion
		#region ZoomToRectangle

		/// <summary>
		/// Example: selection (10,20,100,50) in an 800x600 client gives centre (60,45) and ratio
		/// min(8,12) = 8. The first pass applies the zoom so ImageToClient uses it. The scroll
		/// position then puts that centre mid-client, and the second pass applies that scroll.
		/// </summary>
		private bool ZoomToRectangle(Rectangle selectionBounds)
		{
            // Cleared before the size test, so a selection rejected as too small is still
            // discarded.
            SelectionImagePixelRectangle = Rectangle.Empty;
            if(selectionBounds.Width < 2 || selectionBounds.Height < 2)
            {
                return false;
			}

			Point imageCenter = new Point(
				(selectionBounds.Left + selectionBounds.Right + 1) / 2,
				(selectionBounds.Top + selectionBounds.Bottom + 1) / 2);

            float zoomRatio = Math.Min((float) this.ClientSize.Width / (float) selectionBounds.Width,
                                       (float) this.ClientSize.Height/ (float) selectionBounds.Height);

            ZoomOnRatio( zoomRatio, true);
            RefreshImageLayout();

            Point clientPoint = ImageToClient (imageCenter);

            Point scrollPosition = new Point(clientPoint.X - this.ClientSize.Width / 2,
                clientPoint.Y - this.ClientSize.Height / 2);

			ZoomOnRatio( zoomRatio, false);
            _scrollPosition = scrollPosition;
            RefreshImageLayout();
			return true;
		}

        /// <summary>
        /// Rectangle form of ClientToImage; the RubberBand uses it to turn its client rectangle
        /// into image pixels.
        /// </summary>
        private Rectangle TranslateIntoPixelCoordinates (Rectangle displayCoordinates)
        {   
            return ClientToImage(displayCoordinates);
        }
        /// <summary>
        /// Bounds are strict, so row and column 0 are excluded. The upper limit is the image size
        /// scaled by Zoom, compared with the raw client point.
        /// </summary>
        private bool IsPointWithinImageClientArea(Point newPoint)
        {
            return newPoint.X > 0 && newPoint.Y > 0 &&
                    newPoint.X < (int)(Image.Width  * Zoom) && newPoint.Y < (int)(Image.Height * Zoom);
        }

        /// <summary>
        /// Example: Zoom 0.5 on a 1000x800 image (scaled 500x400) in a 600x300 client turns
        /// (700,-5) into (500,0): each axis is capped by the client and the scaled image, then
        /// floored at 0.
        /// </summary>
        private Point ForcePointWithinImageClientArea(Point newPoint)
        {
            newPoint.X = Math.Min(this.ClientSize.Width , newPoint.X);
            newPoint.X = Math.Min((int) (Image.Width * Zoom), newPoint.X);

            newPoint.Y = Math.Min(this.ClientSize.Height, newPoint.Y);
            newPoint.Y = Math.Min((int)(Image.Height * Zoom), newPoint.Y);

            newPoint.X = Math.Max(0, newPoint.X);
            newPoint.Y = Math.Max(0, newPoint.Y);

            return newPoint;
        }

        private Rectangle SRectangleToScreen(Rectangle rect)
        {
            return RectangleToScreen(rect);
        }

		#endregion
        #region RubberBand

        /// <summary>
        /// A new RubberBand is created for each drag; rubberBanding stays true from an accepted
        /// StartIt until the next mouse up.
        /// </summary>
        private RubberBand rubberBand = null;
        private bool rubberBanding = false;


        /// <summary>
        /// Draws the drag frame as a reversible frame in screen coordinates; the w-prefixed points
        /// are in client coordinates and the s-prefixed points are on screen.
        /// </summary>
        private class RubberBand
        {
            private ImageDisplay parent;
            private bool isVisible = false;

            /// <summary>
            /// The -1 values act as markers: GetDrawRectangle returns Empty until UpdateIt has
            /// stored a clamped, non-negative offset.
            /// </summary>
            private Point wStartPoint = new Point(-1, -1);
            private Point wOffsetPoint = new Point(-1, -1);

            private Point sStartPoint = new Point(-1, -1);
            private Point sOffsetPoint = new Point(-1, -1);

            private Rectangle previouslyDrawnRect = Rectangle.Empty;
            public RubberBand(ImageDisplay parent)
            {
                this.parent = parent;
            }

            public bool StartIt(Point ctrlPoint, Point screenPoint)
            {
                if (parent.IsPointWithinImageClientArea(ctrlPoint))
                {
                    wStartPoint = ctrlPoint;
                    sStartPoint = screenPoint;
                    isVisible = true;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// clearIt erases the frame still on screen before the selection is stored; the
            /// resulting property set draws the overlay.
            /// </summary>
            public void EndIt(Point ctrlPoint, Point screenPoint, bool clearIt)
            {
                Rectangle drawRect = GetDrawRectangle(wStartPoint, wOffsetPoint);
                if (clearIt)
                {
                    UnDrawRubberBand();
                }
                isVisible = false;
                parent.SelectionImagePixelRectangle = 
                    parent.TranslateIntoPixelCoordinates(drawRect);
            }

            /// <summary>
            /// The offset is clamped to the visible scaled image, so the selection cannot extend
            /// past the image or the client area.
            /// </summary>
            public void UpdateIt(Point ctrlPoint, Point screenPoint)
            {
                if (!isVisible)
                { return; }
                wOffsetPoint = parent.ForcePointWithinImageClientArea(ctrlPoint);
                sOffsetPoint = screenPoint;
                Paint();
            }

            /// <summary>
            /// Reversible frames toggle the screen, so the previous frame is erased before the new
            /// one is drawn. A zero-width or zero-height drag leaves nothing drawn.
            /// </summary>
            private void Paint()
            {
                if (!isVisible)
                    return;

                UnDrawRubberBand();

                Size changeDelta = new Size(wOffsetPoint.X - wStartPoint.X, 
                    wOffsetPoint.Y - wStartPoint.Y);

                if (changeDelta.Width == 0 || changeDelta.Height == 0)
                { return; }

                Rectangle drawRect = GetDrawRectangle(wStartPoint, wOffsetPoint);
                drawRect = parent.SRectangleToScreen(drawRect);

                DrawRubberBand(drawRect);
            }

            /// <summary>
            /// Normalises from wStartPoint, so dragging up or left also works: start (50,40) with
            /// offset (20,10) gives (20,10,30,30).
            /// </summary>
            private Rectangle GetDrawRectangle(Point startPoint, Point offsetPoint)
            {
                if (offsetPoint.X < 0 || offsetPoint.Y < 0)
                {
                    return Rectangle.Empty;
                }
                Point topLeft = new Point(Math.Min(wStartPoint.X, offsetPoint.X),
                        Math.Min(wStartPoint.Y, offsetPoint.Y));
                Point bottomRight = new Point(Math.Max(wStartPoint.X, offsetPoint.X),
                        Math.Max(wStartPoint.Y, offsetPoint.Y));

                return new Rectangle (topLeft, 
                    new Size(bottomRight.X - topLeft.X,
                    bottomRight.Y - topLeft.Y));
            }


            /// <summary>
            /// previouslyDrawnRect records what is on screen so exactly that frame can be toggled
            /// off later.
            /// </summary>
            private void DrawRubberBand(Rectangle drawRect)
            {
                DrawUndrawReversibleFrame(drawRect);
                previouslyDrawnRect = drawRect;
            }

            /// <summary>
            /// Repeating the same DrawReversibleFrame call restores the screen; clearing the record
            /// prevents a double toggle that would redraw the frame.
            /// </summary>
            private void UnDrawRubberBand()
            {
                if (previouslyDrawnRect != Rectangle.Empty)
                {
                    DrawUndrawReversibleFrame(previouslyDrawnRect);
                    previouslyDrawnRect = Rectangle.Empty;
                }
            }

            private void DrawUndrawReversibleFrame(Rectangle drawRect)
            {
                System.Windows.Forms.ControlPaint.DrawReversibleFrame(drawRect,
                    rubberBandColor, FrameStyle.Dashed);
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the selection mode, the selection in image pixels and the mouse event to ImageSelect
    /// and ImageClick handlers.
    /// </summary>
    public class RubberBandSelectEventArgs : EventArgs
    {
        public MouseEventArgs mouseEvent;
        public SelectionMode selectionMode = SelectionMode.Select;
        public System.Drawing.Rectangle selectedImagePixels = Rectangle.Empty;
    }

    public class ImageRotateEventArgs : EventArgs
    {
        /// <summary>
        /// The default is replaced by the constructor argument.
        /// </summary>
        public RotateFlipType RotateFlipType = RotateFlipType.Rotate90FlipNone;

        public ImageRotateEventArgs(RotateFlipType rotateFlipType)
        {
            RotateFlipType = rotateFlipType;
        }
    }

	public class RenderingEventArgs : EventArgs
	{
		/// <summary>
		/// The zoom ratio that ZoomToRectangle applied, passed to Zooming handlers.
		/// </summary>
		public float zoomFactor = 1.0F;

		public RenderingEventArgs(float zoomFactor)
		{
			this.zoomFactor = zoomFactor;
		}
	}
}
