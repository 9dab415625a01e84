using System;
using System.Drawing;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A panel of the main window that plug-ins put their controls on.
    /// </summary>
    public interface IClientAreaPanel
    {
        void AddClientControls(params Object[] controls);
        void RemoveClientControls(params Object[] controls);
        Size Size { get; }
    }
}
