using System;

namespace Vallator.Gui.PictureViewer
{
    /// <summary>
    /// Handler of the image display's zoom notification.
    /// </summary>
    public delegate void RenderingEventHandler(object sender, RenderingEventArgs e);
}
