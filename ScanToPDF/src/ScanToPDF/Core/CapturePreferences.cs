using System;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Preferences of capture and save: image quality, import source, save options and the window's behaviour while capturing.
    /// </summary>
    public class CapturePreferences
    {
        public bool LaunchMailClient { get; set; }
        public bool UseRefreshEcoMode { get; set; }
        public bool MinimizeDuringCapture { get; set; }
        public bool SelectFirstPage { get; set; }
        public bool AllowImageFileDrop { get; set; }
        public DeviceUIClosureMode DeviceUIClosureMode { get; set; }
        /// <summary>JPEG quality 0-100, or -1 for lossless images.</summary>
        public int JpegQuality { get; set; }
        /// <summary>The highest image resolution kept in the output, in dpi; 0 keeps the captured one.</summary>
        public int MaxImageResolution { get; set; }
        public FixedSavedOptions FixedSavedOptions { get; set; }
        public ImportSourceDefinition ImportSourceDefinition { get; set; }
        public SaveOptionsDefinition SaveOptionsDefinition { get; set; }

        public CapturePreferences()
        {
            LaunchMailClient = false;
            UseRefreshEcoMode = false;
            MinimizeDuringCapture = false;
            SelectFirstPage = false;
            AllowImageFileDrop = true;
            DeviceUIClosureMode = DeviceUIClosureMode.AutomaticallyCloseAfterCapture;
            JpegQuality = 75;
            MaxImageResolution = 0;
            FixedSavedOptions = new FixedSavedOptions();
            ImportSourceDefinition = new ImportSourceDefinition();
            SaveOptionsDefinition = new SaveOptionsDefinition();
        }

        internal void ImportFromXmlElement(XmlElement element)
        {
            LaunchMailClient = SettingsXml.Get(element, "launchMailClient", LaunchMailClient);
            UseRefreshEcoMode = SettingsXml.Get(element, "useRefreshEcoMode", UseRefreshEcoMode);
            MinimizeDuringCapture = SettingsXml.Get(element, "minimizeDuringCapture", MinimizeDuringCapture);
            SelectFirstPage = SettingsXml.Get(element, "selectFirstPage", SelectFirstPage);
            AllowImageFileDrop = SettingsXml.Get(element, "allowImageFileDrop", AllowImageFileDrop);
            DeviceUIClosureMode = SettingsXml.Get(element, "deviceUIClosureMode", DeviceUIClosureMode);
            JpegQuality = SettingsXml.Get(element, "jpegQuality", JpegQuality);
            MaxImageResolution = SettingsXml.Get(element, "maxImageResolution", MaxImageResolution);
            XmlElement child = SettingsXml.Child(element, "FixedSavedOptions");
            if (child != null) FixedSavedOptions.ImportFromXmlElement(child);
            child = SettingsXml.Child(element, ImportSourceDefinition.STR_Source);
            if (child != null) ImportSourceDefinition.ImportFromXmlElement(child);
            child = SettingsXml.Child(element, "SaveOptions");
            if (child != null) SaveOptionsDefinition.ImportFromXmlElement(child);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            SettingsXml.Set(element, "launchMailClient", LaunchMailClient);
            SettingsXml.Set(element, "useRefreshEcoMode", UseRefreshEcoMode);
            SettingsXml.Set(element, "minimizeDuringCapture", MinimizeDuringCapture);
            SettingsXml.Set(element, "selectFirstPage", SelectFirstPage);
            SettingsXml.Set(element, "allowImageFileDrop", AllowImageFileDrop);
            SettingsXml.Set(element, "deviceUIClosureMode", DeviceUIClosureMode);
            SettingsXml.Set(element, "jpegQuality", JpegQuality);
            SettingsXml.Set(element, "maxImageResolution", MaxImageResolution);
            element.AppendChild(FixedSavedOptions.ExportToXmlElement(doc, "FixedSavedOptions"));
            element.AppendChild(ImportSourceDefinition.ExportToXmlElement(doc));
            element.AppendChild(SaveOptionsDefinition.ExportToXmlElement(doc, "SaveOptions"));
            return element;
        }
    }
}
