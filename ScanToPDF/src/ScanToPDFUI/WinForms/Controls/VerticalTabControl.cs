using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDFUI.WinForms.Controls
{
    /// <summary>
    /// A tab control with its tabs down one side (Alignment Left or Right), each tab's title drawn level.
    /// </summary>
    public class VerticalTabControl : TabControl
    {
        public VerticalTabControl()
        {
            Alignment = TabAlignment.Left;
            SizeMode = TabSizeMode.Fixed;
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Multiline = true;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            TabPage page = TabPages[e.Index];
            Rectangle bounds = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.Control))
                e.Graphics.FillRectangle(back, bounds);
            TextRenderer.DrawText(e.Graphics, page.Text, Font, bounds, selected ? SystemColors.HighlightText : SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            base.OnDrawItem(e);
        }
    }
}
