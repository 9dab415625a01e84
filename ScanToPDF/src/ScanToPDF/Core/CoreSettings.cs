using System;
using System.IO;
using System.Text;
using System.Xml;
using Vallator.Capture;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The core's settings: user settings, capture device settings, capture preferences and PDF preferences,
    /// kept in one XML file (global or per user, as <see cref="AppSettings.CoreSettingsContextIsGlobal"/> says).
    /// </summary>
    public class CoreSettings
    {
        internal const string STR_Root = "CoreSettings";

        public UserSettings UserSettings { get; set; }
        public CaptureDeviceSettings CaptureDeviceSettings { get; set; }
        public CapturePreferences CapturePreferences { get; set; }
        public PDFPreferences PDFPreferences { get; set; }

        public CoreSettings()
        {
            SetDefaults();
        }

        public void SetDefaults()
        {
            UserSettings = new UserSettings();
            CaptureDeviceSettings = new CaptureDeviceSettings();
            CapturePreferences = new CapturePreferences();
            PDFPreferences = new PDFPreferences();
        }

        /// <summary>
        /// Reads the file; the values it lacks keep their defaults. A missing file gives the defaults.
        /// </summary>
        public void LoadFromXMLFile(string path)
        {
            SetDefaults();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            ImportFromXmlElement(doc.DocumentElement);
        }

        public void SaveToXMLFile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(ExportToXmlElement(doc));
            SettingsXml.Save(doc, path);
        }

        internal void ImportFromXmlElement(XmlElement root)
        {
            if (root == null)
                return;
            XmlElement child = SettingsXml.Child(root, "User");
            if (child != null) UserSettings.ImportFromXmlElement(child);
            child = SettingsXml.Child(root, "Capture");
            if (child != null) CapturePreferences.ImportFromXmlElement(child);
            child = SettingsXml.Child(root, "PDF");
            if (child != null) PDFPreferences.ImportFromXmlElement(child);
            child = SettingsXml.Child(root, "Twain");
            if (child != null) CaptureDeviceSettings.ImportFromXmlElement(root.OwnerDocument, child);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement(STR_Root);
            root.AppendChild(UserSettings.ExportToXmlElement(doc, "User"));
            root.AppendChild(CapturePreferences.ExportToXmlElement(doc, "Capture"));
            root.AppendChild(PDFPreferences.ExportToXmlElement(doc, "PDF"));
            root.AppendChild(CaptureDeviceSettings.ExportToXmlElement(doc, "Twain"));
            return root;
        }
    }
}
