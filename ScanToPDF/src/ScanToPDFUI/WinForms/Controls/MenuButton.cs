/*
 * A button that opens its context menu just below itself on a left-button press, and draws a small
 * downward triangle near its right edge, dark when enabled and shadow-coloured when disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDFUI.WinForms.Controls
{
    public class MenuButton : System.Windows.Forms.Button
    {
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (this.ContextMenuStrip != null && mevent.Button == MouseButtons.Left)
            {
                // Showing at (0, Height) in client coordinates puts the menu's top-left corner at
                // the button's bottom-left corner.
                this.ContextMenuStrip.Show(this, 0, this.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // The triangle is 7 pixels wide and 4 tall, 14 pixels in from the right edge; 7 / 2 is
            // integer division, so the tip is at x + 3, and for a 75x23 button the points are
            // (61,10), (68,10) and (64,14).
            int dividerX = this.ClientRectangle.Width - 14;
            int dividerY = this.ClientRectangle.Height / 2 - 1;
            Point downarrow0 = new Point(dividerX,             dividerY    );
            Point downarrow1 = new Point(dividerX +     7,     dividerY    );
            Point downarrow2 = new Point(dividerX +     7 / 2, dividerY + 4);

            pevent.Graphics.FillPolygon(
                this.Enabled ? 
                    SystemBrushes.ControlText :
                    SystemBrushes.ButtonShadow
                    ,
                new Point[] {downarrow0, downarrow1, downarrow2});
        }
    }
}
