using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.DocumentVisualisation
{
    /// <summary>
    /// The plug-in 016 DocumentVisualisation: the documents that the separation (006) will give, shown on the
    /// thumbnails before the save, with the status bar text of its settings.
    /// </summary>
    public class DocumentVisualisationTests
    {
        private static dynamic Settings(TestProgram program, string name)
        {
            return ((dynamic)program.Core.PlugInCollection[name].ActivatedInstance).PlugInSettings;
        }

        private static void Import(TestProgram program, int count)
        {
            program.Core.ImportFileList(0, Enumerable.Range(0, count).Select(i => program.WriteImage("page" + i + ".png", 96, 128, ImageFormat.Png, 10 + i)).ToArray());
        }

        private static string Text(TestProgram program, string expression, ScanToPDFPage page, ScanToPDFDocument document)
        {
            Vallator.Parsers.ExpressionParser parser = program.Core.GetExpressionParser(expression);
            parser.ContextualPage = page;
            parser.ContextualDocument = document;
            parser.DefaultNullValuesToEmpty = true;
            string text;
            Assert.True(parser.TryParseExpression(out text));
            return text;
        }

        [Fact]
        public void SixImportedPagesSplitEveryTwoPagesShowThreeBracketedDocumentsBeforeTheSave()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("BatchSeparation", "DocumentVisualisation");
                using (TestProgram program = new TestProgram())
                {
                    Assert.True(program.Core.PlugInCollection["DocumentVisualisation"].Loaded);
                    dynamic separation = Settings(program, "BatchSeparation");
                    separation.FixedPages = true;
                    separation.ConcatenationCount = 2;
                    Settings(program, "DocumentVisualisation").CaptureCompleteStatusBarExpression = "Ready to save";

                    Import(program, 6);

                    Assert.Equal(3, program.Core.SeparatedOutputDocuments.Count);
                    Assert.Equal(new[] { 1, 1, 2, 2, 3, 3 }, program.Core.CapturedPageCollection.Select(p => p.DocumentNumberId));
                    Assert.Equal("Beginning,End", string.Join(",", program.Core.SeparatedOutputDocuments[2].Select(p => p.DocumentPagePosition)));
                    Assert.Equal(20, program.MainFrame.capturedPagesThumbnailList.DrawBatchVisualisationMargin);
                    Assert.Equal("Doc 2: 2 page(s)", Text(program, Settings(program, "DocumentVisualisation").DocumentHeaderExpression,
                        program.Core.SeparatedOutputDocuments[1][0], program.Core.SeparatedOutputDocuments[1]));
                    Application.DoEvents();
                    Assert.Equal("Ready to save", ((ToolStripStatusLabel)TestProgram.Field(program.MainFrame, "statusStripMessage")).Text);
                }
            }
        }
    }
}
