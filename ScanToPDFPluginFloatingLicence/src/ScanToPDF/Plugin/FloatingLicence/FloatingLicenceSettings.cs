/*
 * Holds the licence server name for the floating-licence client and moves it to and from XML as a
 * single ServerName element. The constructor applies the defaults (an empty name, enabled) and
 * marks the settings as not defaultable in unattended mode. Create returns a fresh copy with
 * defaults applied, bound to the same plug-in.
 */
using static ScanToPDF.ScanToPDFModule;
using System.Xml;

namespace ScanToPDF.Plugin.FloatingLicence
{
    /// <summary>
    /// Stores all FloatingLicenceSettings-specific settings & provides methods for serialisation/deserialisation.
    /// </summary>
    public class FloatingLicenceSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        /// <summary>
        /// PlugInMain reads this on each activation request; an empty value means no server has
        /// been configured.
        /// </summary>
        public string serverName;
        public FloatingLicenceSettings(PlugInMain plugInMain)
            :
            base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();

            this.CanBeDefaultedInUnattendedMode = false;
        }

        public override void SetDefaults()
        {
            this.serverName = string.Empty;
            this.Enabled = true;
        }

        public override IPlugInSettings Create()
        {
            return new FloatingLicenceSettings(this.MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            if (element != null)
            {
                // Only children named ServerName are read. If several exist, the last one wins; if
                // none exists, the current value is kept.
                foreach (XmlElement child in element)
                {
                    if (child.Name == "ServerName")
                    {
                        this.serverName = child.InnerText;
                    }
                }
            }
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            // The element is only created, not appended to parentElement; the caller receives it
            // in the returned array.
            XmlElement serverNameElement = doc.CreateElement("ServerName");
            serverNameElement.InnerText = serverName;
            return new XmlElement[] { serverNameElement };
        }
    }
}
