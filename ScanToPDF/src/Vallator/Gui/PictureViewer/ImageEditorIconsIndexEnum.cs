using System;

namespace Vallator.Gui.PictureViewer
{
    /// <summary>
    /// The icons of the picture viewer's tool bar, in the order of the "ImageEditor" image list.
    /// </summary>
    public enum ImageEditorIconsIndexEnum
    {
        RotateAntiClockwise,
        RotateClockwise,
        Delete,
        Copy,
        Restore,
        Deskew,
    }
}
