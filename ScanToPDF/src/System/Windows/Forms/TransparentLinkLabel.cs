using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// A link label whose background shows its parent through.
    /// </summary>
    public class TransparentLinkLabel : LinkLabel
    {
        public TransparentLinkLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }
    }
}
