using System.Xml;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The settings of a plug-in: enabled or not, their defaults, and their XML form in a settings file.
    /// </summary>
    public interface IPlugInSettings
    {
        bool Enabled { get; set; }
        void SetDefaults();
        IPlugInSettings Create();
        void ImportFromXmlElement(XmlDocument doc, XmlElement element);
        XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement);
        bool LoadFromXMLFile(string xmlFilePath);
        bool SaveToXMLFile(string xmlFilePath);
    }
}
