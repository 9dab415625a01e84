using System.Windows.Forms;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The page context menu being built, or the items of a toolbar button's menu (Menu); plug-ins add items to it or
    /// hide the optional ones.
    /// </summary>
    public class BuildMenuEventArgs : ScanToPDFBaseEventArgs
    {
        public BuildMenuEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page, ContextMenuStrip contextMenu)
            : base(scanToPDFInstance)
        {
            Page = page;
            ContextMenu = contextMenu;
            Menu = contextMenu;
        }

        public BuildMenuEventArgs(IScanToPDF scanToPDFInstance, ToolStripItemCollection menu)
            : base(scanToPDFInstance)
        {
            Menu = menu;
        }

        /// <summary>
        /// The menu being built: the page context menu, or the items of the toolbar menu (RequestToolbarState).
        /// </summary>
        public object Menu { get; private set; }

        public ScanToPDFPage Page { get; private set; }

        public ContextMenuStrip ContextMenu { get; private set; }

        public bool ShowSaveAsTemplate { get; set; }

        public bool ShowImageCrop { get; set; }

        public bool ShowSelectDocument { get; set; }
    }
}
