using System.Windows.Forms;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The page context menu being built; plug-ins add items to it or hide the optional ones.
    /// </summary>
    public class BuildMenuEventArgs : ScanToPDFBaseEventArgs
    {
        public BuildMenuEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page, ContextMenuStrip contextMenu)
            : base(scanToPDFInstance)
        {
            Page = page;
            ContextMenu = contextMenu;
        }

        public ScanToPDFPage Page { get; private set; }

        public ContextMenuStrip ContextMenu { get; private set; }

        /// <summary>The menu being built (the same as ContextMenu).</summary>
        public ContextMenuStrip Menu { get { return ContextMenu; } }

        public bool ShowSaveAsTemplate { get; set; }

        public bool ShowImageCrop { get; set; }

        public bool ShowSelectDocument { get; set; }
    }
}
