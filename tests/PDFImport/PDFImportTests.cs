using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.PDFImport
{
    /// <summary>
    /// Plug-in 029 PDFImport, loaded by the core from the plug-ins folder, turns an imported PDF file into pages
    /// (rendered by Ghostscript), with the words of each page, and gives the original page content for the output.
    /// </summary>
    public class PDFImportTests
    {
        /// <summary>A two-page letter PDF: "Hello World" on the first page, "Second page" on the second.</summary>
        private static string WritePDF(TestProgram program)
        {
            string path = Path.Combine(program.Folder, "text.pdf");
            new Vallator.ToolKit.PDF.PDFEngine();   // sets the fonts PDFsharp draws with
            using (PdfDocument document = new PdfDocument())
            {
                foreach (string text in new[] { "Hello World", "Second page" })
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(612);
                    page.Height = XUnit.FromPoint(792);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        gfx.DrawString(text, new XFont("DejaVu Sans", 24), XBrushes.Black, 72, 144);
                }
                document.Save(path);
            }
            return path;
        }

        private static string Settings(string contentPreservation = "None")
        {
            return "<File Resolution=\"72\" Render=\"Grayscale\" CollectTextData=\"true\" ConserveImportedPDFPageContent=\""
                + contentPreservation + "\" DoNotAlwaysRender=\"false\"/>";
        }

        private static string SaveAndReadText(TestProgram program, out PdfDocument saved)
        {
            string path = program.OutputTo("out.pdf");
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
            saved = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            using (Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + path + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string text = pdftotext.StandardOutput.ReadToEnd();
                pdftotext.WaitForExit();
                return text;
            }
        }

        [Fact]
        public void TwoPagePDFImportsAsTwoPagesWithTheirWordsKeptInTheSavedPDF()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings()))
            {
                program.Core.ImportFileList(0, new[] { WritePDF(program) });

                ScanToPDFPage[] pages = program.Core.CapturedPageCollection.ToArray();
                Assert.Equal(2, pages.Length);
                Assert.Equal(new[] { 1, 2 }, pages.Select(p => p.ImportFilePageNo).ToArray());
                Assert.Equal(new[] { "Hello", "World" }, pages[0].OCRTokenList.Select(t => t.Text).ToArray());
                Assert.Equal(new[] { "Second", "page" }, pages[1].OCRTokenList.Select(t => t.Text).ToArray());
                // the page image is the PDF page at 72 dpi; the words' boxes in inches from the top left
                Assert.Equal(612, pages[0].Bitmap.Width);
                IToken hello = pages[0].OCRTokenList[0];
                Assert.InRange(hello.Coordinates.X, 0.95f, 1.05f);
                Assert.InRange(hello.Coordinates.Bottom, 1.6f, 2.1f);

                PdfDocument saved;
                string text = SaveAndReadText(program, out saved);
                Assert.Equal(2, saved.PageCount);
                Assert.Contains("Hello World", text);
                Assert.Contains("Second page", text);
            }
        }

        [Fact]
        public void PreservedContentPutsTheOriginalPageInPlaceOfItsImage()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings("EntireContent")))
            {
                program.Core.ImportFileList(0, new[] { WritePDF(program) });
                PdfDocument saved;
                string text = SaveAndReadText(program, out saved);
                // the page has text of its own: no text layer repeats it
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "Hello World"));
                // the original page draws text only: no image on it
                PdfDictionary resources = saved.Pages[0].Elements.GetDictionary("/Resources");
                Assert.Null(resources.Elements.GetDictionary("/XObject"));
            }
        }

        [Fact]
        public void WithoutCollectingTextThePagesHaveNoWords()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings().Replace("CollectTextData=\"true\"", "CollectTextData=\"false\"")))
            {
                program.Core.ImportFileList(0, new[] { WritePDF(program) });
                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
                Assert.All(program.Core.CapturedPageCollection, p => Assert.False(p.HasTokens));
            }
        }

        [Fact]
        public void MenuHoldsTheTextBasedPDFItem()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport"))
            {
                program.MainFrame.Start();
                // in the Import menu where the menu bar's search reaches it (Windows), else on the menu bar (Mono)
                MenuStrip menuBar = (MenuStrip)program.MainFrame.GetUIElement(UIElement.MainMenuBar);
                ToolStripMenuItem file = (ToolStripMenuItem)program.MainFrame.GetUIElement(UIElement.FileMenu);
                ToolStripMenuItem import = file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Name == "menuImport");
                Assert.Contains("Import Text-based PDF File", import.DropDownItems.Cast<ToolStripItem>().Concat(menuBar.Items.Cast<ToolStripItem>()).Select(i => i.Text));
            }
        }

        [Fact]
        public void PDFThatPDFsharpCannotReadIsRenderedByGhostscriptAndAFileThatIsNoPDFGivesNoPage()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings().Replace("CollectTextData=\"true\"", "CollectTextData=\"false\"")))
            {
                // a wrong cross-reference offset: PDFsharp gives up, Ghostscript mends it
                string broken = WritePDF(program);
                byte[] data = File.ReadAllBytes(broken);
                string text = System.Text.Encoding.ASCII.GetString(data);
                int start = text.LastIndexOf("startxref");
                File.WriteAllText(broken, text.Substring(0, start) + "startxref\n999999\n%%EOF\n", System.Text.Encoding.GetEncoding(28591));
                program.Core.ImportFileList(0, new[] { broken });
                Assert.Equal(new[] { 1, 2 }, program.Core.CapturedPageCollection.Select(p => p.ImportFilePageNo).ToArray());
                Assert.All(program.Core.CapturedPageCollection, p => Assert.Equal(broken, p.ImportFilePath));

                string garbage = Path.Combine(program.Folder, "garbage.pdf");
                File.WriteAllText(garbage, "not a PDF file");
                program.Core.ImportFileList(2, new[] { garbage });
                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
            }
        }

        [Fact]
        public void FileNamedPdfThatIsNoPDFShowsTheImportsOwnMessage()
        {
            foreach (bool keepText in new[] { true, false })
            {
                using (TestProgram.KeepSettings())
                using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings().Replace("CollectTextData=\"true\"", "CollectTextData=\"" + keepText + "\"")))
                {
                    Directory.CreateDirectory(Path.Combine(program.Folder, "in"));
                    File.WriteAllText(Path.Combine(program.Folder, "in", "bad.pdf"), "not a PDF file");
                    program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = Path.Combine(program.Folder, "in");

                    string message = program.Messages(() => program.Core.Scan(CaptureMode.ImportFromFolder)).Single();

                    Assert.DoesNotContain("target of an invocation", message);
                    Assert.DoesNotContain("which is not loaded", message);
                }
            }
        }

        [Fact]
        public void PageThatIsOneFullPageImageIsTakenWithoutRenderingWhenAsked()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFImport", Settings().Replace("DoNotAlwaysRender=\"false\"", "DoNotAlwaysRender=\"true\"")))
            {
                string imagePath = program.WriteImage("scan.png", 300, 400, ImageFormat.Png, 30);
                string path = Path.Combine(program.Folder, "scan.pdf");
                using (PdfDocument document = new PdfDocument())
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(612);
                    page.Height = XUnit.FromPoint(792);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    using (XImage image = XImage.FromFile(imagePath))
                        gfx.DrawImage(image, 0, 0, 612, 792);
                    document.Save(path);
                }
                program.Core.ImportFileList(0, new[] { path });

                // the image's own 300 x 400 pixels at the resolution that fills the 8.5 x 11 inch page, not a 612 pixel rendering
                Bitmap bitmap = program.Core.CapturedPageCollection.Single().Bitmap;
                Assert.Equal(new Size(300, 400), bitmap.Size);
                Assert.InRange(bitmap.HorizontalResolution, 35f, 36f);
            }
        }

        [Fact]
        public void SettingsPageInOptionsKeepsTheEditedChoices()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PDFImport"))
                {
                    bool grayscaleOffered = false;
                    program.InOptions(dialog =>
                    {
                        dialog.ActivateItem("pdfimport");
                        object page = dialog.PluginHolders.Single(holder => holder.Key == "pdfimport").PropertyPage;
                        // greyscale needs Ghostscript (or MuPDF), which is here
                        grayscaleOffered = ((RadioButton)TestProgram.Field(page, "grayscaleRender")).Enabled;
                        ((RadioButton)TestProgram.Field(page, "monochromeRender")).Checked = true;
                        ((NumericUpDown)TestProgram.Field(page, "RenderResolutionUpDown")).Value = 150;
                        ((CheckBox)TestProgram.Field(page, "collectTextDataCheckBox")).Checked = true;
                        ((ComboBox)TestProgram.Field(page, "contentPreservationComboBox")).SelectedValue = ContentPreservationValue("ContentWithoutAnnotations");
                        dialog.cmdOK.PerformClick();
                    });
                    Assert.True(grayscaleOffered);
                }
                using (TestProgram program = new TestProgram())
                {
                    dynamic settings = ((dynamic)program.Core.PlugInCollection["PDFImport"].ActivatedInstance).PlugInSettings;
                    Assert.Equal(150f, (float)settings.RenderResolution);
                    Assert.Equal("Monochrome", settings.RenderType.ToString());
                    Assert.True((bool)settings.CollectTextData);
                    Assert.Equal("ContentWithoutAnnotations", settings.ContentPreservation.ToString());
                }
            }
        }

        private static object ContentPreservationValue(string name)
        {
            System.Type type = System.AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("ScanToPDF.Plugin.PDFImport.ContentPreservation")).First(t => t != null);
            return System.Enum.Parse(type, name);
        }
    }
}
