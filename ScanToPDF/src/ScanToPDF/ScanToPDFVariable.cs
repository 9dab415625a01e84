using System;
using System.Globalization;

namespace ScanToPDF
{
    /// <summary>
    /// A named value.
    /// </summary>
    public class ScanToPDFVariable
    {
        public ScanToPDFVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public ScanToPDFVariable(string name, object value, bool includeInPDFMetaData)
            : this(name, value)
        {
            IncludeInPDFMetaData = includeInPDFMetaData;
        }

        public ScanToPDFVariable(ScanToPDFVariable other)
            : this(other.Name, other.Value, other.IncludeInPDFMetaData)
        {
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        /// <summary>
        /// Whether the value goes into the information fields of the output PDF.
        /// </summary>
        public bool IncludeInPDFMetaData { get; private set; }

        /// <summary>
        /// The value as text (invariant culture), or null when there is no value.
        /// </summary>
        public string StringValue
        {
            get { return Value == null ? null : Convert.ToString(Value, CultureInfo.InvariantCulture); }
        }
    }
}
