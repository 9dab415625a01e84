using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ScanToPDF.Tests.Save;
using UglyToad.PdfPig;
using Xunit;
using ZXing;

namespace ScanToPDF.Tests.PageStamper
{
    /// <summary>
    /// Plug-in 027 PageStamper: the stamp zones of its settings drawn on each page of the saved PDF, read back
    /// with PdfPig (text), and from the pages rendered by poppler's pdftoppm (barcode with ZXing, mask colour).
    /// </summary>
    public class PageStamperTests
    {
        private static dynamic Settings(TestProgram program, string stamps)
        {
            Assert.True(program.Core.PlugInCollection["PageStamper"].Loaded);
            dynamic settings = ((dynamic)program.Core.PlugInCollection["PageStamper"].ActivatedInstance).PlugInSettings;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<PageStamper><Stamps>" + stamps + "</Stamps></PageStamper>");
            settings.ImportFromXmlElement(xml, xml.DocumentElement);
            return settings;
        }

        /// <summary>
        /// The page (from 1) rendered at 144 dpi, two pixels a point.
        /// </summary>
        private static Bitmap Render(string pdf, int page)
        {
            string prefix = Path.Combine(Path.GetDirectoryName(pdf), "render" + page);
            using (Process process = Process.Start(new ProcessStartInfo("pdftoppm", string.Format("-r 144 -png -f {0} -l {0} -singlefile \"{1}\" \"{2}\"", page, pdf, prefix)) { UseShellExecute = false }))
                process.WaitForExit();
            using (Bitmap file = new Bitmap(prefix + ".png"))
                return new Bitmap(file);
        }

        private static string[] PageTexts(string path)
        {
            using (PdfDocument pdf = PdfDocument.Open(path))
                return pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
        }

        [Fact]
        public void TextBarcodeAndMaskStampsAreDrawnOnEveryPage()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageStamper"))
                {
                    Settings(program,
                        "<Stamp type='PDFText' name='Title' coordinates='0.1,0.1,1.8,0.4' color='FF000000' text='Scan {GetFileNameWithoutExtension(OutputFilePath)} page {pagenumber}' fontface='Helvetica' fontsize='9' alignment='TopLeft'/>" +
                        "<Stamp type='PDFBarcode' name='Code' coordinates='1.1,0.5,0.85,0.85' color='FF000000' text='ID-{pagenumber}'/>" +
                        "<Stamp type='MaskStamp' name='Mask' coordinates='1.4,2.4,0.5,0.5' color='FFFF0000'/>");

                    string path = OutputPlugInTests.ImportAndSave(program, "stamped.pdf", 2);

                    Assert.Equal(new[] { "Scan stamped page 1", "Scan stamped page 2" }, PageTexts(path));
                    for (int page = 1; page <= 2; page++)
                        using (Bitmap image = Render(path, page))
                        {
                            Result barcode = new BarcodeReader().Decode(image);
                            Assert.NotNull(barcode);
                            Assert.Equal(BarcodeFormat.QR_CODE, barcode.BarcodeFormat);
                            Assert.Equal("ID-" + page, barcode.Text);
                            Color mask = image.GetPixel((int)(1.65 * 144), (int)(2.65 * 144));
                            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), mask.ToArgb());
                        }
                }
            }
        }

        [Fact]
        public void FirstPageOnlyAndConditionChooseThePagesStamped()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageStamper"))
                {
                    Settings(program,
                        "<Stamp type='PDFText' name='First' coordinates='0.1,0.1,1.8,0.3' text='Cover' firstpageonly='True' alignment='TopLeft'/>" +
                        "<Stamp type='PDFText' name='Even' coordinates='0.1,0.5,1.8,0.3' text='Even' condition='pagenumber = 2' alignment='TopLeft'/>" +
                        "<Stamp type='PDFText' name='Never' coordinates='0.1,0.9,1.8,0.3' text='Never' condition='1 = 2' alignment='TopLeft'/>");

                    string path = OutputPlugInTests.ImportAndSave(program, "chosen.pdf", 2);

                    Assert.Equal(new[] { "Cover", "Even" }, PageTexts(path));
                }
            }
        }

        [Fact]
        public void DynamicCoordinatesAreExpandedAndAnUnreadableResultStampsNothing()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageStamper"))
                {
                    Settings(program,
                        "<Stamp type='MaskStamp' name='Moved' coordinates='0.1,0.1,0.5,0.5' dynacoor='{0.25*4},2.2,0.5,0.5' color='FF0000FF'/>" +
                        "<Stamp type='MaskStamp' name='Broken' coordinates='0.1,0.1,0.5,0.5' dynacoor='{1+1},nowhere' color='FF00FF00'/>");

                    string path = OutputPlugInTests.ImportAndSave(program, "dynamic.pdf", 1);

                    using (Bitmap image = Render(path, 1))
                    {
                        Assert.Equal(Color.Blue.ToArgb(), image.GetPixel((int)(1.25 * 144), (int)(2.45 * 144)).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), image.GetPixel((int)(0.35 * 144), (int)(0.35 * 144)).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void ImageResizingShrinksThePageIntoTheCornerChosen()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageStamper"))
                {
                    dynamic settings = Settings(program, string.Empty);
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml("<PageStamper><ImageResizing factor='2' positioning='BottomRight'/></PageStamper>");
                    settings.ImportFromXmlElement(xml, xml.DocumentElement);

                    string path = OutputPlugInTests.ImportAndSave(program, "shrunk.pdf", 1);

                    // the page's bar (0.5 inch from the left, from 0.75 to 2.25 inches down) halved into the bottom right
                    using (Bitmap image = Render(path, 1))
                    {
                        Assert.Equal(Color.Black.ToArgb(), image.GetPixel((int)(1.27 * 144), (int)(2.2 * 144)).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), image.GetPixel((int)(0.55 * 144), (int)(1.5 * 144)).ToArgb());
                    }
                }
            }
        }
    }
}
