using System;
using System.Drawing;
using PdfSharp.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Vallator.Capture;
using Vallator.Twain;
using Xunit;
using ZXing;

namespace ScanToPDF.Tests.DataGatherer
{
    /// <summary>
    /// Plug-in 010 DataGatherer, loaded by the core from the plug-ins folder, fills its zone fields from the barcodes
    /// that plug-in 005 reads on each imported page (pages made with ZXing's writer).
    /// </summary>
    public class DataGathererTests
    {
        private const int Dpi = 200;

        /// <summary>
        /// A white letter page at 200 dpi with a Code 128 barcode at the top left and, when given, a QR code at the
        /// bottom right.
        /// </summary>
        private static string WritePage(TestProgram program, string code128, string qr = null)
        {
            using (Bitmap page = new Bitmap(1700, 2200, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    using (Bitmap bar = Writer(BarcodeFormat.CODE_128, 600, 150).Write(code128))
                        g.DrawImage(bar, 150, 150, bar.Width, bar.Height);
                    if (qr != null)
                        using (Bitmap code = Writer(BarcodeFormat.QR_CODE, 400, 400).Write(qr))
                            g.DrawImage(code, 1100, 1600, code.Width, code.Height);
                }
                page.SetResolution(Dpi, Dpi);
                string path = Path.Combine(program.Folder, Guid.NewGuid().ToString("N") + ".png");
                page.Save(path, ImageFormat.Png);
                return path;
            }
        }

        private static BarcodeWriter Writer(BarcodeFormat format, int width, int height)
        {
            return new BarcodeWriter { Format = format, Options = new ZXing.Common.EncodingOptions { Width = width, Height = height, Margin = 2 } };
        }

        /// <summary>
        /// The program with the barcode reader (Code 128 and QR code) and the data gatherer with the zone fields given
        /// (DataField elements, as its settings file holds them); the page with the barcodes given is then imported.
        /// </summary>
        private static TestProgram Program(string dataFields, string code128, string qr = null)
        {
            TestProgram.EnablePlugIns("BarcodeRecognition", "DataGatherer");
            TestProgram program = new TestProgram();
            Assert.True(program.Core.PlugInCollection["DataGatherer"].Loaded);
            Import(program, "BarcodeRecognition", "<Passes><Pass><Barcode type=\"" + (long)(BarcodeType.Code128 | BarcodeType.QRCode)
                + "\" minlength=\"0\" errorcheck=\"false\" numberofbarcoderequested=\"0\" granularity=\"0\" whiteLines=\"0\" positioning=\"AnyWhere\"/></Pass></Passes>");
            Import(program, "DataGatherer", dataFields);
            program.Core.ImportFileList(0, new[] { WritePage(program, code128, qr) });
            return program;
        }

        private static void Import(TestProgram program, string name, string settingsXml)
        {
            dynamic plugIn = program.Core.PlugInCollection[name].ActivatedInstance;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<" + name + ">" + settingsXml + "</" + name + ">");
            plugIn.PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);
            plugIn.SaveEditSettings(plugIn.PlugInSettings);
        }

        private static string Field(string name, string attributes)
        {
            return "<DataField name=\"" + name + "\" varname=\"" + name + "\" source=\"Barcode\" trigger=\"PageAnalysis\" scope=\"Global\" " + attributes + "/>";
        }

        private static object Global(TestProgram program, string name)
        {
            return program.Core.GlobalVars.ContainsKey(name) ? program.Core.GlobalVars.Read(name) : null;
        }

        [Fact]
        public void BarcodeZoneSetsItsVariableSeenInThePDFTitle()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = Program(Field("Invoice", "regex=\"INV(?&lt;Invoice&gt;\\d+)\""), "INV12345"))
            {
                Assert.Equal("12345", Global(program, "Invoice"));
                // read again from the page for the output document before its save
                program.Core.GlobalVars.Remove("Invoice");

                string path = program.OutputTo("out.pdf");
                program.Core.CoreSettings.PDFPreferences.title = "Invoice %Invoice%";
                Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    Assert.Equal("Invoice 12345", pdf.Info.Title);
            }
        }

        [Fact]
        public void OCRZoneSetsItsVariableBeforeTheSave()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("OCRRecognition", "DataGatherer");
                using (TestProgram program = new TestProgram())
                {
                    try
                    {
                        // the first line of the page, "Invoice number 4711 for the month of March", about 1.5 inches down
                        Import(program, "DataGatherer", "<DataField name=\"InvoiceNo\" varname=\"InvoiceNo\" source=\"OCR\" trigger=\"ShowMetaDataDialog\" scope=\"Global\" coordinates=\""
                            + Rect(0f, 1.2f, 8.5f, 0.8f) + "\" cleanup=\"{RawText} \" regex=\"number (?&lt;InvoiceNo&gt;\\d+)\" type=\"Number\"/>");
                        program.Core.ImportFileList(0, new[] { OCR.OCRRecognitionTests.WriteTextPage(program, "text.png") });
                        string path = program.OutputTo("out.pdf");
                        program.Core.CoreSettings.PDFPreferences.title = "Invoice {InvoiceNo + 1}";
                        Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                        Assert.Equal(4711L, Global(program, "InvoiceNo"));
                        using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                            Assert.Equal("Invoice 4712", pdf.Info.Title);
                    }
                    finally
                    {
                        program.Core.PlugInCollection.Remove("OCRRecognition");
                    }
                }
            }
        }

        [Fact]
        public void RegexCaptureTakesTheNamedGroupOfEachMatchAndTheReformattingSeesTheGroups()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = Program(
                Field("Num", "regex=\"INV(?&lt;Num&gt;\\d+)\"")
                + Field("AllNum", "regex=\"INV(?&lt;AllNum&gt;\\d+)\" multivalue=\"True\" delimitor=\",\"")
                + Field("Kept", "regex=\"INV(?&lt;Num&gt;\\d+)\" multivalue=\"True\" delimitor=\"+\" exclusionlist=\"456\" grab=\"'Kept ' + Num\"")
                + Field("Order", "regex=\"(?&lt;Year&gt;\\d{4})-(?&lt;No&gt;\\d+)\" grab=\"No + '/' + Year\"")
                + Field("HasInvoice", "regex=\"inv\\d\" returnregexismatchboolean=\"True\"")
                + Field("CaseSensitive", "regex=\"inv(?&lt;CaseSensitive&gt;\\d+)\" regexignorecase=\"False\" hasdefaultvalue=\"True\" default=\"none\""),
                "INV123;INV456;INV789", "2024-0815"))
            {
                Assert.Equal("123", Global(program, "Num"));
                Assert.Equal("123,456,789", Global(program, "AllNum"));
                Assert.Equal("Kept 123+789", Global(program, "Kept"));
                Assert.Equal("0815/2024", Global(program, "Order"));
                Assert.Equal(true, Global(program, "HasInvoice"));
                Assert.Equal("none", Global(program, "CaseSensitive"));
            }
        }

        [Fact]
        public void CapturedTextIsConvertedToTheFieldType()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = Program(
                Field("Count", "regex=\"N(?&lt;Count&gt;\\d+)\" type=\"Number\"")
                + Field("Amount", "regex=\"A(?&lt;Amount&gt;[\\d.]+)\" type=\"Decimal\"")
                + Field("Due", "regex=\"D(?&lt;Due&gt;\\d{8})\" type=\"Date\" dtfmt=\"yyyyMMdd\"")
                + Field("Paid", "regex=\"P(?&lt;Paid&gt;\\d)\" type=\"Switch\"")
                + Field("BadDate", "regex=\"N(?&lt;BadDate&gt;\\d+)\" type=\"Date\" dtfmt=\"yyyyMMdd\""),
                "N0042 A12.5 D20240315 P1"))
            {
                Assert.Equal(42L, Global(program, "Count"));
                Assert.Equal(12.5f, Global(program, "Amount"));
                Assert.Equal(new DateTime(2024, 3, 15), Global(program, "Due"));
                Assert.Equal(true, Global(program, "Paid"));
                // a text that doesn't convert is kept as it was captured
                Assert.Equal("0042", Global(program, "BadDate"));
            }
        }

        [Fact]
        public void ScopeAndZoneDecideWhereTheValueGoes()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = Program(
                Field("InMetaData", "").Replace("scope=\"Global\"", "scope=\"MetaData\"")
                + Field("Top", "coordinates=\"" + Rect(0f, 0f, 30f, 4f) + "\"")
                + Field("Bottom", "coordinates=\"" + Rect(4f, 6f, 30f, 30f) + "\"")
                + Field("Nowhere", "coordinates=\"" + Rect(0f, 4.5f, 3f, 1f) + "\"")
                + Field("OnPage", "").Replace("scope=\"Global\"", "scope=\"Page\"")
                + Field("StepOnly", "").Replace("scope=\"Global\"", "scope=\"Step\""),
                "TOP", "BOTTOM"))
            {
                ScanToPDFPage page = program.Core.CapturedPageCollection.Single();
                Assert.Equal("TOP", Global(program, "Top"));
                Assert.Equal("BOTTOM", Global(program, "Bottom"));
                Assert.Null(Global(program, "Nowhere"));
                Assert.Equal("TOP", page.Variables.Read("OnPage"));
                Assert.Null(Global(program, "OnPage"));
                Assert.Null(Global(program, "StepOnly"));
                Assert.Null(page.Variables.Read("StepOnly"));
            }
        }

        [Fact]
        public void ManualEntryOfTheThumbnailMenuSetsThePageVariable()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = Program(Field("Reference", "editable=\"True\" validationregex=\"^\\d+$\"").Replace("PageAnalysis", "DocumentSaved"), "X1"))
            {
                ScanToPDFPage page = program.Core.CapturedPageCollection.Single();
                ContextMenuStrip menu;
                Point origin;
                program.MainFrame.CustomiseContextMenu(EventTriggerId.FileListContextMenuClick,
                    new Vallator.Gui.ThumbnailListBox.ListClickEventArgs(0, true, page, 1, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0), Rectangle.Empty), out menu, out origin);
                ToolStripItem item = menu.Items["Reference"];
                Assert.Equal("Enter Reference...", item.Text);
                // the input box is modal: a timer types a value that matches the pattern
                string[] typed = { "4711" };
                int step = 0;
                using (Timer timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        Form box = Application.OpenForms.OfType<InputBox>().FirstOrDefault();
                        if (box == null || !box.Visible || step == typed.Length)
                            return;
                        ((TextBox)TestProgram.Field(box, "txtInputTextBox")).Text = typed[step++];
                        ((Button)TestProgram.Field(box, "cmdOK")).PerformClick();
                    };
                    timer.Start();
                    item.PerformClick();
                }
                Assert.Equal(1, step);
                Assert.Equal("4711", page.Variables.Read("Reference"));
            }
        }

        [Fact]
        public void ZoneEditorOfTheOptionsPageDrawsAZoneAndTriesTheZonesOnAPage()
        {
            using (TestProgram.KeepSettings())
            {
                string[] preview = null;
                using (TestProgram program = Program(Field("Invoice", "regex=\"INV(?&lt;Invoice&gt;\\d+)\""), "INV12345"))
                {
                    Directory.CreateDirectory(program.Core.TemplatesFolder);
                    using (PdfDocument template = new PdfDocument())
                    {
                        PdfPage page = template.AddPage();
                        page.Width = XUnit.FromInch(2);
                        page.Height = XUnit.FromInch(3);
                        template.Save(Path.Combine(program.Core.TemplatesFolder, "form.pdf"));
                    }
                    ((dynamic)program.Core.PlugInCollection["DataGatherer"].ActivatedInstance).PlugInSettings.TemplatePath = "form.pdf";
                    program.Core.GlobalVars.Remove("Invoice");

                    using (Timer editorTimer = new Timer { Interval = 200 })
                    {
                        editorTimer.Tick += (sender, e) =>
                        {
                            Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DataGathererConfigForm");
                            if (editor == null || !editor.Visible)
                                return;
                            editorTimer.Stop();
                            ((CheckBox)TestProgram.Field(editor, "drawMode")).Checked = true;
                            PageStamper.StampEditorTests.Drag((Control)TestProgram.Field(editor, "pageView"), new Point(20, 20), new Point(120, 80));
                            ((Button)TestProgram.Field(editor, "cmdSimulate")).PerformClick();
                            preview = ((ListView)TestProgram.Field(editor, "previewList")).Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text).ToArray();
                            ((Button)TestProgram.Field(editor, "cmdOK")).PerformClick();
                        };
                        program.InOptions(dialog =>
                        {
                            dialog.ActivateItem("datagatherer");
                            object page = dialog.PluginHolders.Single(holder => holder.Key == "datagatherer").PropertyPage;
                            editorTimer.Start();
                            ((Button)TestProgram.Field(page, "cmdEdit")).PerformClick();
                            dialog.cmdOK.PerformClick();
                        });
                    }
                    // the simulation fills its own variables, not the program's
                    Assert.Null(Global(program, "Invoice"));
                }
                Assert.Equal(new[] { "Invoice=12345", "Zone2=" }, preview);
                using (TestProgram program = new TestProgram())
                {
                    dynamic settings = ((dynamic)program.Core.PlugInCollection["DataGatherer"].ActivatedInstance).PlugInSettings;
                    var zones = ((System.Collections.IEnumerable)settings.ZoneFieldList).Cast<dynamic>().ToArray();
                    Assert.Equal(new[] { "Invoice", "Zone2" }, zones.Select(z => (string)z.Name).ToArray());
                    RectangleF drawn = zones[1].Coordinates;
                    Assert.True(drawn.Width > 0.2f && drawn.Height > 0.1f && drawn.Bottom < 3f);
                }
            }
        }

        private static string Rect(float x, float y, float width, float height)
        {
            return (Vallator.Core.Serialization.SerializationHelper.SerializeToXML(new RectangleF(x, y, width, height)));
        }
    }
}
