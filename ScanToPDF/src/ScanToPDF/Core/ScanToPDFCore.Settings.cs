using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The core's settings files (application settings, core settings, current profile).
    /// </summary>
    public partial class ScanToPDFCore
    {
        private const string STR_AppDataFileName = "ScanToPDFAppData.xml";
        private const string STR_CoreSettingsFileName = "CoreSettings.xml";

        private AppSettings appSettings;
        private readonly Dictionary<string, object> internalValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        #region Settings
        public CoreSettings CoreSettings { get; private set; }

        public AppSettings AppSettings
        {
            get
            {
                if (appSettings == null)
                {
                    appSettings = new AppSettings(this);
                    try
                    {
                        if (File.Exists(AppSettingsFilePath))
                            appSettings.LoadFromXMLFile(AppSettingsFilePath);
                    }
                    catch (Exception ex)
                    {
                        if (TraceSwitch.TraceError) WriteLine("Cannot read " + AppSettingsFilePath + ": " + ex.Message);
                    }
                }
                return appSettings;
            }
        }

        public string AppSettingsFilePath { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, "ScanToPDFAppSettings.xml"); } }

        /// <summary>The main settings file of the profiles and plug-ins (<c>/&lt;InternalName&gt;/Profiles/...</c>).</summary>
        public string AppDataFilePath { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, STR_AppDataFileName); } }

        /// <summary>The core settings file: for all users, or for this user, as the application settings say.</summary>
        public string CoreSettingsFilePath
        {
            get
            {
                string folder = AppSettings.CoreSettingsContextIsGlobal ? ScanToPDFCommonApplicationDataFolder : ScanToPDFUserApplicationDataFolder;
                return Path.Combine(folder, STR_CoreSettingsFileName);
            }
        }

        public string PluginsFolder { get { return StaticPluginsFolder; } }

        /// <summary>True while a settings vault is being applied (the program then restarts).</summary>
        public bool IsApplyingSettings { get; set; }

        /// <summary>
        /// Reads the core settings from their file (global or per user); a missing or unreadable file gives the defaults.
        /// </summary>
        public CoreSettings LoadCoreSettingsFromFile()
        {
            CoreSettings settings = new CoreSettings();
            try
            {
                settings.LoadFromXMLFile(CoreSettingsFilePath);
            }
            catch (Exception ex)
            {
                settings.SetDefaults();
                if (TraceSwitch.TraceError) WriteLine("Cannot read " + CoreSettingsFilePath + ": " + ex.Message);
            }
            if (CoreSettings == null)
            {
                CoreSettings = settings;
            }
            else
            {
                // Keep the object the callers hold (the Options dialog edits it in place).
                CoreSettings.UserSettings = settings.UserSettings;
                CoreSettings.CapturePreferences = settings.CapturePreferences;
                CoreSettings.PDFPreferences = settings.PDFPreferences;
            }
            return CoreSettings;
        }

        /// <summary>
        /// Writes the application settings and the core settings; nothing is written when the settings are locked.
        /// </summary>
        public void SaveSettings()
        {
            if (!SettingsUpdatable)
                return;
            AppSettings.SaveToXMLFile(AppSettingsFilePath);
            if (CoreSettings != null)
                CoreSettings.SaveToXMLFile(CoreSettingsFilePath);
        }

        /// <summary>
        /// Stores the current document profile in the main settings file (<c>/&lt;InternalName&gt;/Profiles/DocumentProfileSelector/Current</c>).
        /// </summary>
        public bool SaveCurrentProfileValueToFile(string currentProfileValue)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(AppDataFilePath))
                    doc.Load(AppDataFilePath);
                if (doc.DocumentElement == null)
                    doc.AppendChild(doc.CreateElement(InternalName));
                XmlElement node = doc.DocumentElement;
                foreach (string name in new[] { "Profiles", "DocumentProfileSelector", "Current" })
                {
                    XmlElement child = node[name];
                    if (child == null)
                        child = (XmlElement)node.AppendChild(doc.CreateElement(name));
                    node = child;
                }
                node.InnerXml = currentProfileValue ?? string.Empty;
                Directory.CreateDirectory(ScanToPDFCommonApplicationDataFolder);
                doc.Save(AppDataFilePath);
                return true;
            }
            catch (Exception ex)
            {
                if (TraceSwitch.TraceError) WriteLine("Cannot write " + AppDataFilePath + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>A value of the program's own that is not a user setting; null when it is not set.</summary>
        public object GetInternalValue(string name)
        {
            object value;
            return internalValues.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// The text of the Application page and of the settings vault: product, version, system, folders, licence.
        /// </summary>
        public string BuildApplicationInfoText(out string lastLogMessage)
        {
            lastLogMessage = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} ({2})\n", VallatorProductName, ProductVersion, CPUX86OrX64String);
            sb.AppendFormat(CultureInfo.InvariantCulture, "OS: {0}\n", Environment.OSVersion);
            sb.AppendFormat(CultureInfo.InvariantCulture, "CLR: {0}\n", Environment.Version);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Serial: {0}\n", ActivationEventArgs.SerialNo);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Edition: {0}\n", Edition);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Installed: {0:yyyy-MM-dd}\n", InstallDate);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Application folder: {0}\n", ApplicationFolder);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Common data folder: {0}\n", ScanToPDFCommonApplicationDataFolder);
            sb.AppendFormat(CultureInfo.InvariantCulture, "User data folder: {0}\n", ScanToPDFUserApplicationDataFolder);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Core settings: {0}\n", CoreSettingsFilePath);
            foreach (string p in AppSettings.PlugInPaths)
                sb.AppendFormat(CultureInfo.InvariantCulture, "Plug-in: {0}\n", p);
            return sb.ToString();
        }

        public void MessageBox(MessageBoxType messageBoxType, string message)
        {
            MessageBox(messageBoxType, message, VallatorProductName);
        }

        public void MessageBox(MessageBoxType messageBoxType, string message, string caption)
        {
            if (ScanToPDFUI != null)
                ScanToPDFUI.MessageBox(messageBoxType, message, caption);
            else if (TraceSwitch.TraceInfo)
                WriteLine(message);
        }
        #endregion
    }
}
