using System;
using QWhale.Syntax.Parsers;

namespace ScanToPDFUI.WinForms.Controls
{
    /// <summary>
    /// A C# parser for declarations that belong to the body of a partial class, named by the namespace and class given to the constructor.
    /// </summary>
    public class CsClassBodyParser : CsParser
    {
        public string NamespaceName { get; private set; }
        public string ClassName { get; private set; }

        public CsClassBodyParser(string namespaceName, string className)
        {
            NamespaceName = namespaceName;
            ClassName = className;
        }
    }
}
