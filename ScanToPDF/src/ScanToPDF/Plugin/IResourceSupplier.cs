using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Something that holds resources (the main window, a plug-in) and hands them to the core's resourcer.
    /// </summary>
    public interface IResourceSupplier
    {
        bool SupplyResource(ResourceTypes resourceType, string resourceKey, out object result);
        bool SupplyImageList(string folder, Type resourceEnumType, Size size, out List<Image> result);
    }
}
