using System;
using System.Drawing;

namespace Vallator.Twain
{
    /// <summary>
    /// The settings applied to a TWAIN source before a scan: source name, area, paper, colour mode, resolution and image controls.
    /// </summary>
    public class TwainDeviceSettings
    {
        public TwainDeviceSettings()
        {
            Enabled = false;
            Name = string.Empty;
            Resolution = 200F;
            PaperSize = TwSS.TWSS_A4;
            CustomScanSize = new ScanSizeRectangle(TwUN.TWUN_INCHES, new RectangleF(0F, 0F, 8.3F, 11.7F));
            ScanOrientation = TwOR.TWOR_PORTRAIT;
            PixelType = TwPT.TWPT_RGB;
            UseADF = false;
            UseAutoFeed = true;
            EnableDuplex = false;
            ShowDeviceUI = true;
            ShowTwainProgress = true;
            AutoBrightness = false;
            Brightness = 0F;
            Contrast = 0F;
            Threshold = 128F;
            AutoNegate = false;
        }

        public bool Enabled { get; set; }
        public string Name { get; set; }
        public float Resolution { get; set; }
        public TwSS PaperSize { get; set; }
        public ScanSizeRectangle CustomScanSize { get; set; }
        public TwOR ScanOrientation { get; set; }
        public TwPT PixelType { get; set; }
        public bool UseADF { get; set; }
        public bool UseAutoFeed { get; set; }
        public bool EnableDuplex { get; set; }
        public bool ShowDeviceUI { get; set; }
        public bool ShowTwainProgress { get; set; }
        public bool AutoBrightness { get; set; }
        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public float Threshold { get; set; }
        public bool AutoNegate { get; set; }
    }
}
