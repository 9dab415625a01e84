using System.Windows.Forms;
using Vallator.Gui.ThumbnailListBox;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A thumbnail being drawn; plug-ins draw over it.
    /// </summary>
    public class ThumbnailListItemPaintEventArgs : ScanToPDFBaseEventArgs
    {
        public ThumbnailListItemPaintEventArgs(IScanToPDF scanToPDFInstance, ThumbnailListBoxItem item, DrawItemEventArgs drawItemEventArgs)
            : base(scanToPDFInstance)
        {
            ListThumbnailItem = item;
            ItemDrawEventArgs = drawItemEventArgs;
        }

        /// <summary>The item drawn (its page).</summary>
        public ThumbnailListBoxItem ListThumbnailItem { get; private set; }

        /// <summary>The drawing of the item: its graphics, bounds and font.</summary>
        public DrawItemEventArgs ItemDrawEventArgs { get; private set; }
    }
}
