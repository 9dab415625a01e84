// Stand-in for the Vector and collection objects of the Windows Image Acquisition automation library (DeviceInfos,
// Properties, Items, a property's SubTypeValues, an image file's FileData): items from 1 by Item(index), a property
// also by its name or its id, and the bytes of an image file as BinaryData.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VirtualScanner
{
    public class WiaVector
    {
        private readonly List<object> items;

        public WiaVector(IEnumerable<object> items, byte[] binaryData = null)
        {
            this.items = new List<object>(items);
            BinaryData = binaryData;
        }

        public int Count { get { return items.Count; } }

        public byte[] BinaryData { get; private set; }

        public object this[object index]
        {
            get
            {
                if (index is string key)
                {
                    foreach (object item in items)
                        if (item is WiaProperty property && (property.Name == key || property.PropertyID.ToString(CultureInfo.InvariantCulture) == key))
                            return property;
                    throw new ArgumentException("No such item: " + key);
                }
                int position = Convert.ToInt32(index, CultureInfo.InvariantCulture);
                if (position < 1 || position > items.Count)
                    throw new ArgumentOutOfRangeException("index");
                return items[position - 1];
            }
        }
    }
}
