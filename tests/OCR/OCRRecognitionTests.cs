using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using UglyToad.PdfPig;
using Vallator.Parsers;
using Xunit;

namespace ScanToPDF.Tests.OCR
{
    /// <summary>
    /// The OCR plug-in 025 loaded from the plug-ins folder, reading with the TOCR stand-in over Tesseract.
    /// </summary>
    public class OCRRecognitionTests
    {
        private static readonly string[] Lines =
        {
            "Invoice number 4711 for the month of March",
            "Please pay the amount within thirty days",
            "Thank you for your order and your trust",
        };

        /// <summary>
        /// Writes a letter-size page at 150 dpi with the lines printed on it (ImageMagick), turned as asked.
        /// </summary>
        internal static string WriteTextPage(TestProgram program, string name, int rotate = 0, string[] lines = null)
        {
            string path = Path.Combine(program.Folder, name);
            string annotate = string.Join(" ", (lines ?? Lines).Select((line, i) => string.Format("-annotate +120+{0} \"{1}\"", 250 + 100 * i, line)));
            ProcessStartInfo start = new ProcessStartInfo("convert", string.Format(
                "-size 1275x1650 xc:white -units PixelsPerInch -density 150 -font DejaVu-Sans -pointsize 28 -fill black {0} -rotate {1} \"{2}\"",
                annotate, rotate, path)) { UseShellExecute = false };
            using (Process convert = Process.Start(start))
                convert.WaitForExit();
            Assert.True(File.Exists(path));
            return path;
        }

        /// <summary>
        /// The program as the tests start it, with the OCR plug-in enabled; the plug-in is unloaded at the end, which
        /// gives its engine's job slots back (the program never unloads its plug-ins, as it ends with its process).
        /// </summary>
        private static void RunWithOCR(Action<TestProgram> test, params string[] args)
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("OCRRecognition");
                using (TestProgram program = new TestProgram(args))
                {
                    try
                    {
                        test(program);
                    }
                    finally
                    {
                        program.Core.PlugInCollection.Remove("OCRRecognition");
                    }
                }
            }
        }

        private static dynamic PlugIn(TestProgram program)
        {
            return program.Core.PlugInCollection["OCRRecognition"].ActivatedInstance;
        }

        /// <summary>The OCR On/Off state of the menu and check box.</summary>
        private static bool OCRActive(TestProgram program)
        {
            object plugIn = program.Core.PlugInCollection["OCRRecognition"].ActivatedInstance;
            return (bool)plugIn.GetType().GetProperty("OCROptionActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(plugIn);
        }

        /// <summary>Sets the plug-in's flags as its settings file holds them.</summary>
        private static void SetFlags(TestProgram program, string flags)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml("<OCRRecognition flags=\"" + flags + "\" />");
            PlugIn(program).PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);
        }

        private static string Words(ScanToPDFPage page)
        {
            return string.Join(" ", page.OCRTokenList.Where(t => t.Text != "\n").Select(t => t.Text));
        }

        [Fact]
        public void CapturedPageIsReadIntoTokensTheSavedTextLayerAndGetOCRText()
        {
            RunWithOCR(program =>
            {
                {
                    Assert.True(program.Core.PlugInCollection["OCRRecognition"].Loaded);
                    Assert.True((bool)PlugIn(program).HasEngine);
                    string path = program.OutputTo("read.pdf");
                    program.Core.ImportFileList(0, new[] { WriteTextPage(program, "text.png") });
                    ScanToPDFDocument document = new ScanToPDFDocument(program.Core);
                    document.AddRange(program.Core.CapturedPageCollection);

                    Assert.True(program.Core.Save(ScanToPDFCommand.Save));

                    ScanToPDFPage page = document[0];
                    Assert.Contains("Invoice number 4711", Words(page));
                    RectangleF invoice = page.OCRTokenList.First(t => t.Text == "Invoice").Coordinates;
                    Assert.InRange(invoice.X, 0.7f, 0.9f);
                    Assert.InRange(invoice.Bottom, 1.5f, 1.8f);
                    // a page copy gets copies of the words, at their place and with their font size
                    TextToken read = (TextToken)page.OCRTokenList.First(t => t.Text == "Invoice");
                    TextToken copied = (TextToken)program.Core.ClonePage(page).OCRTokenList.Last(t => t.Text == "Invoice");
                    Assert.NotSame(read, copied);
                    Assert.Equal(read.Coordinates, copied.Coordinates);
                    Assert.Equal(read.FontSize, copied.FontSize);
                    using (PdfDocument pdf = PdfDocument.Open(path))
                    {
                        string[] words = pdf.GetPage(1).GetWords().Select(w => w.Text).ToArray();
                        Assert.Subset(new HashSet<string>(words), new HashSet<string> { "Invoice", "4711", "Please", "Thank", "trust" });
                    }
                    ExpressionParser parser = program.Core.GetExpressionParser("{GetOCRText()}");
                    parser.ContextualDocument = document;
                    string text;
                    Assert.True(parser.TryParseExpression(out text));
                    Assert.Contains("Thank you for your order", text);
                }
            });
        }

        [Fact]
        public void UpsideDownPageIsTurnedUprightWithItsWords()
        {
            RunWithOCR(program =>
            {
                {
                    
                    SetFlags(program, "PageAutoRotation");
                    program.Core.ImportFileList(0, new[] { WriteTextPage(program, "upside-down.png", 180) });
                    program.Core.WaitForPlugInTasks(EventTriggerId.OnSaving);

                    ScanToPDFPage page = program.Core.CapturedPageCollection[0];
                    Assert.Contains("Invoice number 4711", Words(page));
                    // upright, the first line is near the top of the page again
                    Assert.InRange(page.OCRTokenList.First(t => t.Text == "Invoice").Coordinates.Y, 1.2f, 1.7f);
                    using (Bitmap bitmap = page.ReadBitmapFromFile())
                        Assert.True(Darkness(bitmap, 0, bitmap.Height / 3) > Darkness(bitmap, 2 * bitmap.Height / 3, bitmap.Height));

                    // codes that read as gibberish in every orientation keep what the first pass read
                    SetFlags(program, "PageAutoRotation, AttemptSecondPass");
                    program.Core.ImportFileList(1, new[] { WriteTextPage(program, "codes.png", 0, new[] { "X-1" + new string(' ', 30) + "Y-2", "", "", "Z-3" + new string(' ', 30) + "Q-4" }) });
                    program.Core.WaitForPlugInTasks(EventTriggerId.OnSaving);
                    Assert.Contains("X-1", Words(program.Core.CapturedPageCollection[1]));
                }
            });
        }

        /// <summary>The count of dark pixels in the rows given.</summary>
        private static int Darkness(Bitmap bitmap, int fromRow, int toRow)
        {
            int dark = 0;
            for (int y = fromRow; y < toRow; y += 2)
                for (int x = 0; x < bitmap.Width; x += 2)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                        dark++;
            return dark;
        }

        [Fact]
        public void OCRSwitchedOffOnTheCommandLineAndOnAgainFromTheMenu()
        {
            RunWithOCR(program =>
            {
                {
                    Assert.False(OCRActive(program));
                    program.Core.ImportFileList(0, new[] { WriteTextPage(program, "off.png") });
                    program.Core.WaitForPlugInTasks(EventTriggerId.OnSaving);
                    Assert.False(program.Core.CapturedPageCollection[0].HasTokens);

                    var on = (System.Windows.Forms.ToolStripMenuItem)TestProgram.Field(PlugIn(program), "ocrOptionOnMenuItem");
                    on.PerformClick();
                    on.PerformClick(); // On again leaves it on
                    Assert.True(OCRActive(program));
                    program.Core.ImportFileList(1, new[] { WriteTextPage(program, "on.png") });
                    program.Core.WaitForPlugInTasks(EventTriggerId.OnSaving);
                    Assert.Contains("Invoice", Words(program.Core.CapturedPageCollection[1]));
                }
            }, "/ocr=0");
        }
    }
}
