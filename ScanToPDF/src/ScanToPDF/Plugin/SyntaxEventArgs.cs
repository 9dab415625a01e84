using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Asks the plug-ins for the static code declarations that the script editors complete.
    /// </summary>
    public class SyntaxEventArgs : ScanToPDFBaseEventArgs
    {
        public SyntaxEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
            StaticCodeDeclarations = new List<string>();
        }

        public List<string> StaticCodeDeclarations { get; private set; }
    }
}
