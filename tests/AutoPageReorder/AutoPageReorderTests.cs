using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.AutoPageReorder
{
    /// <summary>
    /// Plug-in 003 AutoPageReorder: pages split into zones at capture, the batch reordered at separation.
    /// </summary>
    public class AutoPageReorderTests
    {
        /// <summary>
        /// Settings as the settings page writes them, saved for the profile.
        /// </summary>
        private static void SaveSettings(TestProgram program, string pageSplitMode, string reorderMode)
        {
            dynamic plugIn = program.Core.PlugInCollection["AutoPageReorder"].ActivatedInstance;
            dynamic settings = plugIn.PlugInSettings;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Settings><PageSplitMode>" + pageSplitMode + "</PageSplitMode><AutoPageReorderMode>" + reorderMode + "</AutoPageReorderMode></Settings>");
            settings.SetDefaults();
            settings.ImportFromXmlElement(doc, doc.DocumentElement);
            plugIn.SaveEditSettings(settings);
        }

        private const string NoSplit = "<Split>None</Split>";

        /// <summary>
        /// Imports one page for each number, as wide as 50 pixels times the number.
        /// </summary>
        private static void ImportNumbered(TestProgram program, params int[] numbers)
        {
            program.Core.ImportFileList(0, numbers.Select(n => program.WriteImage("page" + n + ".png", 50 * n, 100, ImageFormat.Png)).ToArray());
        }

        [Fact]
        public void FrontsThenReversedBacksAreSavedInPageOrder()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoPageReorder"))
                {
                    SaveSettings(program, NoSplit, "InterleavePagesReverseOrder");
                    ImportNumbered(program, 1, 3, 5, 6, 4, 2);
                    double[] widths = program.SaveAndReadPageWidths("stack.pdf");
                    Assert.Equal(6, widths.Length);
                    Assert.True(widths.Zip(widths.Skip(1), (a, b) => a < b).All(x => x));
                }
            }
        }

        [Fact]
        public void InterleaveAndBookletOrdersKeepEachPageOnce()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoPageReorder"))
                {
                    ImportNumbered(program, 1, 2, 3, 4, 5);
                    System.Func<int[]> separate = () =>
                    {
                        ScanToPDFDocument batch = new ScanToPDFDocument(program.Core);
                        batch.AddRange(program.Core.CapturedPageCollection);
                        DocumentBatchEventArgs e = new DocumentBatchEventArgs(program.Core, batch);
                        e.EventTriggerId = EventTriggerId.BatchSeparation;
                        program.Core.SeparateOutputDocuments(e);
                        return e.OutputDocuments.Single().Select(p => p.ReadBitmapFromFile().Width / 50).ToArray();
                    };
                    SaveSettings(program, NoSplit, "InterleavePages");
                    Assert.Equal(new[] { 1, 4, 2, 5, 3 }, separate());
                    // booklet: the odd pages, the even ones backwards, and the last of an odd count at the end
                    SaveSettings(program, NoSplit, "Booklet");
                    Assert.Equal(new[] { 1, 3, 4, 2, 5 }, separate());
                }
            }
        }

        [Fact]
        public void PageIsSplitIntoHeaderZonesAndFooterOfTheSizesGiven()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoPageReorder"))
                {
                    // header and footer kept as pages (5) but not in the output; sizes from expressions
                    SaveSettings(program, "<Split>HorizontalSplit</Split><SplitPositioning>Fixed</SplitPositioning><Count>2</Count>"
                        + "<FtrHdrInclude>5</FtrHdrInclude><HeaderSize>{60 + 40}</HeaderSize><FooterSize>50</FooterSize>", "None");
                    program.Core.ImportFileList(0, new[] { program.WriteImage("sheet.png", 300, 600, ImageFormat.Png) });

                    ScanToPDFPage[] pages = program.Core.CapturedPageCollection.ToArray();
                    Assert.Equal(new[] { new Size(300, 100), new Size(300, 225), new Size(300, 225), new Size(300, 50) },
                        pages.Select(p => p.ReadBitmapFromFile().Size).ToArray());
                    Assert.Equal(new[] { false, true, true, false }, pages.Select(p => p.IncludeInOutputDocument).ToArray());
                }
            }
        }
    }
}
