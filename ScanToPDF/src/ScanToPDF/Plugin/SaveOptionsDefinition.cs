using System;
using System.Xml;
using ScanToPDF.Core;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Where documents are saved by default and what is done when the output file exists already.
    /// </summary>
    public class SaveOptionsDefinition
    {
        public string DefaultFolder { get; set; }
        public bool OnlySubFolders { get; set; }
        public AppendChoice AppendChoice { get; set; }
        /// <summary>The <see cref="Plugin.AppendChoice"/> flags the user may choose from.</summary>
        public int AppendChoicesEnabled { get; set; }

        public SaveOptionsDefinition()
        {
            DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            OnlySubFolders = false;
            AppendChoice = AppendChoice.InsertAtEnd;
            AppendChoicesEnabled = (int)(AppendChoice.InsertAtStart | AppendChoice.InsertAtEnd | AppendChoice.InsertAfterPage | AppendChoice.OverWrite);
        }

        public bool IsAppendChoiceAvailable(AppendChoice appendChoice)
        {
            return (AppendChoicesEnabled & (int)appendChoice) != 0;
        }

        internal void ImportFromXmlElement(XmlElement element)
        {
            DefaultFolder = SettingsXml.Get(element, "defaultFolder", DefaultFolder);
            OnlySubFolders = SettingsXml.Get(element, "onlySubFolders", OnlySubFolders);
            AppendChoice = SettingsXml.Get(element, "appendChoice", AppendChoice);
            AppendChoicesEnabled = SettingsXml.Get(element, "appendChoicesEnabled", AppendChoicesEnabled);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            SettingsXml.Set(element, "defaultFolder", DefaultFolder);
            SettingsXml.Set(element, "onlySubFolders", OnlySubFolders);
            SettingsXml.Set(element, "appendChoice", AppendChoice);
            SettingsXml.Set(element, "appendChoicesEnabled", AppendChoicesEnabled);
            return element;
        }
    }
}
