using System;
using System.Drawing.Imaging;
using System.Linq;
using ScanToPDF.Plugin;
using Vallator.Capture;
using Vallator.Twain;
using Xunit;

namespace ScanToPDF.Tests.Capture
{
    /// <summary>
    /// A scan from the selected device, through the program's TWAIN session or its WIA layer, from the virtual scanner.
    /// </summary>
    public class ScanTests
    {
        [Fact]
        public void ScanGivesPagesAtTheAskedResolutionAndColourMode()
        {
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", null);
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_PAGES", "2");
            using (TestProgram program = new TestProgram())
            {
                program.Core.SetCaptureSource(TWAINManager.Devices.Single(d => d.DisplayName == "Virtual Scanner"));
                CaptureDeviceSettings settings = program.Core.CoreSettings.CaptureDeviceSettings;
                settings.Resolution = 150;
                settings.PixelType = TwPT.TWPT_GRAY;
                settings.PaperSize = TwSS.TWSS_A4;

                program.Core.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);

                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
                foreach (ScanToPDFPage page in program.Core.CapturedPageCollection)
                {
                    using (var bitmap = page.ReadBitmapFromFile())
                    {
                        Assert.Equal(150, (int)Math.Round(bitmap.HorizontalResolution));
                        Assert.Equal(1241, bitmap.Width);
                        Assert.True(bitmap.PixelFormat == PixelFormat.Format8bppIndexed || IsGrey(bitmap));
                    }
                }
            }
        }

        [Fact]
        public void WiaScanGivesTheVirtualScannersPagesWithItsCapabilities()
        {
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", null);
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_PAGES", "2");
            using (TestProgram program = new TestProgram())
            {
                Vallator.Wia.WiaDevice device = Vallator.Wia.WIAManager.Devices.Single(d => d.DisplayName == "Virtual Scanner (WIA)");
                ICaptureDeviceCapabilities capabilities;
                Assert.True(device.GetCaptureDeviceCapabilities(out capabilities));
                Assert.Contains(150F, capabilities.SupportedResolutions);
                Assert.Equal(new[] { (int)TwPT.TWPT_BW, (int)TwPT.TWPT_GRAY, (int)TwPT.TWPT_RGB }, capabilities.SupportedPixelTypes);
                Assert.True(capabilities.HasSheetFeeder && capabilities.HasFlatBed);
                program.Core.SetCaptureSource(device);
                CaptureDeviceSettings settings = program.Core.CoreSettings.CaptureDeviceSettings;
                settings.Resolution = 150;
                settings.PixelType = TwPT.TWPT_GRAY;
                settings.UseADF = true;

                program.Core.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);

                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
                foreach (ScanToPDFPage page in program.Core.CapturedPageCollection)
                {
                    using (var bitmap = page.ReadBitmapFromFile())
                    {
                        Assert.Equal(150, (int)Math.Round(bitmap.HorizontalResolution));
                        Assert.True(bitmap.PixelFormat == PixelFormat.Format8bppIndexed || IsGrey(bitmap));
                    }
                }
            }
        }

        internal static bool IsGrey(System.Drawing.Bitmap bitmap)
        {
            for (int x = 0; x < bitmap.Width; x += 37)
                for (int y = 0; y < bitmap.Height; y += 41)
                {
                    var c = bitmap.GetPixel(x, y);
                    if (c.R != c.G || c.G != c.B)
                        return false;
                }
            return true;
        }
    }
}
