using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// The plug-in 021 FileNamer: the output path from a format with counters, without the Save dialog.
    /// </summary>
    public class FileNamerTests
    {
        private static dynamic PlugIn(TestProgram program)
        {
            return program.Core.PlugInCollection["FileNamer"].ActivatedInstance;
        }

        /// <summary>Sets the naming (and the naming of the error case) as the settings page writes them, and saves them.</summary>
        private static void SetFormats(TestProgram program, string format, string errorFormat, string counter = "")
        {
            string destination = "showfilesavedialog='False' appendchoice='OverWrite' showappendchoicedialog='False'";
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(string.Format("<FileNamer><Destination {0} onerrorproceedwith='ErrorCase'><Path autocreatefolder='True' erroronfileexists='True'>{1}</Path></Destination>"
                + "<DestinationError {0} onerrorproceedwith='CancelSave'><Path autocreatefolder='True'>{2}</Path></DestinationError>{3}</FileNamer>",
                destination, format, errorFormat, counter));
            dynamic plugIn = PlugIn(program);
            dynamic settings = plugIn.PlugInSettings;
            settings.ImportFromXmlElement(xml, xml.DocumentElement);
            plugIn.SaveEditSettings(settings);
            program.Core.CoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder = program.Folder;
        }

        /// <summary>Saves a batch of one page; the names of the PDFs of the folder afterwards.</summary>
        private static string[] SavePage(TestProgram program)
        {
            program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 96, 128, ImageFormat.Png) });
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
            return Directory.GetFiles(program.Folder, "*.pdf").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void IncrementNamesThreeSavesAndResetStartsAgain()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("FileNamer"))
                {
                    SetFormats(program, "Invoice_%increment%.pdf", "Error.pdf");
                    SavePage(program);
                    SavePage(program);
                    Assert.Equal(new[] { "Invoice_1.pdf", "Invoice_2.pdf", "Invoice_3.pdf" }, SavePage(program));

                    // the reset control on the main window stores the value the user confirms
                    foreach (string file in Directory.GetFiles(program.Folder, "*.pdf"))
                        File.Delete(file);
                    dynamic control = program.Core.GetVariableValueFromPage(null, "CounterResetControl");
                    control.SetStoredIncrement(null, 0L);
                    Assert.Equal(new[] { "Invoice_1.pdf" }, SavePage(program));
                }
                // the counter is kept in the application data
                using (TestProgram program = new TestProgram())
                {
                    program.Core.CoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder = program.Folder;
                    Assert.Equal(new[] { "Invoice_2.pdf" }, SavePage(program));
                }
            }
        }

        [Fact]
        public void ExistingFileGivesTheErrorCaseNameAndAutomaticResetWrapsTheCounter()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("FileNamer"))
                {
                    SetFormats(program, "Report.pdf", "Report_{NamingErrorCase}.pdf");
                    Assert.Equal(new[] { "Report.pdf" }, SavePage(program));
                    Assert.Equal(new[] { "Report.pdf", "Report_true.pdf" }, SavePage(program));

                    foreach (string file in Directory.GetFiles(program.Folder, "*.pdf"))
                        File.Delete(file);
                    SetFormats(program, "N%increment%.pdf", "Error.pdf", "<Counter reset='True' min='0' max='2' />");
                    string[] names = Enumerable.Range(0, 3).Select(i =>
                    {
                        string name = SavePage(program).Single();
                        File.Delete(Path.Combine(program.Folder, name));
                        return name;
                    }).ToArray();
                    Assert.Equal(new[] { "N1.pdf", "N2.pdf", "N0.pdf" }, names);
                }
            }
        }

        [Fact]
        public void NamedCountersCountInScriptsAndAreKeptAcrossStarts()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("FileNamer"))
                {
                    string value;
                    Assert.True(program.Core.ExpandVariableExpression("{IncrementCounter('Batch')}-{IncrementCounter('Batch', 5)}-{GetCounter('Batch')}", out value));
                    Assert.Equal("1-6-6", value);
                }
                using (TestProgram program = new TestProgram())
                {
                    string value;
                    Assert.True(program.Core.ExpandVariableExpression("{GetCounter('Batch')}", out value));
                    Assert.Equal("6", value);
                }
            }
        }
    }
}
