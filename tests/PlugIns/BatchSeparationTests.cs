using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// The plug-in 006 BatchSeparation: the batch split into output documents at the save.
    /// </summary>
    public class BatchSeparationTests
    {
        private static dynamic Settings(TestProgram program)
        {
            return ((dynamic)program.Core.PlugInCollection["BatchSeparation"].ActivatedInstance).PlugInSettings;
        }

        private static void SetSeparatorType(dynamic settings, int value)
        {
            settings.SeparatorType = (dynamic)Enum.ToObject(settings.SeparatorType.GetType(), value);
        }

        /// <summary>Imports pages; a bar of width 0 makes a blank page.</summary>
        private static void Import(TestProgram program, params int[] bars)
        {
            program.Core.ImportFileList(0, bars.Select((bar, i) => program.WriteImage("page" + i + ".png", 96, 128, ImageFormat.Png, bar)).ToArray());
        }

        /// <summary>The documents of the batch, as page indexes of the batch (excluded pages marked with x).</summary>
        private static string Separate(TestProgram program)
        {
            DocumentBatchEventArgs args = new DocumentBatchEventArgs(program.Core, program.Core.CapturedPageCollection);
            args.EventTriggerId = EventTriggerId.BatchSeparation;
            program.Core.SeparateOutputDocuments(args);
            return string.Join("|", args.OutputDocuments.Select(d => string.Join(",", d.Select(p =>
                program.Core.CapturedPageCollection.IndexOf(p) + (p.IncludeInOutputDocument ? "" : "x")))));
        }

        [Fact]
        public void SixPagesSplitEveryTwoPagesSaveAsThreeNumberedPdfs()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BatchSeparation"))
                {
                    dynamic settings = Settings(program);
                    settings.FixedPages = true;
                    settings.ConcatenationCount = 2;
                    program.Core.plugInGetOutputPath += (s, e) =>
                    {
                        Vallator.Parsers.ExpressionParser parser = program.Core.GetExpressionParser("doc{DocumentNumber}-{DocumentIncludedPageCount}.pdf");
                        parser.ContextualPage = e.Document[0];
                        string name;
                        Assert.True(parser.TryParseExpression(out name));
                        e.Document.OutputFilePath = Path.Combine(program.Folder, name);
                        e.JobDoneByPlugIn = true;
                    };
                    Import(program, 10, 20, 30, 40, 50, 60);

                    Assert.True(program.Core.Save(ScanToPDFCommand.Save));

                    foreach (string name in new[] { "doc1-2.pdf", "doc2-2.pdf", "doc3-2.pdf" })
                        using (PdfDocument pdf = PdfReader.Open(Path.Combine(program.Folder, name), PdfDocumentOpenMode.Import))
                            Assert.Equal(2, pdf.PageCount);
                    Assert.Equal(3, Directory.GetFiles(program.Folder, "*.pdf").Length);
                }
            }
        }

        [Fact]
        public void BlankPageSeparatesAndIsLeftOutWhenSeparatorPagesAreNotIncluded()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BatchSeparation"))
                {
                    dynamic settings = Settings(program);
                    settings.FixedPages = false;
                    settings.IncludeSeparatorPage = false;
                    SetSeparatorType(settings, 8);
                    Import(program, 10, 20, 0, 30, 40);

                    Assert.Equal("0,1|2x,3,4", Separate(program));
                }
            }
        }

        [Fact]
        public void SeparationRules()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("BatchSeparation"))
                {
                    dynamic settings = Settings(program);
                    Import(program, 10, 20, 30, 40, 50);
                    List<ScanToPDFPage> pages = program.Core.CapturedPageCollection.ToList();

                    // a new document where the expression's value changes
                    settings.FixedPages = false;
                    SetSeparatorType(settings, 16);
                    settings.Expression = "{Client}";
                    string[] clients = { "A", "A", "B", "C", "C" };
                    for (int i = 0; i < pages.Count; i++)
                        pages[i].Variables.Write("Client", clients[i]);
                    Assert.Equal("0,1|2|3,4", Separate(program));

                    // the pages over the maximum count of a document are left out
                    SetSeparatorType(settings, 0);
                    settings.MaximumPagesCount = 2;
                    Assert.Equal("0,1,2x,3x,4x", Separate(program));

                    // a page that prevents the break keeps the next page in its document
                    foreach (ScanToPDFPage page in pages)
                        page.IncludeInOutputDocument = true;
                    settings.FixedPages = true;
                    settings.ConcatenationCount = 2;
                    settings.MaximumPagesCount = -999;
                    pages[1].PreventDocumentBreak = true;
                    Assert.Equal("0,1,2|3,4", Separate(program));
                }
            }
        }
    }
}
