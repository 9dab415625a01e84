using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The document profiles: one settings file a profile in <see cref="SettingsFolder"/>, and the
    /// selector frames attached to show them.
    /// </summary>
    public class DocumentProfiles
    {
        /// <summary>The profile used when there is no other.</summary>
        public const string DefaultProfileName = "Default";

        private const string STR_ProfileExtension = ".xml";

        private readonly ScanToPDFCore scanToPDFCore;
        private readonly Dictionary<string, IDocumentProfileSelector> attachedFrames = new Dictionary<string, IDocumentProfileSelector>(StringComparer.OrdinalIgnoreCase);
        private List<DocumentProfile> list;

        public DocumentProfiles(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
        }

        /// <summary>The folder of the profiles' settings files.</summary>
        public string SettingsFolder { get { return Path.Combine(scanToPDFCore.ScanToPDFCommonApplicationDataFolder, "Profiles"); } }

        /// <summary>The order in which the profiles are listed; null for the order of the files.</summary>
        public IComparer<DocumentProfile> Comparer { get; set; }

        /// <summary>The profiles: the files of the settings folder, or the default profile alone when there is none.</summary>
        public List<DocumentProfile> List
        {
            get
            {
                if (list == null)
                {
                    list = new List<DocumentProfile>();
                    if (Directory.Exists(SettingsFolder))
                    {
                        foreach (string file in Directory.GetFiles(SettingsFolder, "*" + STR_ProfileExtension).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                            list.Add(new DocumentProfile(file));
                    }
                    if (list.Count == 0)
                        list.Add(new DocumentProfile(GetProfilePathFromName(DefaultProfileName)));
                    if (Comparer != null)
                        list.Sort(Comparer);
                }
                return list;
            }
        }

        public List<string> Names { get { return List.Select(p => p.Name).ToList(); } }

        public bool IsSelectorAvailable { get { return attachedFrames.Count > 0; } }

        /// <summary>The settings file of the profile of that name (whether it exists or not).</summary>
        public string GetProfilePathFromName(string name)
        {
            return Path.Combine(SettingsFolder, name + STR_ProfileExtension);
        }

        /// <summary>The profile of that name (case ignored); null when there is none.</summary>
        public DocumentProfile GetProfileFromName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return List.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Exists(string name)
        {
            return GetProfileFromName(name) != null;
        }

        /// <summary>Reads the list again from the settings folder.</summary>
        public void Reload()
        {
            list = null;
        }

        public void AttachFrame(string name, IDocumentProfileSelector frame)
        {
            attachedFrames[name] = frame;
        }

        /// <summary>Loads the list of profiles into every attached frame, with the current profile selected.</summary>
        public void RefreshAttachedFramesListOfValues()
        {
            foreach (IDocumentProfileSelector frame in attachedFrames.Values.ToList())
                RefreshAttachedFrameListOfValues(frame);
        }

        public void RefreshAttachedFrameListOfValues(IDocumentProfileSelector frame)
        {
            if (frame == null)
                return;
            frame.LoadValues(List, "Name", Comparer);
            frame.SetSelectedValue(GetProfileFromName(scanToPDFCore.DocumentProfile));
        }
    }
}
