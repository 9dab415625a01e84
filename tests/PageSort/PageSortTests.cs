using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PageSort
{
    /// <summary>
    /// Plug-in 020 PageSort: the batch sorted by an expression before save or by the Sort button, pages left out.
    /// </summary>
    public class PageSortTests
    {
        private const string ByFileName = "{GetFileNameWithoutExtension(ImportFilePath)}";

        /// <summary>
        /// Settings as the settings page writes them, saved for the profile.
        /// </summary>
        private static void SaveSettings(TestProgram program, string xml)
        {
            dynamic plugIn = program.Core.PlugInCollection["PageSort"].ActivatedInstance;
            dynamic settings = plugIn.PlugInSettings;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            settings.SetDefaults();
            settings.ImportFromXmlElement(doc, doc.DocumentElement);
            plugIn.SaveEditSettings(settings);
        }

        /// <summary>
        /// Imports c, a and b (pages 300, 100 and 200 pixels wide).
        /// </summary>
        private static void ImportCAB(TestProgram program)
        {
            program.Core.ImportFileList(0, new[]
            {
                program.WriteImage("c.png", 300, 100, ImageFormat.Png),
                program.WriteImage("a.png", 100, 100, ImageFormat.Png),
                program.WriteImage("b.png", 200, 100, ImageFormat.Png),
            });
        }

        private static string[] Names(TestProgram program, Func<ScanToPDFPage, bool> filter)
        {
            return program.Core.CapturedPageCollection.Where(filter).Select(p => Path.GetFileNameWithoutExtension(p.ImportFilePath)).ToArray();
        }

        [Fact]
        public void PagesAreSavedInTheOrderOfTheSortExpression()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageSort"))
                {
                    SaveSettings(program, "<Settings><PageSortExpression ascending='True' advanced='False'>" + ByFileName
                        + "</PageSortExpression><ChildSortExpression automatic='False' /></Settings>");
                    ImportCAB(program);
                    double[] widths = program.SaveAndReadPageWidths("sorted.pdf");
                    Assert.True(widths[0] < widths[1] && widths[1] < widths[2]);
                }
            }
        }

        [Fact]
        public void SortButtonSortsDescendingAndLeavesOutThePagesOfTheCondition()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageSort"))
                    SaveSettings(program, "<Settings><PageSortExpression ascending='False' advanced='True'>" + ByFileName
                        + "</PageSortExpression><ChildSortExpression automatic='False' />"
                        + "<PageExclude excludeorphans='False'>GetFileNameWithoutExtension(ImportFilePath) = 'b'</PageExclude>"
                        + "<UI showSortButton='True' /></Settings>");
                using (TestProgram program = new TestProgram())
                {
                    ToolStrip toolBar = (ToolStrip)program.MainFrame.GetUIElement(UIElement.ToolBar);
                    ToolStripItem sort = toolBar.Items["tbSort"];
                    Assert.Equal(toolBar.Items.IndexOfKey("tbSort") + 1, toolBar.Items.IndexOfKey("tbSaveButton"));
                    ImportCAB(program);
                    Assert.Equal(new[] { "c", "a", "b" }, Names(program, p => true));

                    // the button is enabled when the main window tells of the idle state with pages, and sorts on a task
                    Assert.False(sort.Enabled);
                    program.Core.TriggerSpecificPlugInEvent("plugInUpdateUIState", new UIEventArgs(program.Core, null, null), EventTriggerId.UpdateUIState);
                    Assert.True(sort.Enabled);
                    sort.PerformClick();
                    for (int i = 0; i < 500 && program.Core.CurrentApplicationState == ApplicationState.PluginProcessing; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    Assert.Equal(new[] { "c", "b", "a" }, Names(program, p => true));
                    Assert.Equal(new[] { "c", "a" }, Names(program, p => p.IncludeInOutputDocument));
                }
            }
        }
    }
}
