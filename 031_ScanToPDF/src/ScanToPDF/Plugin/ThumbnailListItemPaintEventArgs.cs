using System.Windows.Forms;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A thumbnail being drawn; plug-ins draw over it.
    /// </summary>
    public class ThumbnailListItemPaintEventArgs : ScanToPDFBaseEventArgs
    {
        public ThumbnailListItemPaintEventArgs(IScanToPDF scanToPDFInstance, IThumbnailListBoxItem item, DrawItemEventArgs drawItemEventArgs)
            : base(scanToPDFInstance)
        {
            Item = item;
            DrawItemEventArgs = drawItemEventArgs;
        }

        public IThumbnailListBoxItem Item { get; private set; }

        public DrawItemEventArgs DrawItemEventArgs { get; private set; }
    }
}
