/*
 * Holds the plug-in's settings: it enables the plug-in and keeps an event trigger and an action
 * script, with defaults applied on construction. The settings go to and from XML as an
 * "actionscript" child element. That element's "trigger" attribute holds the trigger's enum name
 * and its text holds the script. Base-class import and export run first.
 */
using ScanToPDF;
using System.Xml;

namespace ScanToPDF.Plugin.DocumentProfileSelector
{
    public class DocumentProfileSelectorSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        const string STR_ActionScript = "actionscript";
        const string STR_Trigger = "trigger";

        public EventTriggerId Trigger { get; set; }
        public string ActionScript { get; set; }

        public DocumentProfileSelectorSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        public override void SetDefaults()
        {
            base.SetDefaults();
            Enabled = true;
            Trigger = EventTriggerId.None;
            ActionScript = string.Empty;
        }

        public override IPlugInSettings Create()
        {
            return new DocumentProfileSelectorSettings(MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            foreach (XmlNode n in element.ChildNodes)
            {
                if (n.Name == STR_ActionScript)
                {
                    try
                    {
                        // A missing attribute or an unknown name throws, and the exception is
                        // swallowed, so the previous trigger stays.
                        Trigger = (EventTriggerId)EventTriggerId.Parse(typeof(EventTriggerId), n.Attributes[STR_Trigger].InnerText);
                    }
                    catch
                    {
                        // keep the current trigger
                    }
                    // The script is read even when the trigger fails to parse, and with several
                    // actionscript elements the last one wins.
                    ActionScript = n.InnerText;
                }
            }
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
            XmlElement e = doc.CreateElement(STR_ActionScript);
            XmlAttribute a = doc.CreateAttribute(STR_Trigger);
            a.InnerText = Trigger.ToString();
            e.Attributes.Append(a);
            e.InnerText = ActionScript;
            return new XmlElement[] { e };
        }
    }
}
