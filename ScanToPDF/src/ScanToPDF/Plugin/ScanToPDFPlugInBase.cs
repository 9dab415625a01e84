using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Base of the plug-ins: identity, the core it is loaded into, its folders and the licence modules it needs.
    /// </summary>
    public abstract class ScanToPDFPlugInBase : IScanToPDFPlugIn
    {
        protected ScanToPDFPlugInBase(Assembly assembly, string internalName, string displayName)
            : this(assembly, internalName, displayName, ScanToPDFModule.ScanToPDFModuleID.None)
        {
        }

        protected ScanToPDFPlugInBase(Assembly assembly, string internalName, string displayName, ScanToPDFModule.ScanToPDFModuleID moduleId)
        {
            PlugInAssembly = assembly;
            InternalName = internalName;
            Name = displayName;
            ModuleId = moduleId;
        }

        public Assembly PlugInAssembly { get; private set; }

        /// <summary>The name the plug-in's settings, data and language keys are kept under.</summary>
        public string InternalName { get; private set; }

        public string Name { get; private set; }

        public string Comment { get; set; }

        /// <summary>The licence module the plug-in belongs to.</summary>
        public ScanToPDFModule.ScanToPDFModuleID ModuleId { get; private set; }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        /// <summary>The folder the plug-in's assembly was loaded from.</summary>
        public string PlugInFolder { get { return Path.GetDirectoryName(new Uri(PlugInAssembly.CodeBase).LocalPath); } }

        /// <summary>The plug-in's own data folder under the core's plug-ins data folder.</summary>
        public string PlugInDataFolder { get { return Path.Combine(ScanToPDFInstance.PluginsDataFolder, InternalName); } }

        /// <summary>The help table of the plug-in's pages (a manifest resource named *HelpTable*); null when it has none.</summary>
        public Stream HelpTableResourceStream
        {
            get
            {
                string name = PlugInAssembly.GetManifestResourceNames().FirstOrDefault(n => n.IndexOf("HelpTable", StringComparison.OrdinalIgnoreCase) >= 0);
                return name == null ? null : PlugInAssembly.GetManifestResourceStream(name);
            }
        }

        /// <summary>The licence modules the plug-in asks for, registered with the licence when it is loaded.</summary>
        public virtual ScanToPDFModule.ScanToPDFModuleID DetermineRequestedModules()
        {
            return ModuleId;
        }

        /// <summary>Fills in the licence modules the plug-in asks for (and a comment on them) when it is registered.</summary>
        protected internal virtual void DetermineRequestedModules(object sender, ModuleEventArgs e)
        {
            e.LicenseRequirementModuleIDs = DetermineRequestedModules();
        }

        /// <summary>
        /// The plug-in's settings file: the profile's settings file for a profile, the plug-in's own one for null.
        /// </summary>
        public virtual string GetSettingsFilePath(string profile)
        {
            if (string.IsNullOrEmpty(profile))
                return Path.Combine(PlugInDataFolder, InternalName + ".xml");
            return ScanToPDFInstance.DocumentProfiles.GetProfilePathFromName(profile);
        }

        public virtual void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            ScanToPDFInstance = plugInLoadEventArgs.ScanToPDFInstance;
            ScanToPDFInstance.plugInLoadLanguageDependentResources += LoadLanguageDependentResources;
        }

        public virtual void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            plugInUnloadEventArgs.ScanToPDFInstance.plugInLoadLanguageDependentResources -= LoadLanguageDependentResources;
        }

        protected virtual void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
        }
    }
}
