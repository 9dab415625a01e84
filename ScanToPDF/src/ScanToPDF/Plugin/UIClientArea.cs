using System;

namespace ScanToPDF.Plugin
{
    public enum UIClientArea
    {
        FlostingWinTopLeft,
        FormMDIClientArea,
        /// <summary>The panel of the main window that holds the floating windows: <see cref="FormMDIClientArea"/> under another name.</summary>
        CommonInstrumentPanel = FormMDIClientArea,
        MainForm,
        OptionsForm,
        PictureViewer,
    }
}
