using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The plug-in host: loading the plug-ins of the plug-ins folder and of the application settings,
    /// the document profiles and the program's data file that plug-ins keep values in.
    /// </summary>
    public partial class ScanToPDFCore
    {
        private const string STR_DocumentProfileSettingsFrame = "_documentProfileSettingsFrame";

        private DocumentProfiles documentProfiles;
        private string documentProfile;

        public event EventHandler<DocumentProfileEventArgs> plugInDocumentProfileChanged;
        public event EventHandler<UIEventArgs> plugInBuildUI;
        public event EventHandler<UIEventArgs> plugInUpdateUIState;
        public event EventHandler<ScanToPDFCancelBaseEventArgs> plugInApplicationStartup;

        #region Plug-ins
        /// <summary>Unloads every plug-in.</summary>
        public void UnloadPlugins()
        {
            foreach (string id in new List<string>(PlugInCollection.Keys))
                PlugInCollection.Remove(id);
        }

        /// <summary>
        /// Loads the plug-ins of the plug-ins folder (*.dll) and the optional modules named in the application
        /// settings (none on the first run). Then every plug-in loads its settings for the current profile.
        /// </summary>
        public void LoadPlugIns()
        {
            List<string> paths = GetInvisiblePluginsFileInfos().Select(f => f.FullName).ToList();
            foreach (string p in AppSettings.PlugInPaths)
                paths.Add(Path.IsPathRooted(p) ? p : Path.Combine(ApplicationFolder, p.Replace('\\', Path.DirectorySeparatorChar)));
            foreach (string path in paths)
            {
                if (!File.Exists(path))
                {
                    if (TraceSwitch.TraceError) WriteLine("Plug-in not found: " + path);
                    continue;
                }
                ScanToPDFPlugIn plugIn = new ScanToPDFPlugIn(this, path);
                if (plugIn.Loaded)
                    PlugInCollection.AddPlugIn(plugIn);
            }
            // the plug-ins take the texts of the current language, as after a change of language
            TriggerSpecificPlugInEvent("plugInLoadLanguageDependentResources", new LanguageEventArgs(this, Localiser), EventTriggerId.Default);
            RequestParameterActionFromPlugins(EventTriggerId.ParameratersLoad, DocumentProfile);
        }

        /// <summary>
        /// Tells the plug-ins that the program has started with its user interface: plugInApplicationStartup,
        /// then the tasks they run at start-up (plugInGetTasksToWaitFor with ApplicationStartup), waited for.
        /// </summary>
        public void RaiseApplicationStartup()
        {
            TriggerSpecificPlugInEvent("plugInApplicationStartup", new ScanToPDFCancelBaseEventArgs(this), EventTriggerId.ApplicationStartup);
            GetTasksToWaitForEventArgs tasks = new GetTasksToWaitForEventArgs(this);
            TriggerSpecificPlugInEvent("plugInGetTasksToWaitFor", tasks, EventTriggerId.ApplicationStartup);
            System.Threading.Tasks.Task.WaitAll(tasks.Tasks.ToArray());
        }

        /// <summary>
        /// Asks the plug-ins for the profile selector frame of the Options dialog; null when no plug-in gives one.
        /// </summary>
        public IDocumentProfileSelector GetDocumentSelectorFrame()
        {
            GetVariableValueEventArgs e = new GetVariableValueEventArgs(this, STR_DocumentProfileSettingsFrame);
            TriggerSpecificPlugInEvent("plugInGetVariableValue", e, EventTriggerId.Default);
            return e.HasValue ? e.Value as IDocumentProfileSelector : null;
        }
        #endregion

        #region Document profiles
        public DocumentProfiles DocumentProfiles
        {
            get { return documentProfiles ?? (documentProfiles = new DocumentProfiles(this)); }
        }

        /// <summary>
        /// The current document profile: at first the last one used, else the first of the list. Setting
        /// another existing profile makes the plug-ins load its settings and raises plugInDocumentProfileChanged;
        /// a name that is no profile is refused.
        /// </summary>
        public string DocumentProfile
        {
            get
            {
                if (documentProfile == null)
                {
                    string last;
                    documentProfile = LoadCurrentProfileValueFromFile(out last) && DocumentProfiles.Exists(last)
                        ? DocumentProfiles.GetProfileFromName(last).Name
                        : DocumentProfiles.List[0].Name;
                }
                return documentProfile;
            }
            set
            {
                DocumentProfile profile = DocumentProfiles.GetProfileFromName(value);
                if (profile == null)
                {
                    if (TraceSwitch.TraceError) WriteLine("No document profile named " + value);
                    return;
                }
                if (string.Equals(profile.Name, DocumentProfile, StringComparison.Ordinal))
                    return;
                if (profileChangeLocks > 0)
                {
                    if (TraceSwitch.TraceWarning) WriteLine("The document profile can't change while a plug-in's editor is open");
                    return;
                }
                documentProfile = profile.Name;
                RequestParameterActionFromPlugins(EventTriggerId.ParameratersLoad, documentProfile);
                TriggerSpecificPlugInEvent("plugInDocumentProfileChanged", new DocumentProfileEventArgs(this, documentProfile), EventTriggerId.DocumentProfileChanged);
            }
        }

        private int profileChangeLocks;

        /// <summary>
        /// Keeps the current document profile until as many UnlockProfileChange calls (a plug-in's editor is open).
        /// </summary>
        public void LockProfileChange()
        {
            profileChangeLocks++;
        }

        public void UnlockProfileChange()
        {
            if (profileChangeLocks > 0)
                profileChangeLocks--;
        }

        /// <summary>
        /// Creates, copies, renames or deletes a profile: the plug-ins do it on plugInParametersManagement.
        /// With <paramref name="checkNames"/> the core first refuses (false) a new name that exists or is no
        /// file name, a source profile that doesn't exist, and the deletion of the current profile.
        /// </summary>
        public bool ParameterManagement(object sender, ParametersManagementEventArgs e, bool checkNames)
        {
            bool create = e.EventTriggerId == EventTriggerId.DocumentProfileCreate;
            string newName = create ? (e.Profile != null ? e.Profile.Name : null) : e.DestinationProfileName;
            bool needsNewName = create || e.EventTriggerId == EventTriggerId.DocumentProfileCopy || e.EventTriggerId == EventTriggerId.DocumentProfileRename;
            if (checkNames)
            {
                if (needsNewName && (!Vallator.Core.GlobalHelper.IsValidFileName(newName, null) || DocumentProfiles.Exists(newName)))
                    return false;
                if (!create && (e.Profile == null || !DocumentProfiles.Exists(e.Profile.Name)))
                    return false;
                if (e.EventTriggerId == EventTriggerId.DocumentProfileDelete && string.Equals(e.Profile.Name, DocumentProfile, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            Directory.CreateDirectory(DocumentProfiles.SettingsFolder);
            if (!create && e.Profile != null && !string.IsNullOrEmpty(e.Profile.Path) && !File.Exists(e.Profile.Path)
                && e.EventTriggerId != EventTriggerId.DocumentProfileDelete)
            {
                // A profile whose settings were never saved (the default one) gets its file, so that it can be copied or renamed.
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateElement("Settings"));
                doc.Save(e.Profile.Path);
            }
            bool renamingCurrent = e.EventTriggerId == EventTriggerId.DocumentProfileRename && e.Profile != null
                && string.Equals(e.Profile.Name, DocumentProfile, StringComparison.OrdinalIgnoreCase);
            TriggerSpecificPlugInEvent("plugInParametersManagement", sender ?? this, e, e.EventTriggerId);
            if (renamingCurrent && DocumentProfiles.Exists(newName))
            {
                documentProfile = DocumentProfiles.GetProfileFromName(newName).Name;
                TriggerSpecificPlugInEvent("plugInDocumentProfileChanged", new DocumentProfileEventArgs(this, documentProfile), EventTriggerId.DocumentProfileChanged);
            }
            return true;
        }

        /// <summary>The profile last used, as stored by <see cref="SaveCurrentProfileValueToFile"/>.</summary>
        public bool LoadCurrentProfileValueFromFile(out string currentProfileValue)
        {
            return GetApplicationData(DataType.Machine, string.Format("/{0}/Profiles/DocumentProfileSelector/Current", InternalName), out currentProfileValue);
        }
        #endregion

        #region Application data
        private string GetApplicationDataFilePath(DataType dataType)
        {
            return dataType == DataType.Person ? Path.Combine(ScanToPDFUserApplicationDataFolder, STR_AppDataFileName) : AppDataFilePath;
        }

        /// <summary>
        /// Reads a value from the program's data file (for all users, or for this user with <see cref="DataType.Person"/>)
        /// at the path <c>/a/b/c</c>; a list takes every element of that path. False when there is none.
        /// </summary>
        public bool GetApplicationData<T>(DataType dataType, string path, out T value)
        {
            value = default(T);
            string file = GetApplicationDataFilePath(dataType);
            try
            {
                if (!File.Exists(file))
                    return false;
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlNodeList nodes = doc.SelectNodes(path);
                if (nodes == null || nodes.Count == 0)
                    return false;
                if (typeof(T) == typeof(List<string>))
                {
                    value = (T)(object)nodes.Cast<XmlNode>().Select(n => n.InnerText).ToList();
                    return true;
                }
                string text = nodes[0].InnerText;
                if (typeof(T) == typeof(string))
                    value = (T)(object)text;
                else if (typeof(T) == typeof(bool))
                    value = (T)(object)(text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase));
                else if (typeof(T).IsEnum)
                    value = (T)Enum.Parse(typeof(T), text, true);
                else
                    value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex)
            {
                if (TraceSwitch.TraceError) WriteLine("Cannot read " + path + " from " + file + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>Writes a value (a list: one element each) into the program's data file at the path <c>/a/b/c</c>.</summary>
        public bool SaveApplicationData<T>(DataType dataType, string path, T value)
        {
            string file = GetApplicationDataFilePath(dataType);
            try
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(file))
                    doc.Load(file);
                string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (doc.DocumentElement == null)
                    doc.AppendChild(doc.CreateElement(names[0]));
                else if (doc.DocumentElement.Name != names[0])
                    throw new InvalidOperationException("The root element is " + doc.DocumentElement.Name);
                XmlElement parent = doc.DocumentElement;
                for (int i = 1; i < names.Length - 1; i++)
                    parent = parent[names[i]] ?? (XmlElement)parent.AppendChild(doc.CreateElement(names[i]));
                string leaf = names[names.Length - 1];
                foreach (XmlNode old in parent.SelectNodes(leaf).Cast<XmlNode>().ToList())
                    parent.RemoveChild(old);
                IEnumerable<string> texts;
                if (value is IEnumerable<string> && !(value is string))
                    texts = (IEnumerable<string>)value;
                else if (value is bool)
                    texts = new[] { XmlConvert.ToString((bool)(object)value) };
                else
                    texts = new[] { Convert.ToString(value, CultureInfo.InvariantCulture) };
                foreach (string text in texts)
                    parent.AppendChild(doc.CreateElement(leaf)).InnerText = text ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                doc.Save(file);
                return true;
            }
            catch (Exception ex)
            {
                if (TraceSwitch.TraceError) WriteLine("Cannot write " + path + " to " + file + ": " + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
