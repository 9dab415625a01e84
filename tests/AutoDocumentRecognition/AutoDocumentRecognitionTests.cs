using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace ScanToPDF.Tests.AutoDocumentRecognition
{
    /// <summary>
    /// The automatic document recognition plug-in 001 loaded from the plug-ins folder: a captured document
    /// is matched against the template PDFs of its templates folder and switches the document profile.
    /// </summary>
    public class AutoDocumentRecognitionTests
    {
        private const string PlugInName = "AutoDocumentRecognition";

        private static readonly string[] InvoiceLines =
        {
            "Invoice for the services of March",
            "Please pay the amount within thirty days",
            "Thank you for your trust",
        };

        private static readonly string[] OrderLines =
        {
            "Purchase order placed with our supplier",
            "Deliver the goods before next Friday",
            "Contact the warehouse manager on arrival",
        };

        private static readonly string[] ReportLines =
        {
            "Weather report for the coming weekend",
            "Sunny mornings with light winds",
            "Showers expected later on Sunday",
        };

        private static string TemplatesFolder(TestProgram program)
        {
            string folder = Path.Combine(program.Core.PluginsDataFolder, PlugInName);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a letter-size PDF with the lines as its text, one line every half inch from an inch below the top.
        /// </summary>
        private static string WriteTemplate(string folder, string name, string[] lines)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = builder.AddPage(PageSize.Letter);
            for (int i = 0; i < lines.Length; i++)
                page.AddText(lines[i], 16, new PdfPoint(72, 792 - 72 - 36 * i), font);
            string path = Path.Combine(folder, name + ".pdf");
            File.WriteAllBytes(path, builder.Build());
            return path;
        }

        /// <summary>The PDF's page as a 150 dpi PNG image (poppler), as a scanner gives it.</summary>
        private static string RenderPage(TestProgram program, string pdfPath)
        {
            string prefix = Path.Combine(program.Folder, Path.GetFileNameWithoutExtension(pdfPath));
            Run("pdftoppm", string.Format("-r 150 -png -singlefile \"{0}\" \"{1}\"", pdfPath, prefix));
            Run("mogrify", string.Format("-units PixelsPerInch -density 150 \"{0}.png\"", prefix));
            return prefix + ".png";
        }

        private static void Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
                process.WaitForExit();
        }

        private static void CreateProfiles(ScanToPDFCore core, params string[] names)
        {
            Directory.CreateDirectory(core.DocumentProfiles.SettingsFolder);
            foreach (string name in names)
                File.WriteAllText(core.DocumentProfiles.GetProfilePathFromName(name), "<Settings />");
            core.DocumentProfiles.Reload();
            core.DocumentProfiles.RefreshAttachedFramesListOfValues();
        }

        private static dynamic PlugIn(TestProgram program, string name)
        {
            return program.Core.PlugInCollection[name].ActivatedInstance;
        }

        private static void ImportSettings(TestProgram program, string name, string xml)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.LoadXml("<" + name + ">" + xml + "</" + name + ">");
            PlugIn(program, name).PlugInSettings.ImportFromXmlElement(document, document.DocumentElement);
        }

        private static string Settings(string mode, string noMatchProfile = "Fallback", string filter = "", string extraction = "")
        {
            return string.Format("<Profiles Filter=\"{0}\" Extraction=\"{1}\" ProfileToUseWhenNoMatch=\"{2}\" /><Trigger PerformADROnPageNo=\"1\" Mode=\"{3}\" />",
                filter, System.Security.SecurityElement.Escape(extraction), noMatchProfile, mode);
        }

        [Fact]
        public void CapturedPageLikeTheSecondTemplateSwitchesToItsProfile()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("OCRRecognition", PlugInName, "DocumentProfileSelector");
                using (TestProgram program = new TestProgram())
                {
                    try
                    {
                        CreateProfiles(program.Core, "Invoice", "Order", "Fallback");
                        string templates = TemplatesFolder(program);
                        WriteTemplate(templates, "Invoice", InvoiceLines);
                        string order = WriteTemplate(templates, "Order", OrderLines);
                        // the OCR ends within the capture, so that its words are there when the capture is complete
                        System.Xml.XmlDocument flags = new System.Xml.XmlDocument();
                        flags.LoadXml("<OCRRecognition flags=\"EarlyTermination\" />");
                        PlugIn(program, "OCRRecognition").PlugInSettings.ImportFromXmlElement(flags, flags.DocumentElement);
                        ImportSettings(program, PlugInName, Settings("ProfileSwitchAfterCapture"));

                        program.Core.ImportFileList(0, new[] { RenderPage(program, order) });

                        Assert.Contains("warehouse", program.Core.CapturedPageCollection[0].OCRTokenList.Select(t => t.Text));
                        Assert.Equal("Order", program.Core.DocumentProfile);
                        ComboBox combo = (ComboBox)program.MainFrame.Controls.Find("settingsComboBox", true).Single();
                        Assert.Equal("Order", ((DocumentProfile)combo.SelectedItem).Name);
                        Assert.True(File.Exists(Path.Combine(templates, "Order.crc")));
                        Assert.True(File.Exists(Path.Combine(templates, "Invoice.xml")));
                    }
                    finally
                    {
                        program.Core.PlugInCollection.Remove("OCRRecognition");
                    }
                }
            }
        }
    
        /// <summary>
        /// The program with the plug-in alone, the profiles and the two templates: Invoice and Order.
        /// </summary>
        private static void WithTemplates(string settings, Action<TestProgram, string> test)
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn(PlugInName, settings))
            {
                CreateProfiles(program.Core, "Invoice", "Order", "Fallback");
                string templates = TemplatesFolder(program);
                WriteTemplate(templates, "Invoice-Customer", InvoiceLines);
                WriteTemplate(templates, "Order-Supplier", OrderLines);
                test(program, templates);
            }
        }

        /// <summary>
        /// Captures an image whose words (put on the page as the OCR puts them) are those of the lines, where the
        /// template PDFs have them, and gives the profile the capture switched to.
        /// </summary>
        private static string Capture(TestProgram program, string[] lines, string imageFolder = null)
        {
            string words = WriteTemplate(program.Folder, "words", lines);
            program.Core.plugInFileCapture += (s, e) => e.Page.OCRTokenList.AddRange(Vallator.ToolKit.PDF.PDFEngine.ExtractTextTokenPageListFromPDFFile(words, true)[0]);
            string image = program.WriteImage("page.png", 100, 100, ImageFormat.Png);
            if (imageFolder != null)
            {
                Directory.CreateDirectory(imageFolder);
                File.Move(image, image = Path.Combine(imageFolder, "page.png"));
            }
            program.Core.ImportFileList(0, new[] { image });
            return program.Core.DocumentProfile;
        }

        [Fact]
        public void PageLikeNoTemplateGivesTheNoMatchProfileAndModeNoneKeepsTheProfile()
        {
            WithTemplates(Settings("ProfileSwitchAfterCapture"), (program, templates) =>
                Assert.Equal("Fallback", Capture(program, ReportLines)));
            WithTemplates(Settings("None"), (program, templates) =>
            {
                string before = program.Core.DocumentProfile;
                Assert.Equal(before, Capture(program, OrderLines));
            });
        }

        [Fact]
        public void ExtractionTakesTheProfileFromPartOfTheTemplateName()
        {
            WithTemplates(Settings("ProfileSwitchAfterCapture", extraction: "^(?<profile>[A-Za-z]+)-"), (program, templates) =>
                Assert.Equal("Invoice", Capture(program, InvoiceLines)));
        }

        [Fact]
        public void FilterLeavesOutTheTemplatesItDoesNotMatch()
        {
            WithTemplates(Settings("ProfileSwitchAfterCapture", filter: "Invoice", extraction: "^(?<profile>[A-Za-z]+)-"), (program, templates) =>
                Assert.Equal("Fallback", Capture(program, OrderLines)));
        }

        [Fact]
        public void FingerprintZoneWithoutItsWordRefusesTheTemplate()
        {
            WithTemplates(Settings("ProfileSwitchAfterCapture", extraction: "^(?<profile>[A-Za-z]+)-"), (program, templates) =>
            {
                File.WriteAllText(Path.Combine(templates, "Order-Supplier.xml"),
                    "<Classification desc=\"\"><Template><ExclusionZones><Zone type=\"Fingerprint\" fingerprint=\"Urgent\">0, 0, 8.5, 2</Zone></ExclusionZones></Template></Classification>");
                Assert.Equal("Fallback", Capture(program, OrderLines));
            });
        }

        [Fact]
        public void PageImportedFromAnAssignedFolderTakesItsProfile()
        {
            WithTemplates(Settings("ProfileSwitchAfterCapture"), (program, templates) =>
            {
                Directory.CreateDirectory(Path.Combine(templates, "Order"));
                File.WriteAllText(Path.Combine(templates, "Order.folder.xml"), "<Assignment><Path>incoming</Path></Assignment>");
                Assert.Equal("Order", Capture(program, new string[0], Path.Combine(program.Folder, "incoming")));
            });
        }

        [Fact]
        public void SettingsPageSavesTheSettingsTheNextStartReads()
        {
            WithTemplates(null, (program, templates) =>
            {
                using (UserControl page = (UserControl)((object[])PlugIn(program, PlugInName).PropertyPages)[0])
                {
                    ((IPropertyPage)page).OnInit();
                    ((ComboBox)TestProgram.Field(page, "modeComboBox")).SelectedIndex = 1;
                    ((ComboBox)TestProgram.Field(page, "noMatchProfileComboBox")).SelectedItem = "Fallback";
                    ((IPropertyPage)page).OnApply();
                }
                using (TestProgram next = new TestProgram())
                    Assert.Equal("Fallback", Capture(next, ReportLines));
            });
        }
    }
}
