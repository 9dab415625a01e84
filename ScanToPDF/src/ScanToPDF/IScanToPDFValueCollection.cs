using System.Collections.Generic;

namespace ScanToPDF
{
    /// <summary>
    /// Named values that an expression can read: variables of a page or document, the parts of a barcode...
    /// </summary>
    public interface IScanToPDFValueCollection
    {
        int Count { get; }
        object Read(string varName);
        List<string> VariableNameList { get; }
    }
}
