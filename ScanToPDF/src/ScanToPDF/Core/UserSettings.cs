using System;
using System.IO;
using System.Xml;
using ScanToPDF.Plugin;
using Vallator.Core.Localisation;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The user's own settings: the language, the capture button's default command and whether its other commands show.
    /// </summary>
    public class UserSettings
    {
        public ILanguage language;
        public bool disableMultipleCaptureCommandButtons = false;
        public ScanToPDFCommand captureActionDefault = ScanToPDFCommand.ScanFromSelectedDevice;

        public UserSettings()
        {
            language = Language.CurrentLanguage;
        }

        internal void ImportFromXmlElement(XmlElement element)
        {
            string name = SettingsXml.Get(element, "language", (string)null);
            if (!string.IsNullOrEmpty(name))
            {
                language = new Language(name, Path.Combine(Localiser.LanguagesFolder, name + Localiser.LanguageFileExtension));
            }
            disableMultipleCaptureCommandButtons = SettingsXml.Get(element, "disableMultipleCaptureCommandButtons", disableMultipleCaptureCommandButtons);
            captureActionDefault = SettingsXml.Get(element, "captureActionDefault", captureActionDefault);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            SettingsXml.Set(element, "language", language == null ? string.Empty : language.Name);
            SettingsXml.Set(element, "disableMultipleCaptureCommandButtons", disableMultipleCaptureCommandButtons);
            SettingsXml.Set(element, "captureActionDefault", captureActionDefault);
            return element;
        }
    }
}
