// Stand-in for the Property object of the Windows Image Acquisition automation library: a device or item property
// with its id, name, value and the values it takes (SubType 1 a range, 2 a list, 3 flags, 0 any).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VirtualScanner
{
    public class WiaProperty
    {
        private object value;

        public WiaProperty(int id, string name, object value, int subType = 0, IEnumerable<int> values = null, bool readOnly = false)
        {
            PropertyID = id;
            Name = name;
            this.value = value;
            SubType = subType;
            SubTypeValues = new WiaVector((values ?? Enumerable.Empty<int>()).Cast<object>());
            IsReadOnly = readOnly;
        }

        public int PropertyID { get; private set; }
        public string Name { get; private set; }
        public int SubType { get; private set; }
        public WiaVector SubTypeValues { get; private set; }
        public int SubTypeMin { get; set; }
        public int SubTypeMax { get; set; }
        public int SubTypeStep { get; set; }
        public bool IsReadOnly { get; private set; }

        // A value the property does not take is refused, as the device refuses it.
        public object Value
        {
            get { return value; }
            set
            {
                int number = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                bool valid = SubType == 1 ? number >= SubTypeMin && number <= SubTypeMax
                    : SubType == 2 ? Enumerable.Range(1, SubTypeValues.Count).Any(i => (int)SubTypeValues[i] == number)
                    : SubType == 3 ? (number & ~Enumerable.Range(1, SubTypeValues.Count).Aggregate(0, (all, i) => all | (int)SubTypeValues[i])) == 0
                    : true;
                if (IsReadOnly || !valid)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Property {0} does not take {1}", Name, value));
                this.value = number;
            }
        }
    }
}
