using System;
using System.Collections.Generic;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The loaded plug-ins, by id.
    /// </summary>
    public class PlugInCollection : Dictionary<string, ScanToPDFPlugIn>
    {
        private readonly ScanToPDFCore scanToPDFCore;

        public PlugInCollection(ScanToPDFCore scanToPDFCore)
            : base(StringComparer.OrdinalIgnoreCase)
        {
            this.scanToPDFCore = scanToPDFCore;
        }

        public void AddPlugIn(ScanToPDFPlugIn plugIn)
        {
            this[plugIn.Id] = plugIn;
        }

        public new bool Remove(string id)
        {
            ScanToPDFPlugIn plugIn;
            if (TryGetValue(id, out plugIn) && plugIn.ActivatedInstance != null)
            {
                plugIn.ActivatedInstance.Unload(scanToPDFCore, new PlugInUnloadEventArgs(scanToPDFCore));
                scanToPDFCore.ScanToPDFLicence.UnregisterModule(plugIn.Module);
            }
            return base.Remove(id);
        }

        public void UnloadPlugInByPath(string path)
        {
            foreach (ScanToPDFPlugIn plugIn in new List<ScanToPDFPlugIn>(Values))
                if (string.Equals(plugIn.Path, path, StringComparison.OrdinalIgnoreCase))
                    Remove(plugIn.Id);
        }
    }
}
