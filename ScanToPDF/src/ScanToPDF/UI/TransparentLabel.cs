using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.UI
{
    /// <summary>
    /// A label whose background shows its parent through.
    /// </summary>
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }
    }
}
