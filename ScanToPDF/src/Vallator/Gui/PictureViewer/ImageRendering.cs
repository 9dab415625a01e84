using System;

namespace Vallator.Gui.PictureViewer
{
    /// <summary>
    /// How the image display fits the image; the first eight follow the order of the viewer's zoom list.
    /// </summary>
    public enum ImageRendering
    {
        WholeImage,
        Width,
        Height,
        Percent200,
        Percent100,
        Percent75,
        Percent50,
        Percent25,
        Zoomed,
    }
}
