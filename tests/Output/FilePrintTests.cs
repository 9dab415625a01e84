using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using UglyToad.PdfPig;
using Xunit;

namespace ScanToPDF.Tests.Output
{
    /// <summary>
    /// Plug-in 022 FilePrint: the saved PDF printed through CUPS to the CUPS-PDF queue (the default printer, which
    /// writes each job as a PDF into ~/PDF), and the rules of when and where it prints.
    /// </summary>
    public class FilePrintTests
    {
        /// <summary>
        /// The settings of the plug-in's Document element: no preview, no printer dialog, the printer named, the
        /// automatic print on the trigger given.
        /// </summary>
        private static string Settings(string printer, string trigger, string dynamicPrinter = "")
        {
            return "<Document PrinterName=\"" + printer + "\" PrintPreview=\"False\" AutoRotate=\"True\" StopIfPrintCancelled=\"True\" "
                + "CancelPrintIfInvalid=\"True\" PrintTrigger=\"" + trigger + "\" OnOffOptionVisibleOnUI=\"True\" ShowPrinterSelectionDialog=\"False\" "
                + "ShowPrintOnlySaveButton=\"True\" PrintOnlySaveButtonIsDefault=\"False\"><Printer>" + dynamicPrinter + "</Printer></Document>";
        }

        private static string Save(TestProgram program, string name, ScanToPDFCommand command, int pages = 2)
        {
            string path = program.OutputTo(name);
            program.Core.ImportFileList(0, Enumerable.Range(0, pages).Select(i => program.WriteImage("p" + i + ".png", 192, 288, ImageFormat.Png)).ToArray());
            program.Core.QueueCommand(command);
            Assert.True(File.Exists(path));
            return path;
        }

        private static readonly string PrintedFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        private static string[] PrintedFiles()
        {
            return Directory.Exists(PrintedFolder) ? Directory.GetFiles(PrintedFolder) : new string[0];
        }

        /// <summary>
        /// Waits for a PDF that CUPS-PDF writes for a new job (one not among those before), and returns its page count.
        /// </summary>
        private static int PrintedPages(string[] before)
        {
            for (int i = 0; i < 60; i++)
            {
                string printed = PrintedFiles().Except(before).FirstOrDefault();
                if (printed != null)
                {
                    Thread.Sleep(500);
                    using (PdfDocument pdf = PdfDocument.Open(printed))
                        return pdf.NumberOfPages;
                }
                Thread.Sleep(500);
            }
            return 0;
        }

        [Fact]
        public void PrintCommandSavesAndPrintsThePdfOnTheDefaultPrinter()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("FilePrint", Settings(string.Empty, "None")))
            {
                string[] before = PrintedFiles();

                Save(program, "print.pdf", ScanToPDFCommand.Print);

                Assert.Equal(2, PrintedPages(before));
            }
        }

        [Fact]
        public void FileMenuPrintsTheLastSavedFile()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("FilePrint", Settings(string.Empty, "None")))
            {
                Save(program, "last.pdf", ScanToPDFCommand.Save, 1);
                string[] before = PrintedFiles();
                ToolStripMenuItem file = (ToolStripMenuItem)program.MainFrame.GetUIElement(UIElement.FileMenu);

                file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Print the last saved file...").PerformClick();

                Assert.Equal(1, PrintedPages(before));
            }
        }

        /// <summary>
        /// Starts the program with the printer named by the expression {Probe(GetFileNameWithoutExtension(OutputFilePath))},
        /// a printer that doesn't exist, so that nothing is printed; the names the function was given are kept.
        /// </summary>
        private static TestProgram WithProbePrinter(System.Collections.Generic.List<string> probed, string trigger, params string[] args)
        {
            TestProgram program = TestProgram.WithPlugIn("FilePrint", Settings("Dynamic", trigger, "{Probe(GetFileNameWithoutExtension(OutputFilePath))}"), args);
            program.Core.AddFunction("Probe", 1, 1, (string function, Vallator.Parsers.ParameterList operands, out object result) =>
            {
                probed.Add(operands.GetStringParameter(1));
                result = "No such printer";
                return true;
            });
            return program;
        }

        [Theory]
        [InlineData("/print=1", "DocumentPrint", ScanToPDFCommand.Send, true)]
        [InlineData("/print=0", "DocumentPrint", ScanToPDFCommand.Send, false)]
        [InlineData("/print=1", "None", ScanToPDFCommand.Send, false)]
        [InlineData("/print=1", "DocumentPrint", ScanToPDFCommand.Save, false)]
        [InlineData("/print=0", "None", ScanToPDFCommand.PrintOnly, true)]
        public void SentDocumentIsPrintedWhenAutoPrintIsOnOrThePrintCommandAsks(string print, string trigger, ScanToPDFCommand command, bool printed)
        {
            using (TestProgram.KeepSettings())
            {
                var probed = new System.Collections.Generic.List<string>();
                using (TestProgram program = WithProbePrinter(probed, trigger, print))
                {
                    Save(program, "sent.pdf", command);

                    Assert.Equal(printed ? new[] { "sent" } : new string[0], probed.ToArray());
                }
            }
        }

        [Fact]
        public void ImportedPdfIsPrintedOnTheFileImportTrigger()
        {
            using (TestProgram.KeepSettings())
            {
                var probed = new System.Collections.Generic.List<string>();
                using (TestProgram program = WithProbePrinter(probed, "FileImport"))
                {
                    string pdf = Save(program, "imported.pdf", ScanToPDFCommand.Save, 1);
                    Assert.Empty(probed);

                    program.Core.ImportFileList(0, new[] { pdf });

                    Assert.Single(probed);
                }
            }
        }
    }
}
