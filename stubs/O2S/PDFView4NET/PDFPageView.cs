// Stand-in for O2S.Components.PDFView4NET.PDFPageView of the commercial O2S PDFView4NET library: a scrolling view
// of one page of a PDFDocument, the page rendered by Ghostscript (through the PDFRender4NET stand-in), with its
// highlight annotations drawn over it. In AddAnnotation mode a drag draws a new highlight annotation; in SelectAnnotation mode a click
// selects one, a drag moves it, a drag of its bottom-right corner resizes it and a right click asks for its menu.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using O2S.Components.PDFView4NET.Annotations;
using O2S.Components.PDFView4NET.Graphics;

namespace O2S.Components.PDFView4NET
{
    public class PDFPageView : Panel
    {
        private const int Handle = 8;
        private const float RenderResolution = 96f;

        private PDFDocument document;
        private PDFPage shownPage;
        private Bitmap pageImage;
        private string renderedFile;
        private int renderedPage = -1;
        private PDFAnnotation selected;
        private Point dragStart;
        private RectangleF dragRectangle;
        private bool dragging, resizing;

        public PDFPageView()
        {
            DoubleBuffered = true;
            BackColor = Color.Gray;
            DefaultHighlightAnnotationColor = Color.Yellow;
            ZoomMode = PDFZoomMode.FitWidth;
            Zoom = 100f;
        }

        public event EventHandler<AfterAnnotationAddEventArgs> AfterAnnotationAdd;
        public event EventHandler<AfterAnnotationMoveEventArgs> AfterAnnotationMove;
        public event EventHandler<AfterAnnotationResizeEventArgs> AfterAnnotationResize;
        public event EventHandler<AnnotationClickEventArgs> AnnotationClick;
        public event EventHandler<AnnotationContextMenuEventArgs> AnnotationContextMenu;

        public PDFDocument Document
        {
            get { return document; }
            set { document = value; Invalidate(); }
        }

        /// <summary>
        /// The page shown, from 0.
        /// </summary>
        public int PageNumber { get; set; }

        public UserInteractiveWorkMode WorkMode { get; set; }

        private PDFZoomMode zoomMode;
        public PDFZoomMode ZoomMode
        {
            get { return zoomMode; }
            set { zoomMode = value; Invalidate(); }
        }

        private float zoom;

        /// <summary>
        /// The zoom in percent, used in Custom zoom mode.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set { zoom = value; Invalidate(); }
        }

        public Color DefaultHighlightAnnotationColor { get; set; }

        public Point ScrollPosition
        {
            get { return new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y); }
            set { AutoScrollPosition = value; }
        }

        public void SelectAnnotation(PDFAnnotation annotation)
        {
            selected = annotation;
            Invalidate();
        }

        private PDFPage Page
        {
            get
            {
                PDFPage page = document != null && PageNumber >= 0 && PageNumber < document.Pages.Count ? document.Pages[PageNumber] : null;
                if (page != shownPage)
                {
                    if (shownPage != null)
                        shownPage.Annotations.CollectionChanged -= AnnotationsChanged;
                    if (page != null)
                        page.Annotations.CollectionChanged += AnnotationsChanged;
                    shownPage = page;
                }
                return page;
            }
        }

        private void AnnotationsChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Pixels of the view for a point of the page.
        /// </summary>
        private float Scale(PDFPage page)
        {
            switch (ZoomMode)
            {
                // From the size of the view less a scroll bar and the border, which doesn't change when the scroll bars
                // come and go (else the scale and the scroll bars would chase each other).
                case PDFZoomMode.FitWidth: return (float)Math.Max(0.05, (Width - SystemInformation.VerticalScrollBarWidth - 4) / page.Width);
                case PDFZoomMode.FitHeight: return (float)Math.Max(0.05, (Height - SystemInformation.HorizontalScrollBarHeight - 4) / page.Height);
                default: return Math.Max(0.05f, Zoom / 100f * 96f / 72f);
            }
        }

        /// <summary>
        /// The page as an image, rendered once a page by Ghostscript (PDFRender4NET); none when it can't be rendered.
        /// </summary>
        private Bitmap PageImage(PDFPage page)
        {
            if (renderedFile == document.FilePath && renderedPage == page.Index)
                return pageImage;
            if (pageImage != null)
                pageImage.Dispose();
            pageImage = null;
            renderedFile = document.FilePath;
            renderedPage = page.Index;
            try
            {
                using (O2S.Components.PDFRender4NET.PDFFile file = O2S.Components.PDFRender4NET.PDFFile.Open(document.FilePath))
                    pageImage = file.GetPageImage(page.Index, RenderResolution);
            }
            catch (Exception)
            {
            }
            return pageImage;
        }

        /// <summary>
        /// Where the annotation lies in the view, in pixels.
        /// </summary>
        private RectangleF ViewRectangle(PDFPage page, PDFAnnotation annotation, float scale)
        {
            PDFRectangle r = annotation.PDFRectangle;
            float left = (float)Math.Min(r.LLX, r.URX), top = (float)(page.Height - Math.Max(r.LLY, r.URY));
            return new RectangleF(left * scale + AutoScrollPosition.X, top * scale + AutoScrollPosition.Y, (float)r.Width * scale, (float)r.Height * scale);
        }

        /// <summary>
        /// A rectangle of the view turned into points from the bottom left of the page.
        /// </summary>
        private static PDFRectangle PageRectangle(PDFPage page, RectangleF view, float scale, Point scroll)
        {
            float left = (view.X - scroll.X) / scale, top = (view.Y - scroll.Y) / scale;
            return new PDFRectangle(new RectangleF(left, (float)page.Height - top - view.Height / scale, view.Width / scale, view.Height / scale));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PDFPage page = Page;
            if (page == null)
                return;
            float scale = Scale(page);
            Size size = new Size((int)(page.Width * scale), (int)(page.Height * scale));
            if (AutoScrollMinSize != size)
                AutoScrollMinSize = size;
            Rectangle pageArea = new Rectangle(AutoScrollPosition, size);
            Bitmap image = PageImage(page);
            if (image != null)
                e.Graphics.DrawImage(image, pageArea);
            else
                e.Graphics.FillRectangle(Brushes.White, pageArea);
            foreach (PDFAnnotation annotation in page.Annotations.Where(a => a != null && a.PDFRectangle != null))
            {
                PDFHighlightAnnotation highlight = annotation as PDFHighlightAnnotation;
                Color color = highlight != null && highlight.Color != null ? highlight.Color.Color : DefaultHighlightAnnotationColor;
                RectangleF r = dragging && annotation == selected ? dragRectangle : ViewRectangle(page, annotation, scale);
                using (Brush fill = new SolidBrush(Color.FromArgb(128, color)))
                    e.Graphics.FillRectangle(fill, r);
                e.Graphics.DrawRectangle(annotation == selected ? Pens.Red : Pens.Blue, r.X, r.Y, r.Width, r.Height);
                if (annotation == selected)
                    e.Graphics.FillRectangle(Brushes.Red, r.Right - Handle / 2, r.Bottom - Handle / 2, Handle, Handle);
                if (!string.IsNullOrEmpty(annotation.Contents))
                    e.Graphics.DrawString(annotation.Contents, Font, Brushes.Black, r.X + 2, r.Y + 2);
            }
            if (dragging && selected == null)
                e.Graphics.DrawRectangle(Pens.Red, dragRectangle.X, dragRectangle.Y, dragRectangle.Width, dragRectangle.Height);
        }

        private PDFAnnotation AnnotationAt(PDFPage page, Point location, float scale)
        {
            return page.Annotations.Reverse().FirstOrDefault(a => a != null && a.PDFRectangle != null && RectangleF.Inflate(ViewRectangle(page, a, scale), Handle / 2, Handle / 2).Contains(location));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            PDFPage page = Page;
            if (page == null)
                return;
            float scale = Scale(page);
            dragStart = e.Location;
            if (WorkMode == UserInteractiveWorkMode.AddAnnotation && e.Button == MouseButtons.Left)
            {
                selected = null;
                dragging = true;
                dragRectangle = new RectangleF(e.Location, SizeF.Empty);
                return;
            }
            PDFAnnotation hit = AnnotationAt(page, e.Location, scale);
            selected = hit;
            Invalidate();
            if (hit == null)
                return;
            if (AnnotationClick != null)
                AnnotationClick(this, new AnnotationClickEventArgs(hit));
            if (e.Button == MouseButtons.Right)
            {
                if (AnnotationContextMenu != null)
                    AnnotationContextMenu(this, new AnnotationContextMenuEventArgs(hit, e.Location));
                return;
            }
            RectangleF r = ViewRectangle(page, hit, scale);
            resizing = Math.Abs(e.X - r.Right) <= Handle && Math.Abs(e.Y - r.Bottom) <= Handle;
            dragRectangle = r;
            dragging = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PDFPage page = Page;
            if (!dragging || page == null)
                return;
            int dx = e.X - dragStart.X, dy = e.Y - dragStart.Y;
            if (selected == null)
                dragRectangle = RectangleF.FromLTRB(Math.Min(dragStart.X, e.X), Math.Min(dragStart.Y, e.Y), Math.Max(dragStart.X, e.X), Math.Max(dragStart.Y, e.Y));
            else
            {
                RectangleF r = ViewRectangle(page, selected, Scale(page));
                dragRectangle = resizing ? new RectangleF(r.X, r.Y, Math.Max(Handle, r.Width + dx), Math.Max(Handle, r.Height + dy)) : new RectangleF(r.X + dx, r.Y + dy, r.Width, r.Height);
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            PDFPage page = Page;
            if (!dragging || page == null)
                return;
            OnMouseMove(e);
            dragging = false;
            float scale = Scale(page);
            if (selected == null)
            {
                if (dragRectangle.Width < 2 || dragRectangle.Height < 2)
                    return;
                PDFHighlightAnnotation added = new PDFHighlightAnnotation { Color = new PDFRgbColor(DefaultHighlightAnnotationColor.R, DefaultHighlightAnnotationColor.G, DefaultHighlightAnnotationColor.B), Opacity = 1 };
                added.PDFRectangle = PageRectangle(page, dragRectangle, scale, AutoScrollPosition);
                page.Annotations.Add(added);
                selected = added;
                if (AfterAnnotationAdd != null)
                    AfterAnnotationAdd(this, new AfterAnnotationAddEventArgs(added));
            }
            else if (e.Location != dragStart)
            {
                selected.PDFRectangle = PageRectangle(page, dragRectangle, scale, AutoScrollPosition);
                if (resizing && AfterAnnotationResize != null)
                    AfterAnnotationResize(this, new AfterAnnotationResizeEventArgs(selected));
                else if (!resizing && AfterAnnotationMove != null)
                    AfterAnnotationMove(this, new AfterAnnotationMoveEventArgs(selected));
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && pageImage != null)
                pageImage.Dispose();
            base.Dispose(disposing);
        }
    }
}
