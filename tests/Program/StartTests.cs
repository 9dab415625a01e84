using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Program
{
    /// <summary>
    /// The program's start as Program.Main joins it: core, main window, AttachUI, message loop, close.
    /// </summary>
    public class StartTests
    {
        private static MainFrame RunMainWindow(Action<MainFrame> whileShown)
        {
            using (ScanToPDFCore core = new ScanToPDFCore(ScanToPDFMode.ProgramFirstInstance, new string[0]))
            {
                core.Silent = true;
                MainFrame mainFrame = new MainFrame(core, null);
                core.ResourceSuppliers.Add(mainFrame);
                Assert.True(core.AttachUI(mainFrame, true));
                mainFrame.Shown += (sender, e) =>
                {
                    whileShown(mainFrame);
                    mainFrame.Close();
                };
                Application.Run(mainFrame);
                // the close and the program's Application.Exit both post a quit: the second would end the next modal dialog
                Application.DoEvents();
                return mainFrame;
            }
        }

        [Fact]
        public void MainWindowShowsTheFileMenuInEnglishAndCloses()
        {
            string[] fileItems = null;
            string fileText = null;
            MainFrame mainFrame = RunMainWindow(frame =>
            {
                MenuStrip menuBar = (MenuStrip)frame.GetUIElement(UIElement.MainMenuBar);
                ToolStripMenuItem file = (ToolStripMenuItem)frame.GetUIElement(UIElement.FileMenu);
                Assert.Same(file, menuBar.Items[0]);
                fileText = file.Text;
                fileItems = file.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();
            });
            Assert.True(mainFrame.IsDisposed);
            Assert.Equal("&File", fileText);
            Assert.Contains("&Scan", fileItems);
            Assert.Contains("E&xit", fileItems);
        }

        [Fact]
        public void WindowBoundsSavedOnCloseAreRestoredAtTheNextStart()
        {
            RunMainWindow(frame => frame.SetDesktopBounds(40, 30, 700, 500));
            System.Drawing.Rectangle restored = System.Drawing.Rectangle.Empty;
            RunMainWindow(frame => restored = frame.Bounds);
            Assert.Equal(new System.Drawing.Size(700, 500), restored.Size);
        }

        [Fact]
        public void FirstRunEnablesNoOptionalModule()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram setup = new TestProgram())
                    File.Delete(setup.Core.AppSettingsFilePath);
                using (TestProgram program = new TestProgram())
                {
                    Assert.Empty(program.Core.AppSettings.PlugInPaths);
                    Assert.False(program.Core.PlugInCollection.ContainsKey("FileNamer"));
                }
            }
        }

        [Fact]
        public void DefaultCommandLineOfTheSettingsAppliesAtEachStartUnderTheRealOne()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram setup = new TestProgram())
                {
                    setup.Core.AppSettings.CommandLine = "/windowstate=Maximized";
                    setup.Core.SaveSettings();
                }
                using (TestProgram program = new TestProgram())
                    Assert.Equal(FormWindowState.Maximized, program.MainFrame.WindowState);
                using (TestProgram program = new TestProgram("/windowstate=Minimized"))
                    Assert.Equal(FormWindowState.Minimized, program.MainFrame.WindowState);
            }
        }
    }
}
