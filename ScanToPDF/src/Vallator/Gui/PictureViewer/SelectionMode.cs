using System;

namespace Vallator.Gui.PictureViewer
{
    /// <summary>
    /// What a rubber band drawn on the image display does: select an area or zoom into it.
    /// </summary>
    public enum SelectionMode
    {
        Select,
        Zoom,
    }
}
