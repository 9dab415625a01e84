using System;
using System.Reflection;
using System.Windows.Forms;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Base of the plug-ins with settings and a settings page: the settings are loaded for the current
    /// document profile (or globally), saved from the page, and follow the profile's creation, copy,
    /// renaming and deletion.
    /// </summary>
    public abstract class ScanToPDFPlugInWithSettingsBase<TSettings, TPage, TMain> : ScanToPDFPlugInBase, ScanToPDF.UI.IPlugIn<TSettings>, IScanToPDFPlugInSettings
        where TSettings : class, IPlugInSettings
        where TPage : class, IPropertyPage
    {
        private bool fixedSettingsLoaded;

        protected ScanToPDFPlugInWithSettingsBase(Assembly assembly, string internalName, string displayName,
            ScanToPDFModule.ScanToPDFModuleID moduleId, bool canBeDisabled, bool canBeDocumentDependent)
            : base(assembly, internalName, displayName, moduleId)
        {
            CanBeDisabled = canBeDisabled;
            CanBeDocumentDependent = canBeDocumentDependent;
            IsDocumentProfileDependent = canBeDocumentDependent;
        }

        public TSettings PlugInSettings { get; set; }

        /// <summary>The settings page, made by the plug-in when the Options dialog asks for it.</summary>
        public TPage PropertyPage { get; set; }

        /// <summary>The settings page for the Options dialog, made anew when the one made earlier was closed.</summary>
        public IPropertyPage[] PropertyPages
        {
            get
            {
                if (!SettingsPageValid)
                    PropertyPage = (TPage)Activator.CreateInstance(typeof(TPage), this);
                return new IPropertyPage[] { PropertyPage };
            }
        }

        /// <summary>True while the settings page made earlier can still be shown.</summary>
        protected bool SettingsPageValid
        {
            get
            {
                Control control = PropertyPage as Control;
                return PropertyPage != null && (control == null || !control.IsDisposed);
            }
        }

        public bool CanBeDisabled { get; private set; }

        public bool CanBeDocumentDependent { get; private set; }

        /// <summary>Whether the settings are kept per document profile (else globally).</summary>
        public bool IsDocumentProfileDependent { get; set; }

        /// <summary>Whether the plug-in does its work: its settings are loaded and enabled.</summary>
        public bool IsActive { get { return PlugInSettings != null && PlugInSettings.Enabled; } }

        /// <summary>The settings file the settings were last read from.</summary>
        public string CurrentSettingsFilePath { get; set; }

        /// <summary>The settings file for the current profile, or the global one.</summary>
        public string GetCurrentSettingsFilePath()
        {
            return GetSettingsFilePath(IsDocumentProfileDependent && CanBeDocumentDependent ? ScanToPDFInstance.DocumentProfile : null);
        }

        private string ProfileDependentPath
        {
            get { return string.Format("/{0}/{1}/ProfileDependent", ScanToPDFInstance.InternalName, InternalName); }
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            plugInLoadEventArgs.ScanToPDFInstance.plugInParametersManagement += ParametersManagement;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInParametersManagement -= ParametersManagement;
        }

        /// <summary>
        /// Keeps the settings from now on per document profile (true) or globally (false); the current
        /// settings are written to their new place when they are next saved.
        /// </summary>
        public void ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            if (!CanBeDocumentDependent)
                return;
            IsDocumentProfileDependent = isDocumentProfileDependent;
            SaveFixedPluginSettings();
        }

        /// <summary>Takes the settings edited on the page and writes them where they are kept.</summary>
        public virtual void SaveEditSettings(TSettings editSettings)
        {
            PlugInSettings = editSettings;
            string path = GetCurrentSettingsFilePath();
            ParametersFlush(new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.profilePrefsCommit, ScanToPDFInstance.DocumentProfile), path);
            CurrentSettingsFilePath = path;
            SaveFixedPluginSettings();
        }

        /// <summary>Answers the core's requests on the settings: load them for the current profile, or write them.</summary>
        protected virtual void ParametersManagement(object sender, ParametersManagementEventArgs e)
        {
            switch (e.EventTriggerId)
            {
                case EventTriggerId.ParameratersLoad:
                case EventTriggerId.GlobalParameratersLoad:
                case EventTriggerId.PlugInActivated:
                case EventTriggerId.UpdateProfileAfterSettingsActivation:
                    if (!fixedSettingsLoaded)
                    {
                        fixedSettingsLoaded = true;
                        LoadFixedPluginSettings();
                    }
                    string path = GetCurrentSettingsFilePath();
                    ParametersLoad(e, path);
                    CurrentSettingsFilePath = path;
                    break;

                case EventTriggerId.profilePrefsCommit:
                    ParametersFlush(e, GetCurrentSettingsFilePath());
                    break;
            }
        }

        /// <summary>Reads the settings from the file; the defaults stand where the file holds none.</summary>
        protected virtual bool ParametersLoad(ParametersManagementEventArgs evArgs, string settingsPath)
        {
            if (PlugInSettings == null)
                return false;
            PlugInSettings.SetDefaults();
            return PlugInSettings.LoadFromXMLFile(settingsPath);
        }

        protected virtual bool ParametersFlush(ParametersManagementEventArgs evArgs, string settingsPath)
        {
            return PlugInSettings != null && PlugInSettings.SaveToXMLFile(settingsPath);
        }

        /// <summary>Creates the folder when it is missing; false when it can't be made.</summary>
        protected static bool EnsureFolderExist(string folder)
        {
            try
            {
                return !string.IsNullOrEmpty(folder) && System.IO.Directory.CreateDirectory(folder).Exists;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Reads the settings that don't depend on the profile; false when one is missing.</summary>
        protected virtual bool LoadFixedPluginSettings()
        {
            if (!CanBeDocumentDependent)
                return true;
            bool dependent;
            if (!ScanToPDFInstance.GetApplicationData(DataType.Configuration, ProfileDependentPath, out dependent))
                return false;
            IsDocumentProfileDependent = dependent;
            return true;
        }

        protected virtual bool SaveFixedPluginSettings()
        {
            if (!CanBeDocumentDependent)
                return true;
            return ScanToPDFInstance.SaveApplicationData(DataType.Configuration, ProfileDependentPath, IsDocumentProfileDependent);
        }
    }
}
