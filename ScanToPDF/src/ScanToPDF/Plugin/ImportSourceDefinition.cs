using System;
using System.Xml;
using ScanToPDF.Core;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A folder that pages are imported from: the folder, the file order, the filter and how many files are taken.
    /// </summary>
    public class ImportSourceDefinition
    {
        internal const string STR_Source = "Source";

        public string Folder { get; set; }
        public FileCompareMode FileSortMode { get; set; }
        public bool AscendingSort { get; set; }
        public int MaxNumberOfFilesToImport { get; set; }
        public string FileFilter { get; set; }
        public bool ImportSubFolders { get; set; }

        public ImportSourceDefinition()
        {
            SetDefaults();
        }

        public void SetDefaults()
        {
            Folder = string.Empty;
            FileSortMode = FileCompareMode.Name;
            AscendingSort = true;
            MaxNumberOfFilesToImport = 0;
            FileFilter = "*.*";
            ImportSubFolders = false;
        }

        /// <summary>Reads a Source element.</summary>
        public void ImportFromXmlElement(XmlElement element)
        {
            Folder = SettingsXml.Get(element, "folder", Folder);
            FileSortMode = SettingsXml.Get(element, "sortMode", FileSortMode);
            AscendingSort = SettingsXml.Get(element, "ascending", AscendingSort);
            MaxNumberOfFilesToImport = SettingsXml.Get(element, "maxFiles", MaxNumberOfFilesToImport);
            FileFilter = SettingsXml.Get(element, "filter", FileFilter);
            ImportSubFolders = SettingsXml.Get(element, "subFolders", ImportSubFolders);
        }

        /// <summary>Reads the older form, where the source is kept in attributes of the owner's element.</summary>
        public void ImportFromXmlElementAttr(XmlElement element)
        {
            Folder = SettingsXml.Get(element, "scanFolder", Folder);
            FileSortMode = SettingsXml.Get(element, "fileSortMode", FileSortMode);
            AscendingSort = SettingsXml.Get(element, "ascendingSort", AscendingSort);
            MaxNumberOfFilesToImport = SettingsXml.Get(element, "maxNumberOfFilesToImport", MaxNumberOfFilesToImport);
            FileFilter = SettingsXml.Get(element, "fileFilter", FileFilter);
            ImportSubFolders = SettingsXml.Get(element, "importSubFolders", ImportSubFolders);
        }

        public XmlElement ExportToXmlElement(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(STR_Source);
            SettingsXml.Set(element, "folder", Folder);
            SettingsXml.Set(element, "sortMode", FileSortMode);
            SettingsXml.Set(element, "ascending", AscendingSort);
            SettingsXml.Set(element, "maxFiles", MaxNumberOfFilesToImport);
            SettingsXml.Set(element, "filter", FileFilter);
            SettingsXml.Set(element, "subFolders", ImportSubFolders);
            return element;
        }

        public void WriteToXmlWriter(XmlWriter writer)
        {
            XmlDocument doc = new XmlDocument();
            ExportToXmlElement(doc).WriteTo(writer);
        }
    }
}
