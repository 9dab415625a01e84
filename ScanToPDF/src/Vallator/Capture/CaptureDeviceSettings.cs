using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Vallator.Twain;
using ScanToPDF.Plugin;

namespace Vallator.Capture
{
    /// <summary>
    /// The settings applied to the capture device before a scan (device, area, paper, colour mode, resolution, image controls),
    /// read from and written to an XML element (named Twain in a settings file).
    /// </summary>
    public class CaptureDeviceSettings : ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>
    {
        public CaptureDeviceSettings()
            : this(null)
        {
        }

        public CaptureDeviceSettings(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance, scanToPDFInstance, scanToPDFInstance)
        {
            SetDefaults();
        }

        public CaptureDeviceDescriptor CaptureDeviceDescriptor { get; set; }
        public float Resolution { get; set; }
        public TwSS PaperSize { get; set; }
        public ScanSizeRectangle CustomScanSize { get; set; }
        public TwOR ScanOrientation { get; set; }
        public TwPT PixelType { get; set; }
        public bool UseADF { get; set; }
        public bool UseAutoFeed { get; set; }
        public bool EnableDuplex { get; set; }
        public bool ShowDeviceUI { get; set; }
        public bool ShowCaptureProgress { get; set; }
        public bool AutoBrightness { get; set; }
        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public float Threshold { get; set; }
        public bool AutoNegate { get; set; }

        public override void SetDefaults()
        {
            Enabled = false;
            CaptureDeviceDescriptor = null;
            Resolution = 200F;
            PaperSize = TwSS.TWSS_A4;
            CustomScanSize = new ScanSizeRectangle(TwUN.TWUN_INCHES, new RectangleF(0F, 0F, 8.3F, 11.7F));
            ScanOrientation = TwOR.TWOR_PORTRAIT;
            PixelType = TwPT.TWPT_RGB;
            UseADF = false;
            UseAutoFeed = true;
            EnableDuplex = false;
            ShowDeviceUI = true;
            ShowCaptureProgress = true;
            AutoBrightness = false;
            Brightness = 0F;
            Contrast = 0F;
            Threshold = 128F;
            AutoNegate = false;
        }

        // Values missing from the element keep their current value.
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            if (element == null)
                return;
            Enabled = GetBool(element, "enabled", Enabled);
            Resolution = GetFloat(element, "resolution", Resolution);
            PaperSize = GetEnum(element, "paperSize", PaperSize);
            ScanOrientation = GetEnum(element, "orientation", ScanOrientation);
            PixelType = GetEnum(element, "pixelType", PixelType);
            UseADF = GetBool(element, "useADF", UseADF);
            UseAutoFeed = GetBool(element, "useAutoFeed", UseAutoFeed);
            EnableDuplex = GetBool(element, "enableDuplex", EnableDuplex);
            ShowDeviceUI = GetBool(element, "showDeviceUI", ShowDeviceUI);
            ShowCaptureProgress = GetBool(element, "showCaptureProgress", ShowCaptureProgress);
            AutoBrightness = GetBool(element, "autoBrightness", AutoBrightness);
            Brightness = GetFloat(element, "brightness", Brightness);
            Contrast = GetFloat(element, "contrast", Contrast);
            Threshold = GetFloat(element, "threshold", Threshold);
            AutoNegate = GetBool(element, "autoNegate", AutoNegate);

            XmlElement size = element["ScanSize"];
            if (size != null)
            {
                RectangleF rect = CustomScanSize.Coordinates;
                CustomScanSize = new ScanSizeRectangle(GetEnum(size, "units", CustomScanSize.DeviceSizeUnits),
                    new RectangleF(GetFloat(size, "left", rect.Left), GetFloat(size, "top", rect.Top), GetFloat(size, "width", rect.Width), GetFloat(size, "height", rect.Height)));
            }

            XmlElement device = element["Device"];
            if (device != null)
            {
                CaptureDeviceDescriptor = new CaptureDeviceDescriptor(GetEnum(device, "engine", ImageCaptureEngine.Twain), device.GetAttribute("id"), device.GetAttribute("name"));
            }
        }

        protected override string SectionName { get { return "Twain"; } }

        public override IPlugInSettings Create()
        {
            return new CaptureDeviceSettings(ScanToPDFInstance);
        }

        public virtual XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            ExportToXmlElements(doc, element);
            return element;
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement element)
        {
            Set(element, "enabled", Enabled);
            Set(element, "resolution", Resolution);
            Set(element, "paperSize", PaperSize);
            Set(element, "orientation", ScanOrientation);
            Set(element, "pixelType", PixelType);
            Set(element, "useADF", UseADF);
            Set(element, "useAutoFeed", UseAutoFeed);
            Set(element, "enableDuplex", EnableDuplex);
            Set(element, "showDeviceUI", ShowDeviceUI);
            Set(element, "showCaptureProgress", ShowCaptureProgress);
            Set(element, "autoBrightness", AutoBrightness);
            Set(element, "brightness", Brightness);
            Set(element, "contrast", Contrast);
            Set(element, "threshold", Threshold);
            Set(element, "autoNegate", AutoNegate);

            XmlElement size = doc.CreateElement("ScanSize");
            RectangleF rect = CustomScanSize.Coordinates;
            Set(size, "units", CustomScanSize.DeviceSizeUnits);
            Set(size, "left", rect.Left);
            Set(size, "top", rect.Top);
            Set(size, "width", rect.Width);
            Set(size, "height", rect.Height);
            element.AppendChild(size);

            if (CaptureDeviceDescriptor != null)
            {
                XmlElement device = doc.CreateElement("Device");
                Set(device, "engine", CaptureDeviceDescriptor.Engine);
                Set(device, "id", CaptureDeviceDescriptor.DeviceId);
                Set(device, "name", CaptureDeviceDescriptor.DisplayName);
                element.AppendChild(device);
            }
            return new XmlElement[0];
        }

        private static void Set(XmlElement element, string name, object value)
        {
            IFormattable formattable = value as IFormattable;
            element.SetAttribute(name, formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static bool GetBool(XmlElement element, string name, bool current)
        {
            bool value;
            return element.HasAttribute(name) && bool.TryParse(element.GetAttribute(name), out value) ? value : current;
        }

        private static float GetFloat(XmlElement element, string name, float current)
        {
            float value;
            return element.HasAttribute(name) && float.TryParse(element.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : current;
        }

        private static T GetEnum<T>(XmlElement element, string name, T current) where T : struct
        {
            T value;
            return element.HasAttribute(name) && Enum.TryParse(element.GetAttribute(name), true, out value) ? value : current;
        }
    }
}
