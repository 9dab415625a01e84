using System;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Save options of the capture preferences: automatic save and the removal of blank pages.
    /// </summary>
    public class FixedSavedOptions
    {
        public bool AutomaticSave { get; set; }
        public bool RemoveBlankPages { get; set; }
        public NoiseMode BlankPagesNoiseMode { get; set; }
        public MarginMode BlankPagesMarginMode { get; set; }

        public FixedSavedOptions()
        {
            AutomaticSave = false;
            RemoveBlankPages = false;
            BlankPagesNoiseMode = NoiseMode.Normal;
            BlankPagesMarginMode = MarginMode.Normal;
        }

        internal void ImportFromXmlElement(XmlElement element)
        {
            AutomaticSave = SettingsXml.Get(element, "automaticSave", AutomaticSave);
            RemoveBlankPages = SettingsXml.Get(element, "removeBlankPages", RemoveBlankPages);
            BlankPagesNoiseMode = SettingsXml.Get(element, "blankPagesNoiseMode", BlankPagesNoiseMode);
            BlankPagesMarginMode = SettingsXml.Get(element, "blankPagesMarginMode", BlankPagesMarginMode);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            SettingsXml.Set(element, "automaticSave", AutomaticSave);
            SettingsXml.Set(element, "removeBlankPages", RemoveBlankPages);
            SettingsXml.Set(element, "blankPagesNoiseMode", BlankPagesNoiseMode);
            SettingsXml.Set(element, "blankPagesMarginMode", BlankPagesMarginMode);
            return element;
        }
    }
}
