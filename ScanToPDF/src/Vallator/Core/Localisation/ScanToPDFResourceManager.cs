using System.Reflection;
using System.Resources;

namespace Vallator.Core.Localisation
{
    /// <summary>
    /// The texts a part keeps in its own assembly's resources, offered to the localiser through
    /// plugInLoadLanguageResourceManagers.
    /// </summary>
    public class ScanToPDFResourceManager : ResourceManager
    {
        public ScanToPDFResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
        }
    }
}
