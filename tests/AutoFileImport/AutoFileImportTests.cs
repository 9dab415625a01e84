using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.AutoFileImport
{
    /// <summary>
    /// Plug-in 002 AutoFileImport: the files of its watched folder imported through the core, saved by the automatic
    /// save, then backed up and deleted from the folder; the files that can't be imported handled as its error settings say.
    /// </summary>
    public class AutoFileImportTests
    {
        /// <summary>The plug-in's settings element, as its settings file holds it, watching folder "in" of the test's folder.</summary>
        private static string Settings(string folder, string mode, string copyMode = "MakeUniqueFileNameUsingIncrementSuffix", int fileAccessElapsed = 0)
        {
            return "<File BackupFolder=\"" + Path.Combine(folder, "backup") + "\" AutoCreateFolder=\"True\" ProcessDeleteMoveWhenSaveBatchIncomplete=\"True\""
                + " DeleteFilesFromSourceFolder=\"True\" CopyMode=\"" + copyMode + "\" OperatingMode=\"" + mode + "\" TimerInterval=\"1\""
                + " AutoStartOnStartup=\"False\" AutoImportAfterEndOfSaveBatch=\"False\" FileAccessElapsed=\"" + fileAccessElapsed + "\" SkipFileIfNoAccessFor=\"0\">"
                + "<ErrorCase DisplayError=\"False\" Action=\"Move\"><Folder AutoCreateFolder=\"True\">" + Path.Combine(folder, "error") + "</Folder></ErrorCase>"
                + "<Sources AdvancedEnabled=\"False\"><Source folder=\"" + Path.Combine(folder, "in") + "\" filter=\"*.png\" /></Sources>"
                + "</File>";
        }

        /// <summary>Starts the program with the plug-in, the automatic save on and each document saved as out*.pdf in the test's folder.</summary>
        private static TestProgram Start(string settings)
        {
            TestProgram program = TestProgram.WithPlugIn("AutoFileImport", settings);
            program.Core.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave = true;
            int saved = 0;
            program.Core.plugInGetOutputPath += (s, e) => { e.Document.OutputFilePath = Path.Combine(program.Folder, "out" + saved++ + ".pdf"); e.JobDoneByPlugIn = true; };
            return program;
        }

        /// <summary>A folder of the test's own, with the watched folder "in" in it.</summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", "afi" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "in"));
            return folder;
        }

        private static string Drop(TestProgram program, string folder, string name, int bar = 10)
        {
            string path = program.WriteImage(name, 192, 288, ImageFormat.Png, bar);
            string target = Path.Combine(folder, "in", name);
            File.Move(path, target);
            File.SetLastWriteTime(target, DateTime.Now.AddMinutes(-5));
            return target;
        }

        private static ToolStripItem MenuItem(TestProgram program)
        {
            ToolStripMenuItem file = (ToolStripMenuItem)program.MainFrame.GetUIElement(UIElement.FileMenu);
            return file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Auto file import");
        }

        [Fact]
        public void FileDroppedIntoTheWatchedFolderIsImportedOnTheTimerSavedAndMovedToTheBackupFolder()
        {
            string folder = NewFolder();
            using (TestProgram.KeepSettings())
            using (TestProgram program = Start(Settings(folder, "Timer")))
            {
                MenuItem(program).PerformClick();
                string dropped = Drop(program, folder, "scan.png");
                string backup = Path.Combine(folder, "backup", "scan.png");
                Stopwatch watch = Stopwatch.StartNew();
                while (!File.Exists(backup) && watch.Elapsed.TotalSeconds < 20)
                    Application.DoEvents();

                Assert.True(File.Exists(backup));
                Assert.False(File.Exists(dropped));
                Assert.True(File.Exists(Path.Combine(program.Folder, "out0.pdf")));
                MenuItem(program).PerformClick();
            }
        }

        [Fact]
        public void FileThatCannotBeImportedGoesToTheErrorFolderWhileTheOthersAreSaved()
        {
            string folder = NewFolder();
            using (TestProgram.KeepSettings())
            using (TestProgram program = Start(Settings(folder, "None")))
            {
                string good = Drop(program, folder, "good.png");
                string bad = Path.Combine(folder, "in", "bad.png");
                File.WriteAllText(bad, "not an image");
                File.SetLastWriteTime(bad, DateTime.Now.AddMinutes(-5));

                MenuItem(program).PerformClick();

                Assert.True(File.Exists(Path.Combine(folder, "error", "bad.png")));
                Assert.False(File.Exists(bad));
                Assert.True(File.Exists(Path.Combine(folder, "backup", "good.png")));
                Assert.False(File.Exists(good));
            }
        }

        [Fact]
        public void BackupKeepsEarlierCopiesUnderNumberedNamesAndAFileTouchedTooRecentlyWaits()
        {
            string folder = NewFolder();
            using (TestProgram.KeepSettings())
            using (TestProgram program = Start(Settings(folder, "None", fileAccessElapsed: 60)))
            {
                Drop(program, folder, "same.png", 10);
                MenuItem(program).PerformClick();
                Drop(program, folder, "same.png", 30);
                MenuItem(program).PerformClick();
                string fresh = program.WriteImage("fresh.png", 192, 288, ImageFormat.Png);
                File.Move(fresh, Path.Combine(folder, "in", "fresh.png"));
                MenuItem(program).PerformClick();

                string backup = Path.Combine(folder, "backup");
                Assert.Equal(new[] { "same.png", "same_1.png" }, Directory.GetFiles(backup).Select(Path.GetFileName).OrderBy(n => n));
                Assert.True(File.Exists(Path.Combine(folder, "in", "fresh.png")));
            }
        }

        [Fact]
        public void OverwriteModeKeepsOneBackupCopy()
        {
            string folder = NewFolder();
            using (TestProgram.KeepSettings())
            using (TestProgram program = Start(Settings(folder, "None", "Overwrite")))
            {
                Drop(program, folder, "same.png", 10);
                MenuItem(program).PerformClick();
                Drop(program, folder, "same.png", 30);
                MenuItem(program).PerformClick();

                Assert.Equal(new[] { "same.png" }, Directory.GetFiles(Path.Combine(folder, "backup")).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void OptionsSelectFolderTabCommandShowsTheImportTabOfItsPage()
        {
            string folder = NewFolder();
            using (TestProgram.KeepSettings())
            using (TestProgram program = Start(Settings(folder, "None")))
            {
                object selected = null, folderTab = null;
                program.InOptions(dialog =>
                {
                    ((OptionsForm)dialog.FindForm()).SelectAutoFileFolder();
                    object page = dialog.PluginHolders.Single(holder => holder.Key == "autofileimport").PropertyPage;
                    selected = ((TabControl)TestProgram.Field(page, "paramsTabControl")).SelectedTab;
                    folderTab = TestProgram.Field(page, "fileImportTabPage");
                    dialog.cmdCancel.PerformClick();
                });

                Assert.NotNull(folderTab);
                Assert.Same(folderTab, selected);

                // the folder typed in the plain view is kept when the advanced view's text was left empty
                string typed = Path.Combine(folder, "typed");
                program.InOptions(dialog =>
                {
                    ((OptionsForm)dialog.FindForm()).SelectAutoFileFolder();
                    object page = dialog.PluginHolders.Single(holder => holder.Key == "autofileimport").PropertyPage;
                    ((Control)TestProgram.Field(page, "importSourceDefinitionAdvancedTextBox")).Text = "";
                    ((Control)TestProgram.Field(page, "importFolderTextBox")).Text = typed;
                    dialog.cmdOK.PerformClick();
                });
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                dynamic plugIn = program.Core.PlugInCollection["AutoFileImport"].ActivatedInstance;
                System.Xml.XmlElement[] elements = plugIn.PlugInSettings.ExportToXmlElements(doc, doc.CreateElement("AutoFileImport"));
                Assert.Contains("folder=\"" + typed + "\"", elements[0].OuterXml);
            }
        }
    }
}
