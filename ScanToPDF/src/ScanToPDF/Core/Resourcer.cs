using System;
using System.Collections.Generic;
using System.Drawing;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Asks the core's resource suppliers in turn; an image list that none supplies is made of blank
    /// images of the size asked, one an enum name, so that its indexes stay valid.
    /// </summary>
    public class Resourcer : IResourcer
    {
        private readonly List<IResourceSupplier> suppliers;

        public Resourcer(List<IResourceSupplier> suppliers)
        {
            this.suppliers = suppliers;
        }

        public object GetResource(ResourceTypes resourceType, string resourceKey)
        {
            foreach (IResourceSupplier supplier in suppliers.ToArray())
            {
                object result;
                if (supplier.SupplyResource(resourceType, resourceKey, out result))
                    return result;
            }
            return null;
        }

        public List<Image> GetImageList(string folder, Type resourceEnumType, Size size)
        {
            foreach (IResourceSupplier supplier in suppliers.ToArray())
            {
                List<Image> result;
                if (supplier.SupplyImageList(folder, resourceEnumType, size, out result))
                    return result;
            }
            List<Image> blanks = new List<Image>();
            foreach (string name in Enum.GetNames(resourceEnumType))
                blanks.Add(new Bitmap(size.Width, size.Height));
            return blanks;
        }
    }
}
