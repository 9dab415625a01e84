using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using ScanToPDF.Core;
using Xunit;

namespace ScanToPDF.Tests.Service
{
    /// <summary>
    /// The service program 019 run by mono-service beside the program: its script queues the import of the profile's
    /// import folder, the automatic save writes the PDF (named by the FileNamer plug-in), and the log tells of each step.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void ServiceWithAScriptImportingAFolderWritesItsPdfAndLogLines()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", "svc" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(folder, "in");
            string output = Path.Combine(folder, "out");
            Directory.CreateDirectory(input);
            string script = Path.Combine(ScanToPDFCore.ApplicationFolderStatic, "ScanToPDFService.scp");
            string log = Log;
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("FileNamer"))
                {
                    foreach (string name in new[] { "a.png", "b.png" })
                        File.Move(program.WriteImage(name, 192, 288, ImageFormat.Png), Path.Combine(input, name));
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml("<FileNamer><Destination showfilesavedialog='False' appendchoice='OverWrite' showappendchoicedialog='False' onerrorproceedwith='CancelSave'>"
                        + "<Path autocreatefolder='True' erroronfileexists='False'>Service.pdf</Path></Destination></FileNamer>");
                    dynamic plugIn = program.Core.PlugInCollection["FileNamer"].ActivatedInstance;
                    plugIn.PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);
                    plugIn.SaveEditSettings(plugIn.PlugInSettings);
                    program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = input;
                    program.Core.CoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder = output;
                    program.Core.SaveSettings();
                }
                File.WriteAllLines(script, new[] { "QueueCommand(\"scan\")" });
                string pdf = Path.Combine(output, "Service.pdf");
                try
                {
                    RunService(folder, () => File.Exists(log) && File.ReadAllText(log).Contains("Document saved"));

                    Assert.True(File.Exists(pdf));
                    Assert.Equal(2, UglyToad.PdfPig.PdfDocument.Open(pdf).NumberOfPages);
                    string text = File.ReadAllText(log);
                    Assert.Contains("ScanToPDF Service started", text);
                    Assert.Contains("File imported: a.png", text);
                    Assert.Contains("File imported: b.png", text);
                    Assert.Contains("Document saved: " + pdf + " (2 pages)", text);
                }
                finally
                {
                    File.Delete(script);
                }
            }
        }

        private static string Log
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName, "Logs", "ScanToPDFDispLog.txt"); }
        }

        /// <summary>Runs the service with mono-service until done (at most a minute), then stops it with its lock file's pid.</summary>
        private static void RunService(string folder, Func<bool> done)
        {
            string lockFile = Path.Combine(folder, "service.lock");
            ProcessStartInfo start = new ProcessStartInfo("mono-service", "-l:" + lockFile + " -d:" + ScanToPDFCore.ApplicationFolderStatic + " ScanToPDFService.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = ScanToPDFCore.ApplicationFolderStatic,
            };
            if (File.Exists(Log))
                File.Delete(Log);
            using (Process.Start(start)) { }
            Stopwatch watch = Stopwatch.StartNew();
            while (!(File.Exists(lockFile) && done()) && watch.Elapsed.TotalSeconds < 60)
                Thread.Sleep(250);
            if (File.Exists(lockFile))
                Process.Start("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
        }

        [Fact]
        public void OnceTheTrialIsOverTheServiceLogsThatItIsUnlicensed()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", "svc" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (TestProgram.KeepSettings())
            {
                string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName);
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ScanToPDFCore.ProductName, "ScanToPDF.lic"));
                File.WriteAllText(Path.Combine(common, "ScanToPDF.lic"), "<Licence serialNo=\"1234-5678-9012-3456\" installDate=\""
                    + DateTime.Today.AddDays(-400).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "\" />");

                RunService(folder, () => File.Exists(Log) && File.ReadAllText(Log).Contains("not licensed"));

                Assert.Contains("The service is not licensed: it stops.", File.ReadAllText(Log));
            }
        }
    }
}
