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
    /// The core's settings files (application settings, core settings, current profile) and its licence.
    /// </summary>
    public partial class ScanToPDFCore
    {
        private const string STR_AppDataFileName = "ScanToPDFAppData.xml";
        private const string STR_CoreSettingsFileName = "CoreSettings.xml";
        private const string STR_LicenceFileName = ProductName + ".lic";

        private AppSettings appSettings;
        private ScanToPDFLicence scanToPDFLicence;
        private ActivationEventArgs activationEventArgs;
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

        #region Licence
        public string GlobalLicenceFilePath { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, STR_LicenceFileName); } }

        public string LocalLicenceFilePath { get { return Path.Combine(ScanToPDFUserApplicationDataFolder, STR_LicenceFileName); } }

        /// <summary>The language key of the purchase page's address.</summary>
        public string PurchaseUrlKey { get { return "Url.Purchase"; } }

        public string TodaysDateSymb { get { return DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture); } }

        public DateTime InstallDate { get { return ScanToPDFLicence.InstallDate; } }

        public ScanToPDFEdition Edition { get { return ScanToPDFLicence.Edition; } }

        public bool IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID moduleIds)
        {
            return ScanToPDFLicence.IsModuleLicensed(moduleIds);
        }

        /// <summary>
        /// The licence: read from the global licence file, else the user's one. On the first run a serial
        /// number is drawn and saved with the date; with /randomserial a new one is drawn for this run only.
        /// </summary>
        public ScanToPDFLicence ScanToPDFLicence
        {
            get
            {
                if (scanToPDFLicence == null)
                    LoadLicenceData();
                return scanToPDFLicence;
            }
        }

        public ActivationEventArgs ActivationEventArgs
        {
            get
            {
                if (activationEventArgs == null)
                    LoadLicenceData();
                return activationEventArgs;
            }
        }

        private void LoadLicenceData()
        {
            bool randomSerial = Environment.GetCommandLineArgs().Any(a => string.Equals(a.TrimStart('/', '-'), "randomserial", StringComparison.OrdinalIgnoreCase));
            string serialNo;
            DateTime installDate;
            List<KeyValuePair<string, string>> keys;
            bool found = ScanToPDFLicence.TryLoad(GlobalLicenceFilePath, out serialNo, out installDate, out keys)
                || ScanToPDFLicence.TryLoad(LocalLicenceFilePath, out serialNo, out installDate, out keys);
            if (!found || randomSerial)
            {
                serialNo = NewSerialNumber();
                if (!found)
                    installDate = DateTime.Today;
            }
            scanToPDFLicence = new ScanToPDFLicence(serialNo, installDate);
            scanToPDFLicence.IsAPIEnabled = IsAPI;
            foreach (KeyValuePair<string, string> k in keys)
                scanToPDFLicence.Add(k.Value, new ScanToPDFModule(scanToPDFLicence, serialNo, k.Key, k.Value, TodaysDateSymb));
            activationEventArgs = new ActivationEventArgs(this as IScanToPDF, serialNo, !randomSerial);
            if (!found && !randomSerial)
            {
                string trace;
                if (!SaveLicenceData(GlobalLicenceFilePath, out trace))
                    SaveLicenceData(LocalLicenceFilePath, out trace);
            }
        }

        private static string NewSerialNumber()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            uint a = BitConverter.ToUInt32(b, 0) % 100000000u;
            uint c = BitConverter.ToUInt32(b, 4) % 100000000u;
            return string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D4}-{2:D4}-{3:D4}", a / 10000, a % 10000, c / 10000, c % 10000);
        }

        /// <summary>Writes the licence (serial number, first-run date, keys) to the file; false with the reason in <paramref name="trace"/>.</summary>
        public bool SaveLicenceData(string path, out string trace)
        {
            trace = path;
            try
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.WriteAllText(path, ScanToPDFLicence.GetXMLRepresentation(), Encoding.Unicode);
                return true;
            }
            catch (Exception ex)
            {
                trace = path + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Asks the licence server about a universal key. There is no licence server here: the answer is
        /// always -99, "cannot verify with the server".
        /// </summary>
        public Task<int> ValidateUKeyAsync(string activationKey)
        {
            return Task.FromResult(-99);
        }

        /// <summary>The names of the modules a key licenses, for the Activation page.</summary>
        public string GetModuleNames(ScanToPDFModule module)
        {
            if (module == null)
                return string.Empty;
            if (module.IsProduct)
                return VallatorProductName + " " + Localiser.ResourceString("Licence.Edition." + module.Edition);
            if (!string.IsNullOrEmpty(module.Name))
                return module.Name;
            return Localiser.ResourceString("Licence.UnknownModule");
        }

        /// <summary>
        /// Rows "name\tlicensee\tkey\tstatus\tvalid" of licences held outside this program's licence file;
        /// there are none.
        /// </summary>
        public List<string> GetExternalModuleNames()
        {
            return new List<string>();
        }
        #endregion
    }
}
