using System.Collections.Generic;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The core asks the plug-ins for the resource managers of their texts in the language chosen.
    /// </summary>
    public class LoadLanguageResourceManagersEventArgs : ScanToPDFBaseEventArgs
    {
        public LoadLanguageResourceManagersEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
            ResourceManagers = new List<ScanToPDFResourceManager>();
        }

        /// <summary>The resource managers the plug-ins add.</summary>
        public List<ScanToPDFResourceManager> ResourceManagers { get; private set; }
    }
}
