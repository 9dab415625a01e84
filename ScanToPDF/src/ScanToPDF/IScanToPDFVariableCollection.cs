using System.Collections.Generic;

namespace ScanToPDF
{
    /// <summary>
    /// Named variables that can be written as well as read: a page's variables, a document's metadata, the global variables.
    /// </summary>
    public interface IScanToPDFVariableCollection : IScanToPDFValueCollection, IEnumerable<KeyValuePair<string, ScanToPDFVariable>>
    {
        void Write(string varName, object value);
        bool Remove(string varName);
        string ReadStringValue(string varName, bool emptyWhenMissing);
        void AddRange(IEnumerable<KeyValuePair<string, ScanToPDFVariable>> variables);
    }
}
