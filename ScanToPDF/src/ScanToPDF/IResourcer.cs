using System;
using System.Collections.Generic;
using System.Drawing;
using ScanToPDF.Plugin;

namespace ScanToPDF
{
    /// <summary>
    /// Gives icons, images and image lists, asking the registered resource suppliers in turn.
    /// </summary>
    public interface IResourcer
    {
        object GetResource(ResourceTypes resourceType, string resourceKey);
        List<Image> GetImageList(string folder, Type resourceEnumType, Size size);
    }
}
