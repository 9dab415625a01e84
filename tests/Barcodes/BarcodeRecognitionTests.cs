using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Plugin;
using Vallator.Capture;
using Vallator.Twain;
using Xunit;
using ZXing;

namespace ScanToPDF.Tests.Barcodes
{
    /// <summary>
    /// Plug-in 005 BarcodeRecognition, loaded by the core from the plug-ins folder, reads the barcodes of captured
    /// pages (the DTK reader stand-in over ZXing.Net); pages are made with ZXing's writer.
    /// </summary>
    public class BarcodeRecognitionTests
    {
        private const int Dpi = 200;

        /// <summary>
        /// A white letter page at 200 dpi with a Code 128 barcode at the top left and a QR code at the bottom right
        /// (either left out when its text is null), and a black square in the top right corner.
        /// </summary>
        private static string WritePage(TestProgram program, string name, string code128, string qr, bool upsideDown = false)
        {
            using (Bitmap page = new Bitmap(1700, 2200, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    if (upsideDown)
                    {
                        g.TranslateTransform(1700, 2200);
                        g.RotateTransform(180);
                    }
                    g.FillRectangle(Brushes.Black, 1550, 50, 100, 100);
                    if (code128 != null)
                        using (Bitmap bar = Writer(BarcodeFormat.CODE_128, 600, 150).Write(code128))
                            g.DrawImage(bar, 150, 150, bar.Width, bar.Height);
                    if (qr != null)
                        using (Bitmap code = Writer(BarcodeFormat.QR_CODE, 400, 400).Write(qr))
                            g.DrawImage(code, 1100, 1600, code.Width, code.Height);
                }
                page.SetResolution(Dpi, Dpi);
                string path = Path.Combine(program.Folder, name);
                page.Save(path, ImageFormat.Png);
                return path;
            }
        }

        private static BarcodeWriter Writer(BarcodeFormat format, int width, int height)
        {
            return new BarcodeWriter { Format = format, Options = new ZXing.Common.EncodingOptions { Width = width, Height = height, Margin = 2 } };
        }

        /// <summary>The plug-in with its settings read from the XML given (as from its settings file).</summary>
        private static dynamic PlugIn(TestProgram program, string settingsXml)
        {
            dynamic plugIn = program.Core.PlugInCollection["BarcodeRecognition"].ActivatedInstance;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<BarcodeRecognition>" + settingsXml + "</BarcodeRecognition>");
            plugIn.PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);
            plugIn.SaveEditSettings(plugIn.PlugInSettings);
            return plugIn;
        }

        private static string Pass(BarcodeType types, string zone = null, string positioning = "AnyWhere", string regex = null)
        {
            return "<Passes><Pass><Barcode type=\"" + (long)types + "\" minlength=\"0\" errorcheck=\"false\" numberofbarcoderequested=\"0\" granularity=\"0\" whiteLines=\"0\" positioning=\"" + positioning + "\""
                + (zone == null ? "" : " recognitionrectangle=\"" + zone + "\"") + "/>"
                + (regex == null ? "" : "<RegexCapture>" + regex + "</RegexCapture>") + "</Pass></Passes>";
        }

        private static string Evaluate(TestProgram program, string expression, ScanToPDFPage page = null, ScanToPDFDocument document = null)
        {
            var parser = program.Core.GetExpressionParser(expression);
            parser.ContextualPage = page;
            parser.ContextualDocument = document;
            string result;
            Assert.True(parser.TryParseExpression(out result));
            return result;
        }

        [Fact]
        public void ImportedPageGivesItsBarcodesToThePageTheVariablesAndThePDFTitle()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
                {
                    PlugIn(program, Pass(BarcodeType.Code128 | BarcodeType.QRCode, regex: "INV(?&lt;Invoice&gt;\\d+)"));
                    program.Core.ImportFileList(0, new[] { WritePage(program, "page.png", "INV12345", "Hello QR") });

                    ScanToPDFPage page = program.Core.CapturedPageCollection.Single();
                    Assert.Equal(new[] { "INV12345", "Hello QR" }, page.BarcodeList.Select(b => b.Text).ToArray());
                    Assert.Equal(new[] { BarcodeType.Code128, BarcodeType.QRCode }, page.BarcodeList.Select(b => b.Type).ToArray());
                    // positions in inches: the Code 128 near the top left, the QR code at the bottom right
                    Assert.True(page.BarcodeList[0].Coordinates.Right < page.BarcodeList[1].Coordinates.Left);
                    Assert.True(page.BarcodeList[0].Coordinates.Bottom < page.BarcodeList[1].Coordinates.Top);
                    Assert.True(page.BarcodeList[1].Coordinates.Bottom <= page.PageHeightInInches);

                    Assert.Equal("INV12345 2 12345", Evaluate(program, "%Barcode% %BarcodeCount% %Invoice%", null, program.Core.CapturedPageCollection));
                    Assert.Equal("Hello QR", Evaluate(program, "{GetBarcodeText('QRCode')}", page));

                    string path = program.OutputTo("out.pdf");
                    program.Core.CoreSettings.PDFPreferences.title = "Invoice %Barcode%";
                    Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                    using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                        Assert.Equal("Invoice INV12345", pdf.Info.Title);
                }
            }
        }

        [Fact]
        public void PageScannedUpsideDownIsTurnedByTheBarcodeDirection()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
                {
                    PlugIn(program, Pass(BarcodeType.Code128) + "<AutoOrientation AutoOrientationOnBarcodePage=\"true\" AutoOrientationOnSubsequentPages=\"false\"/>");
                    string folder = Path.Combine(program.Folder, "scanner");
                    Directory.CreateDirectory(folder);
                    File.Move(WritePage(program, "upside.png", "TURN-ME", null, true), Path.Combine(folder, "upside.png"));
                    Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", folder);
                    try
                    {
                        program.Core.SetCaptureSource(TWAINManager.Devices.Single(d => d.DisplayName == "Virtual Scanner"));
                        CaptureDeviceSettings settings = program.Core.CoreSettings.CaptureDeviceSettings;
                        settings.Resolution = Dpi;
                        settings.PixelType = TwPT.TWPT_RGB;
                        settings.PaperSize = TwSS.TWSS_USLETTER;
                        program.Core.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);
                    }
                    finally
                    {
                        Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", null);
                    }

                    ScanToPDFPage page = program.Core.CapturedPageCollection.Single();
                    Assert.Equal(BarcodeDirection.RightToLeft, page.BarcodeList.Single().Direction);
                    using (Bitmap bitmap = page.ReadBitmapFromFile())
                    {
                        // the black square is back at the top right
                        Assert.True(bitmap.GetPixel(bitmap.Width * 1600 / 1700, bitmap.Height * 100 / 2200).GetBrightness() < 0.5);
                        Assert.True(bitmap.GetPixel(bitmap.Width * 100 / 1700, bitmap.Height * 2100 / 2200).GetBrightness() > 0.5);
                    }
                }
            }
        }

        [Fact]
        public void ZoneAndPositioningOfThePassLimitTheBarcodesRead()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
                {
                    string file = WritePage(program, "page.png", "TOP-LEFT", "BOTTOM-RIGHT");
                    BarcodeType both = BarcodeType.Code128 | BarcodeType.QRCode;

                    PlugIn(program, Pass(both, zone: "1000,1500,700,700"));
                    program.Core.ImportFileList(0, new[] { file });
                    PlugIn(program, Pass(both, positioning: "TopLeft"));
                    program.Core.ImportFileList(1, new[] { file });
                    PlugIn(program, Pass(BarcodeType.Code128));
                    program.Core.ImportFileList(2, new[] { file });

                    Assert.Equal(new[] { "BOTTOM-RIGHT", "TOP-LEFT", "TOP-LEFT" },
                        program.Core.CapturedPageCollection.Select(p => p.BarcodeList.Single().Text).ToArray());
                }
            }
        }

        [Fact]
        public void BarcodesAreRepeatedOnFollowingPagesWithoutAndKeptOnClonedPages()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
                {
                    PlugIn(program, Pass(BarcodeType.Code128) + "<Error repeatbarcode=\"true\" maxrepeatbarcode=\"0\"/>");
                    program.Core.ImportFileList(0, new[]
                    {
                        WritePage(program, "1.png", "DOC-1", null), WritePage(program, "2.png", null, null),
                        WritePage(program, "3.png", "DOC-2", null), WritePage(program, "4.png", null, null),
                    });
                    Assert.Equal(new[] { "DOC-1", "DOC-1", "DOC-2", "DOC-2" },
                        program.Core.CapturedPageCollection.Select(p => p.BarcodeList.Single().Text).ToArray());

                    ScanToPDFPage clone = program.Core.ClonePage(program.Core.CapturedPageCollection[2]);
                    Assert.Equal("DOC-2", clone.BarcodeList.Single().Text);
                    Assert.NotSame(program.Core.CapturedPageCollection[2].BarcodeList[0], clone.BarcodeList[0]);

                    // At most one repeat: the second page without a barcode gets none.
                    PlugIn(program, Pass(BarcodeType.Code128) + "<Error repeatbarcode=\"true\" maxrepeatbarcode=\"1\"/>");
                    int before = program.Core.CapturedPageCollection.Count;
                    program.Core.ImportFileList(before, new[] { WritePage(program, "5.png", "DOC-3", null), WritePage(program, "6.png", null, null), WritePage(program, "7.png", null, null) });
                    Assert.Equal(new[] { 1, 1, 0 }, program.Core.CapturedPageCollection.Skip(before).Select(p => p.BarcodeList.Count).ToArray());
                }
            }
        }

        [Fact]
        public void UPCAConvertsToUPCEOnlyWhenItHasTheZerosOfOne()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
                {
                    Assert.Equal("4252614", Evaluate(program, "{ConvertUPCAToUPCE('042100005264')}"));
                    Assert.Equal("425261", Evaluate(program, "{ConvertUPCAToUPCE('042100005264', 5, true)}"));
                    Assert.Equal("1234564", Evaluate(program, "{ConvertUPCAToUPCE('012345000064')}"));
                    Assert.Equal("", Evaluate(program, "{ConvertUPCAToUPCE('036000291452')}"));
                }
            }
        }

        [Fact]
        public void ManualBarcodeThatThePatternRefusesLeavesTheBarcodeVariableToThePage()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("BarcodeRecognition"))
            {
                object plugIn = PlugIn(program, Pass(BarcodeType.Code128, regex: "INV(?&lt;Invoice&gt;\\d+)"));
                program.Core.ImportFileList(0, new[] { WritePage(program, "page.png", "INV12345", null) });
                program.Core.SelectPageToDisplay(program.Core.CapturedPageCollection.Single());
                // View > Manual edit barcodes, Add, then a value that the pattern refuses typed into the new row
                plugIn.GetType().GetProperty("ShowBarcodeEdit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(plugIn, true);
                using (Form edit = (Form)TestProgram.Field(plugIn, "floatingWindow"))
                {
                    edit.Show();
                    Application.DoEvents();
                    ((ToolStripButton)TestProgram.Field(edit, "cmdAddToolStripButton")).PerformClick();
                    ListView rows = (ListView)TestProgram.Field(edit, "recognitionBCListView");
                    // the list's label editor: the value typed, then the edit ended as Enter ends it
                    TextBox editor = (TextBox)TestProgram.Field(TestProgram.Field(rows, "item_control"), "edit_text_box");
                    editor.Text = "NOT-AN-INVOICE";
                    editor.Visible = false;
                    editor.GetType().GetMethod("OnEditingFinished", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { EventArgs.Empty });

                    Assert.Equal(1, rows.Items.Count);
                    Assert.Equal("INV12345", Evaluate(program, "%Barcode%"));
                }
            }
        }
    }
}
