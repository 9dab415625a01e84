using System;
using System.IO;
using System.Xml;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Base of a plug-in's settings: each plug-in keeps them as an element named after it in a settings
    /// file (a profile's file, or its own global one), beside those of the other plug-ins.
    /// </summary>
    public abstract class ScanToPDFPlugInSettings<TMain, TInstance> : IPlugInSettings
    {
        private const string STR_Enabled = "enabled";

        protected ScanToPDFPlugInSettings(IScanToPDF scanToPDFInstance, TMain masterInstance, TInstance tracer)
        {
            ScanToPDFInstance = scanToPDFInstance;
            MasterInstance = masterInstance;
            TracerInstance = tracer;
            Enabled = true;
        }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        public TMain MasterInstance { get; private set; }

        public TInstance TracerInstance { get; private set; }

        public Vallator.ITracer Tracer { get { return TracerInstance as Vallator.ITracer; } }

        public bool Enabled { get; set; }

        /// <summary>Whether the defaults may stand when the program runs unattended and the settings cannot be read.</summary>
        public bool CanBeDefaultedInUnattendedMode { get; set; }

        /// <summary>The name of the element that holds these settings in a settings file.</summary>
        protected virtual string SectionName
        {
            get
            {
                ScanToPDFPlugInBase plugIn = MasterInstance as ScanToPDFPlugInBase;
                return plugIn != null ? plugIn.InternalName : GetType().Name;
            }
        }

        public virtual void SetDefaults()
        {
            Enabled = true;
        }

        public abstract IPlugInSettings Create();

        public virtual void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            if (element != null && element.HasAttribute(STR_Enabled))
                Enabled = XmlConvert.ToBoolean(element.GetAttribute(STR_Enabled));
        }

        public virtual XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            parentElement.SetAttribute(STR_Enabled, XmlConvert.ToString(Enabled));
            return new XmlElement[0];
        }

        /// <summary>Reads the settings from their element of the file; false when the file or the element is missing or unreadable.</summary>
        public virtual bool LoadFromXMLFile(string xmlFilePath)
        {
            if (string.IsNullOrEmpty(xmlFilePath) || !File.Exists(xmlFilePath))
                return false;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlFilePath);
                XmlElement element = doc.DocumentElement != null ? doc.DocumentElement[SectionName] : null;
                if (element == null)
                    return false;
                ImportFromXmlElement(doc, element);
                return true;
            }
            catch (Exception ex)
            {
                if (Tracer != null && Tracer.TraceSwitch.TraceError)
                    Tracer.WriteLine(SectionName, "Cannot read " + xmlFilePath + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>Writes the settings into their element of the file, keeping the other plug-ins' elements.</summary>
        public virtual bool SaveToXMLFile(string xmlFilePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(xmlFilePath))
                    doc.Load(xmlFilePath);
                if (doc.DocumentElement == null)
                {
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                    doc.AppendChild(doc.CreateElement("Settings"));
                }
                XmlElement old = doc.DocumentElement[SectionName];
                if (old != null)
                    doc.DocumentElement.RemoveChild(old);
                XmlElement element = doc.CreateElement(SectionName);
                doc.DocumentElement.AppendChild(element);
                foreach (XmlElement child in ExportToXmlElements(doc, element) ?? new XmlElement[0])
                {
                    if (child != null && child.ParentNode == null)
                        element.AppendChild(child);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(xmlFilePath));
                doc.Save(xmlFilePath);
                return true;
            }
            catch (Exception ex)
            {
                if (Tracer != null && Tracer.TraceSwitch.TraceError)
                    Tracer.WriteLine(SectionName, "Cannot write " + xmlFilePath + ": " + ex.Message);
                return false;
            }
        }
    }
}
