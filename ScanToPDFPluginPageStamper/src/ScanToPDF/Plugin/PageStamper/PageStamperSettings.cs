using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Vallator.Core.Serialization;
using Vallator.ToolKit.PDF;

namespace ScanToPDF.Plugin.PageStamper
{
    /// <summary>
    /// The stamp zones drawn on each output page, the template PDF they were placed on (relative to the templates
    /// folder) and how the page's content is shrunk to leave room for them.
    /// </summary>
    public class PageStamperSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>, ICloneable
    {
        private const string STR_Template = "Template";
        private const string STR_ImageResizing = "ImageResizing";
        private const string STR_Factor = "factor";
        private const string STR_Positioning = "positioning";
        private const string STR_Stamps = "Stamps";
        private const string STR_Type = "type";

        public PageStamperSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            StampFieldList = new List<IPDFStamp>();
            SetDefaults();
        }

        public List<IPDFStamp> StampFieldList { get; private set; }

        /// <summary>
        /// The page's content is shrunk by this factor (1: left as it is).
        /// </summary>
        public float ImageResizingFactor { get; set; }

        /// <summary>
        /// Where the shrunk content goes on the page.
        /// </summary>
        public ImagePositioningMode ImagePositioningMode { get; set; }

        /// <summary>
        /// The template PDF the zones are drawn on, relative to the templates folder.
        /// </summary>
        public string TemplatePath { get; set; }

        public string AbsoluteTemplatePath
        {
            get
            {
                return string.IsNullOrEmpty(TemplatePath) ? TemplatePath : Path.Combine(ScanToPDFInstance.TemplatesFolder, TemplatePath);
            }
        }

        public override void SetDefaults()
        {
            base.SetDefaults();
            StampFieldList.Clear();
            ImageResizingFactor = 1f;
            ImagePositioningMode = ImagePositioningMode.TopLeft;
            TemplatePath = string.Empty;
        }

        public override IPlugInSettings Create()
        {
            return new PageStamperSettings(MasterInstance);
        }

        public object Clone()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("PageStamper");
            doc.AppendChild(element);
            foreach (XmlElement child in ExportToXmlElements(doc, element))
                element.AppendChild(child);
            PageStamperSettings clone = new PageStamperSettings(MasterInstance);
            clone.ImportFromXmlElement(doc, element);
            return clone;
        }

        private IPDFStamp CreateStamp(string type)
        {
            StampType stampType;
            if (!Enum.TryParse(type, true, out stampType))
                stampType = StampType.PDFText;
            switch (stampType)
            {
                case StampType.PDFBarcode: return new PDFBarcodeStamp(ScanToPDFInstance);
                case StampType.MaskStamp: return new PDFMaskStamp(ScanToPDFInstance);
                default: return new PDFTextStamp(ScanToPDFInstance);
            }
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            SetDefaults();
            base.ImportFromXmlElement(doc, element);
            if (element == null)
                return;
            foreach (XmlElement child in element.OfType<XmlElement>())
            {
                if (child.Name == STR_Template)
                    TemplatePath = child.InnerText;
                else if (child.Name == STR_ImageResizing)
                {
                    float factor;
                    if (float.TryParse(child.GetAttribute(STR_Factor), NumberStyles.Float, CultureInfo.InvariantCulture, out factor) && factor >= 1f)
                        ImageResizingFactor = factor;
                    ImagePositioningMode mode;
                    if (Enum.TryParse(child.GetAttribute(STR_Positioning), out mode))
                        ImagePositioningMode = mode;
                }
                else if (child.Name == STR_Stamps)
                    foreach (XmlElement stampElement in child.OfType<XmlElement>())
                    {
                        IPDFStamp stamp = CreateStamp(stampElement.GetAttribute(STR_Type));
                        if (((IXMLSettingElementIO)stamp).ImportFromXmlElement(doc, stampElement))
                            StampFieldList.Add(stamp);
                    }
            }
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
            XmlElement template = doc.CreateElement(STR_Template);
            template.InnerText = TemplatePath ?? string.Empty;
            XmlElement resizing = doc.CreateElement(STR_ImageResizing);
            resizing.SetAttribute(STR_Factor, ImageResizingFactor.ToString(CultureInfo.InvariantCulture));
            resizing.SetAttribute(STR_Positioning, ImagePositioningMode.ToString());
            XmlElement stamps = doc.CreateElement(STR_Stamps);
            foreach (IPDFStamp stamp in StampFieldList)
            {
                IXMLSettingElementIO io = (IXMLSettingElementIO)stamp;
                XmlElement stampElement = io.CreateXmlElement(doc);
                io.ExportToXmlElement(doc, stampElement);
                stamps.AppendChild(stampElement);
            }
            return new[] { template, resizing, stamps };
        }
    }
}
