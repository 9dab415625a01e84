using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A module (plug-in) as the licence sees it: its identity, its assembly and the licences it asks for.
    /// </summary>
    public class ModuleEventArgs : ScanToPDFBaseEventArgs
    {
        public ModuleEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }

        public string Name { get; set; }

        public string Id { get; set; }

        public string AssemblyFilePath { get; set; }

        public string AssemblyFileName { get { return System.IO.Path.GetFileName(AssemblyFilePath); } }

        public ScanToPDFModule.ScanToPDFModuleID LicenseRequirementModuleIDs { get; set; }

        public string Comment { get; set; }

        public bool HasComment { get { return !string.IsNullOrEmpty(Comment); } }
    }
}
