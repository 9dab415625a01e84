using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.DocumentIndexing.CSharpRectTracker
{
    /// <summary>
    /// A frame with handles around a control of the index-field dialog in design mode: dragging the frame
    /// moves the control, dragging a handle resizes it. The frame covers only the border around the
    /// control, which stays visible and usable inside.
    /// </summary>
    public class RectTracker : Control
    {
        private const int Border = 6;
        private readonly Control target;
        private Point dragStart;
        private Rectangle boundsAtStart;
        private int handle = -1;

        public RectTracker(Control target)
        {
            this.target = target;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Places the frame around the control and shows it.
        /// </summary>
        public void Draw()
        {
            Rectangle outer = Rectangle.Inflate(target.Bounds, Border, Border);
            Bounds = outer;
            using (Region region = new Region(new Rectangle(Point.Empty, outer.Size)))
            {
                region.Exclude(new Rectangle(Border, Border, target.Width, target.Height));
                Region = region.Clone();
            }
            Invalidate();
        }

        /// <summary>
        /// The eight handles (corners and edge middles, clockwise from the top left), in the frame's coordinates.
        /// </summary>
        private Rectangle[] Handles
        {
            get
            {
                int w = Width - Border, h = Height - Border, mx = (Width - Border) / 2, my = (Height - Border) / 2;
                return new[]
                {
                    new Rectangle(0, 0, Border, Border), new Rectangle(mx, 0, Border, Border), new Rectangle(w, 0, Border, Border),
                    new Rectangle(w, my, Border, Border), new Rectangle(w, h, Border, Border), new Rectangle(mx, h, Border, Border),
                    new Rectangle(0, h, Border, Border), new Rectangle(0, my, Border, Border),
                };
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                e.Graphics.DrawRectangle(pen, Border / 2, Border / 2, Width - Border, Height - Border);
            foreach (Rectangle r in Handles)
            {
                e.Graphics.FillRectangle(Brushes.White, r);
                e.Graphics.DrawRectangle(Pens.Black, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragStart = Parent != null ? Parent.PointToClient(PointToScreen(e.Location)) : e.Location;
            boundsAtStart = target.Bounds;
            handle = Array.FindIndex(Handles, r => r.Contains(e.Location));
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int over = Array.FindIndex(Handles, r => r.Contains(e.Location));
            Cursor = over < 0 ? Cursors.SizeAll : (over % 4 == 0 ? Cursors.SizeNWSE : over % 4 == 2 ? Cursors.SizeNESW : over % 4 == 1 ? Cursors.SizeNS : Cursors.SizeWE);
            if (!Capture || e.Button != MouseButtons.Left || Parent == null)
                return;
            Point now = Parent.PointToClient(PointToScreen(e.Location));
            target.Bounds = Track(boundsAtStart, handle, now.X - dragStart.X, now.Y - dragStart.Y);
            Draw();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
            handle = -1;
        }

        /// <summary>
        /// The bounds after a drag by (dx, dy): moved when no handle is held, else the handle's edges follow.
        /// </summary>
        private static Rectangle Track(Rectangle r, int handle, int dx, int dy)
        {
            if (handle < 0)
                return new Rectangle(r.X + dx, r.Y + dy, r.Width, r.Height);
            int left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
            if (handle == 0 || handle == 6 || handle == 7) left += dx;
            if (handle == 2 || handle == 3 || handle == 4) right += dx;
            if (handle == 0 || handle == 1 || handle == 2) top += dy;
            if (handle == 4 || handle == 5 || handle == 6) bottom += dy;
            return Rectangle.FromLTRB(left, top, Math.Max(right, left + Border), Math.Max(bottom, top + Border));
        }
    }
}
