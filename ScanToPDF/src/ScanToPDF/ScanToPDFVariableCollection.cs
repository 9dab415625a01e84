using System;
using System.Collections.Generic;

namespace ScanToPDF
{
    /// <summary>
    /// Variables by name, the case of names ignored.
    /// </summary>
    public class ScanToPDFVariableCollection : Dictionary<string, ScanToPDFVariable>, IScanToPDFVariableCollection
    {
        public ScanToPDFVariableCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Sets the variable, making it if it is new; a ScanToPDFVariable given as value is stored under the name given.
        /// </summary>
        public void Write(string varName, object value)
        {
            ScanToPDFVariable variable = value as ScanToPDFVariable;
            if (variable == null || string.Compare(variable.Name, varName, StringComparison.OrdinalIgnoreCase) != 0)
                variable = new ScanToPDFVariable(varName, variable != null ? variable.Value : value);
            this[varName] = variable;
        }

        /// <summary>
        /// Sets the variable under its own name.
        /// </summary>
        public void Write(ScanToPDFVariable variable)
        {
            this[variable.Name] = variable;
        }

        public object Read(string varName)
        {
            ScanToPDFVariable variable;
            return varName != null && TryGetValue(varName, out variable) ? variable.Value : null;
        }

        public string ReadStringValue(string varName, bool emptyWhenMissing)
        {
            ScanToPDFVariable variable;
            string value = varName != null && TryGetValue(varName, out variable) ? variable.StringValue : null;
            return value == null && emptyWhenMissing ? string.Empty : value;
        }

        /// <summary>
        /// Copies the variables given in, replacing those of the same name.
        /// </summary>
        public void AddRange(IEnumerable<KeyValuePair<string, ScanToPDFVariable>> variables)
        {
            if (variables == null)
                return;
            foreach (KeyValuePair<string, ScanToPDFVariable> item in variables)
                this[item.Key] = item.Value;
        }

        public List<string> VariableNameList
        {
            get { return new List<string>(Keys); }
        }
    }
}
