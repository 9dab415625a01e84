using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The program's settings for all users: the plug-ins to load, the default command line and
    /// whether the core settings are global or per user. Kept in <see cref="ScanToPDFCore.AppSettingsFilePath"/>.
    /// </summary>
    public class AppSettings
    {
        internal const string STR_Root = "AppSettings";
        internal const string STR_DefaultLicenceServerAddress = "127.0.0.1:8000";

        private readonly ScanToPDFCore scanToPDFCore;

        /// <summary>Paths of the plug-ins to load, relative to the application folder where they lie under it.</summary>
        public List<string> PlugInPaths { get; set; }
        public string CommandLine { get; set; }
        public bool CoreSettingsContextIsGlobal { get; set; }
        /// <summary>The licence server (host:port) asked about universal keys; this machine unless set.</summary>
        public string LicenceServerAddress { get; set; }

        public AppSettings(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
            PlugInPaths = new List<string>();
            CommandLine = string.Empty;
            CoreSettingsContextIsGlobal = true;
            LicenceServerAddress = STR_DefaultLicenceServerAddress;
        }

        public void LoadFromXMLFile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            CommandLine = SettingsXml.Get(root, "commandLine", string.Empty);
            CoreSettingsContextIsGlobal = SettingsXml.Get(root, "coreSettingsContextIsGlobal", true);
            LicenceServerAddress = SettingsXml.Get(root, "licenceServerAddress", STR_DefaultLicenceServerAddress);
            PlugInPaths = new List<string>();
            XmlElement plugIns = SettingsXml.Child(root, "PlugIns");
            if (plugIns != null)
            {
                foreach (XmlNode node in plugIns.ChildNodes)
                {
                    if (node is XmlElement && node.Name == "PlugIn" && !string.IsNullOrWhiteSpace(node.InnerText))
                        PlugInPaths.Add(node.InnerText.Trim());
                }
            }
        }

        public void SaveToXMLFile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement(STR_Root);
            doc.AppendChild(root);
            SettingsXml.Set(root, "commandLine", CommandLine);
            SettingsXml.Set(root, "coreSettingsContextIsGlobal", CoreSettingsContextIsGlobal);
            SettingsXml.Set(root, "licenceServerAddress", LicenceServerAddress);
            XmlElement plugIns = doc.CreateElement("PlugIns");
            root.AppendChild(plugIns);
            foreach (string p in PlugInPaths)
            {
                XmlElement e = doc.CreateElement("PlugIn");
                e.InnerText = p;
                plugIns.AppendChild(e);
            }
            SettingsXml.Save(doc, path);
        }

        public bool EqualsTo(AppSettings other)
        {
            if (other == null)
                return false;
            if (CoreSettingsContextIsGlobal != other.CoreSettingsContextIsGlobal)
                return false;
            if (!string.Equals(CommandLine ?? string.Empty, other.CommandLine ?? string.Empty, StringComparison.Ordinal))
                return false;
            if (!string.Equals(LicenceServerAddress, other.LicenceServerAddress, StringComparison.OrdinalIgnoreCase))
                return false;
            if (PlugInPaths.Count != other.PlugInPaths.Count)
                return false;
            for (int i = 0; i < PlugInPaths.Count; i++)
            {
                if (string.Compare(PlugInPaths[i], other.PlugInPaths[i], StringComparison.OrdinalIgnoreCase) != 0)
                    return false;
            }
            return true;
        }
    }
}
