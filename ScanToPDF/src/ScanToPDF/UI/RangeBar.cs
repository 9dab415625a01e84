using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.UI
{
    /// <summary>
    /// A bar with a scale on which a range of values is chosen by dragging its start and end marks.
    /// </summary>
    public class RangeBar : Control
    {
        public enum RangeBarOrientation { Horizontal, Vertical }

        public enum TopBottomOrientation { Top, Bottom }

        private const int Edge = 8;
        private int minimumValue;
        private int maximumValue = 100;
        private int startValue;
        private int endValue;
        private int dragging = -1;

        public RangeBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Divisions = 10;
            HeightOfBar = 8;
            HeightOfMark = 20;
            HeightOfTick = 4;
            InnerColor = Color.SlateGray;
        }

        /// <summary>
        /// Raised when the start or the end value changes.
        /// </summary>
        public event EventHandler RangeChanged;

        public RangeBarOrientation Orientation { get; set; }

        /// <summary>
        /// The side of the bar where the scale is drawn.
        /// </summary>
        public TopBottomOrientation ScaleOrientation { get; set; }

        /// <summary>
        /// The number of steps of the scale.
        /// </summary>
        public int Divisions { get; set; }

        public int HeightOfBar { get; set; }

        public int HeightOfMark { get; set; }

        public int HeightOfTick { get; set; }

        /// <summary>
        /// The colour of the bar between the two marks.
        /// </summary>
        public Color InnerColor { get; set; }

        public int MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; SetValues(startValue, endValue); }
        }

        public int MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; SetValues(startValue, endValue); }
        }

        public int StartValue
        {
            get { return startValue; }
            set { SetValues(value, endValue); }
        }

        public int EndValue
        {
            get { return endValue; }
            set { SetValues(startValue, value); }
        }

        private void SetValues(int start, int end)
        {
            start = Math.Max(minimumValue, Math.Min(maximumValue, start));
            end = Math.Max(minimumValue, Math.Min(maximumValue, end));
            if (start == startValue && end == endValue)
                return;
            startValue = start;
            endValue = end;
            Invalidate();
            if (RangeChanged != null)
                RangeChanged(this, EventArgs.Empty);
        }

        private int Length
        {
            get { return Math.Max(1, (Orientation == RangeBarOrientation.Horizontal ? ClientSize.Width : ClientSize.Height) - 2 * Edge); }
        }

        private int Across
        {
            get { return Orientation == RangeBarOrientation.Horizontal ? ClientSize.Height : ClientSize.Width; }
        }

        private int ToPosition(int value)
        {
            int span = Math.Max(1, maximumValue - minimumValue);
            return Edge + (int)Math.Round((double)(value - minimumValue) * Length / span);
        }

        private int ToValue(int position)
        {
            int span = Math.Max(1, maximumValue - minimumValue);
            return minimumValue + (int)Math.Round((double)(position - Edge) * span / Length);
        }

        /// <summary>
        /// A rectangle given along and across the bar, turned for a vertical bar.
        /// </summary>
        private Rectangle Oriented(int along, int across, int length, int thickness)
        {
            return Orientation == RangeBarOrientation.Horizontal
                ? new Rectangle(along, across, length, thickness)
                : new Rectangle(across, along, thickness, length);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int barTop = (Across - HeightOfBar) / 2;
            int from = ToPosition(Math.Min(startValue, endValue)), to = ToPosition(Math.Max(startValue, endValue));
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, Oriented(Edge, barTop, Length, HeightOfBar));
            using (Brush inner = new SolidBrush(InnerColor))
                e.Graphics.FillRectangle(inner, Oriented(from, barTop, Math.Max(1, to - from), HeightOfBar));
            e.Graphics.DrawRectangle(SystemPens.ControlDark, Oriented(Edge, barTop, Length, HeightOfBar));

            int markTop = (Across - HeightOfMark) / 2;
            foreach (int value in new[] { startValue, endValue })
            {
                Rectangle mark = Oriented(ToPosition(value) - 3, markTop, 6, HeightOfMark);
                e.Graphics.FillRectangle(Enabled ? SystemBrushes.ControlDarkDark : SystemBrushes.ControlDark, mark);
            }

            int tickFrom = ScaleOrientation == TopBottomOrientation.Bottom ? markTop + HeightOfMark + 2 : markTop - 2 - HeightOfTick;
            for (int i = 0; i <= Math.Max(1, Divisions); i++)
            {
                int along = Edge + (int)Math.Round((double)i * Length / Math.Max(1, Divisions));
                Rectangle tick = Oriented(along, tickFrom, 0, HeightOfTick);
                e.Graphics.DrawLine(SystemPens.ControlText, tick.Left, tick.Top, tick.Right, tick.Bottom);
            }
        }

        /// <summary>
        /// Takes the mark nearest to the pointer.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            int position = Orientation == RangeBarOrientation.Horizontal ? e.X : e.Y;
            dragging = Math.Abs(position - ToPosition(startValue)) <= Math.Abs(position - ToPosition(endValue)) ? 0 : 1;
            MoveMark(position);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging >= 0)
                MoveMark(Orientation == RangeBarOrientation.Horizontal ? e.X : e.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = -1;
        }

        private void MoveMark(int position)
        {
            if (dragging == 0)
                StartValue = ToValue(position);
            else
                EndValue = ToValue(position);
        }
    }
}
