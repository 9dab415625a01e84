using System;

namespace ScanToPDF.Plugin
{
    public enum UIClientArea
    {
        FlostingWinTopLeft,
        FormMDIClientArea,
        MainForm,
        OptionsForm,
        PictureViewer,
    }
}
