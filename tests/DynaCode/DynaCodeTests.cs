using System;
using System.CodeDom.Compiler;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.DynaCode
{
    /// <summary>
    /// Plug-in 017 DynaCode: the script of its settings compiled at run time and bound to the core's events.
    /// </summary>
    public class DynaCodeTests
    {
        private const string Script = @"using ScanToPDF.Plugin;
class Script
{
    int runs;
    void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
    {
        e.ScanToPDFInstance.GlobalVars.Write(""ScriptRuns"", (++runs).ToString());
    }
}";

        /// <summary>
        /// Runs the test with the plug-in enabled and loaded by the program.
        /// </summary>
        private static void WithDynaCode(Action<TestProgram, dynamic> test)
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("DynaCode"))
                    test(program, program.Core.PlugInCollection["DynaCode"].ActivatedInstance);
            }
        }

        private static void Save(TestProgram program, string name)
        {
            string path = program.OutputTo(name);
            program.Core.ImportFileList(0, new[] { program.WriteImage(name + ".png", 192, 288, ImageFormat.Png) });
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
        }

        [Fact]
        public void ScriptMethodNamedLikeTheEventRunsAtTheEndOfEachSaveBatch()
        {
            WithDynaCode((first, plugIn) =>
            {
                // saved as the settings page does, compiled when the next start loads the settings
                object settings = plugIn.PlugInSettings;
                settings.GetType().GetProperty("MainScript", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, Script);
                plugIn.SaveEditSettings((dynamic)settings);
                using (TestProgram program = new TestProgram())
                {
                    Save(program, "first.pdf");
                    Save(program, "second.pdf");

                    Assert.Equal("2", program.Core.GlobalVars.ReadStringValue("ScriptRuns", false));
                }
            });
        }

        [Fact]
        public void CompilingAScriptWithAnErrorListsTheErrorOnThePage()
        {
            WithDynaCode((program, plugIn) =>
            {
                using (UserControl page = (UserControl)((object[])plugIn.PropertyPages)[0])
                {
                    ((IPropertyPage)page).OnInit();
                    dynamic editor = TestProgram.Field(page, "codeEditor");
                    editor.CodeText = "class Script { void EndOfSaveBatch(object sender, ScanToPDF.Plugin.EndOfSaveBatchEventArgs e) { undefinedName++; } }";
                    editor.Compile();

                    ListBox errors = (ListBox)TestProgram.Field(editor, "errorListBox");
                    CompilerError error = errors.Items.OfType<CompilerError>().Single();
                    Assert.Equal(1, error.Line);
                    Assert.Contains("undefinedName", error.ErrorText);
                    Assert.False(((dynamic)TestProgram.Field((object)plugIn, "oScript")).Compiled);
                }
            });
        }

        [Fact]
        public void TheSampleScriptCompilesAgainstTheProgramAndItsHandlersAreBound()
        {
            WithDynaCode((program, plugIn) =>
            {
                object main = plugIn;
                string sample = File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(DynaCodeTests).Assembly.CodeBase).LocalPath), "DynaCode", "Data", "VallatorScript.cs"));

                Assert.True((bool)main.GetType().GetMethod("ActualizeCode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { sample }));

                Assert.NotNull(TestProgram.Field(main, "plugInEndOfSaveBatch"));
                Assert.NotNull(TestProgram.Field(main, "plugInGetVariableValue"));
                Assert.NotNull(TestProgram.Field(main, "plugInBuildUI"));
            });
        }

        [Fact]
        public void ScriptMethodsOfTheCaptureSaveLanguageAndEndEventsRun()
        {
            string log = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", Guid.NewGuid().ToString("N") + ".log");
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            string script = @"using ScanToPDF.Plugin;
class Script
{
    void Log(string name) { System.IO.File.AppendAllText(@""" + log + @""", name + ""\n""); }
    void LoadLanguageResourceManagers(object sender, LoadLanguageResourceManagersEventArgs e) { Log(""LoadLanguageResourceManagers""); }
    void ScannedDib(object sender, ImageEventArgs e) { Log(""ScannedDib""); }
    void DecideOnDocumentProfile(object sender, DecideOnDocumentProfileEventArgs e) { Log(""DecideOnDocumentProfile""); }
    void DocumentSupervision(object sender, DocumentJobEventArgs e) { Log(""DocumentSupervision""); }
    void ApplicationTermination(object sender, ScanToPDFCancelBaseEventArgs e) { Log(""ApplicationTermination""); }
}";
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", null);
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_PAGES", "1");
            WithDynaCode((first, plugIn) =>
            {
                object settings = plugIn.PlugInSettings;
                settings.GetType().GetProperty("MainScript", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, script);
                plugIn.SaveEditSettings((dynamic)settings);
                using (TestProgram program = new TestProgram())
                {
                    program.Core.SetCaptureSource(Vallator.Capture.TWAINManager.Devices.Single(d => d.DisplayName == "Virtual Scanner"));
                    program.Core.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);
                    program.OutputTo("scan.pdf");
                    Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                }
            });
            string[] logged = File.ReadAllLines(log);
            File.Delete(log);
            Assert.Equal(new[] { "LoadLanguageResourceManagers", "ScannedDib", "DecideOnDocumentProfile", "DocumentSupervision", "ApplicationTermination" }, logged);
        }
    }
}
