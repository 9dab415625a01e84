/*
 * Stores a start and end colour for transparency and passes them to the output document build.
 * TransparencySettings writes the colours as hex attributes on an XML element and reads them back,
 * and its defaults leave both colours empty. PlugInMain creates the settings on Load and
 * subscribes to the host's plugInBuildOutputDocument event, then unsubscribes on Unload. When the
 * output stage fires, PlugInMain copies the enabled flag and the colours into the event args,
 * filling in or adjusting the end colour first.
 */
using System;
using ScanToPDF;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.Transparency
{
    public class TransparencySettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        public Color TransparencyColorStart { get; set; }
        public Color TransparencyColorEnd { get; set; }

        public TransparencySettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        public override void SetDefaults()
        {
            base.SetDefaults();
            TransparencyColorStart = Color.Empty;
            TransparencyColorEnd = Color.Empty;
        }

        /// <summary>
        /// Builds a fresh instance tied to the same MasterInstance, so it starts from defaults and
        /// does not copy these colours.
        /// </summary>
        public override IPlugInSettings Create()
        {
            return new TransparencySettings(MasterInstance);
        }

        /// <summary>
        /// A missing or empty attribute yields Color.Empty, so a colour that was never written
        /// reloads as unset.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            TransparencyColorStart = GetColorFromXML(element, "colorstart");
            TransparencyColorEnd = GetColorFromXML(element, "colorend");
        }

        /// <summary>
        /// Writes the attributes onto parentElement itself and returns null instead of new
        /// elements. Empty colours are skipped so they stay unset on reload, and nothing is written
        /// when parentElement is null.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
            if (parentElement != null)
            {
                XmlAttribute attrib;
                if (!TransparencyColorStart.IsEmpty)
                {
                    attrib = doc.CreateAttribute("colorstart");
                    // ToArgb packs alpha, red, green and blue into one int, so opaque red
                    // (255,255,0,0) becomes "FFFF0000".
                    attrib.InnerText = TransparencyColorStart.ToArgb().ToString("X");
                    parentElement.Attributes.Append(attrib);
                }
                if (!TransparencyColorEnd.IsEmpty)
                {
                    attrib = doc.CreateAttribute("colorend");
                    attrib.InnerText = TransparencyColorEnd.ToArgb().ToString("X");
                    parentElement.Attributes.Append(attrib);
                }
            }
            return null;
        }

        /// <summary>
        /// AllowHexSpecifier reverses the export: "FFFF0000" parses to -65536, and FromArgb(int)
        /// rebuilds opaque red with its alpha. Text that is not hex makes Int32.Parse throw, and
        /// this method does not catch it.
        /// </summary>
        private Color GetColorFromXML(XmlElement element, string attributeName)
        {
            string value = ScanToPDFCoreHelper.ReadXmlAttribute(element, attributeName);
            if (!String.IsNullOrEmpty(value))
            {
                return Color.FromArgb(Int32.Parse(value, NumberStyles.AllowHexSpecifier));
            }
            return Color.Empty;
        }
    }

    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<TransparencySettings, TransparencySettingsPage, PlugInMain>, IScanToPDFPlugInSettings, UI.IPlugIn<TransparencySettings>
    {
        public PlugInMain() : base(Assembly.GetExecutingAssembly(), "Transparency", "Transparency plugin",
                                   ScanToPDFModule.ScanToPDFModuleID.Transparency, true, true) { }

        /// <summary>
        /// The settings are created before the handler is attached, so PlugInSettings exists by the
        /// time BuildOutputDocument can run.
        /// </summary>
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            PlugInSettings = new TransparencySettings(this);
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument += BuildOutputDocument;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildOutputDocument -= BuildOutputDocument;
        }

        /// <summary>
        /// Only the EtBuildOutputDocument_Output trigger is handled. The colours are passed even
        /// when the plugin is disabled, and UseColorTransparency carries the Enabled flag.
        /// </summary>
        private void BuildOutputDocument(object sender, BuildOutputDocumentEventArgs evArgs)
        {
            switch (evArgs.EventTriggerId)
            {
                case EventTriggerId.EtBuildOutputDocument_Output:
                    evArgs.UseColorTransparency = PlugInSettings.Enabled;
                    evArgs.TransparencyColorStart = PlugInSettings.TransparencyColorStart;
                    // An unset end colour collapses the range to the start colour alone.
                    if (PlugInSettings.TransparencyColorEnd.IsEmpty)
                    {
                        evArgs.TransparencyColorEnd = evArgs.TransparencyColorStart;
                    }
                    else
                    {
                        // Each channel of the end colour is raised to at least the start's value,
                        // and the result is opaque. For example, start (10,200,30) with end
                        // (50,100,30) gives (50,200,30). An empty start reads as 0 in each
                        // channel.
                        evArgs.TransparencyColorEnd = Color.FromArgb(Math.Max(PlugInSettings.TransparencyColorEnd.R, PlugInSettings.TransparencyColorStart.R),
                                                                     Math.Max(PlugInSettings.TransparencyColorEnd.G, PlugInSettings.TransparencyColorStart.G),
                                                                     Math.Max(PlugInSettings.TransparencyColorEnd.B, PlugInSettings.TransparencyColorStart.B));
                    }
                    break;
            }
        }

        #region Interface UI.IPlugIn<TransparencySettings>

        /// <summary>
        /// Each explicit interface member forwards to the plugin's own member of the same name.
        /// </summary>
        IScanToPDF UI.IPlugIn<TransparencySettings>.ScanToPDFInstance
        {
            get { return ScanToPDFInstance; }
        }

        TransparencySettings UI.IPlugIn<TransparencySettings>.PlugInSettings
        {
            get { return PlugInSettings; }
        }

        string UI.IPlugIn<TransparencySettings>.PlugInDataFolder
        {
            get { return PlugInDataFolder; }
        }

        bool UI.IPlugIn<TransparencySettings>.CanBeDocumentDependent
        {
            get { return CanBeDocumentDependent; }
        }

        bool UI.IPlugIn<TransparencySettings>.IsDocumentProfileDependent
        {
            get { return IsDocumentProfileDependent; }
            set { IsDocumentProfileDependent = value; }
        }

        Stream UI.IPlugIn<TransparencySettings>.HelpTableResourceStream
        {
            get { return HelpTableResourceStream; }
        }

        void UI.IPlugIn<TransparencySettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            ChangeGlobalFlag(isDocumentProfileDependent);
        }

        #endregion Interface UI.IPlugIn<TransparencySettings>
    }
}
