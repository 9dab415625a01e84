using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// The plug-in 007 Bookmarks: bookmarks queued by scripts, written into the saved PDF.
    /// </summary>
    public class BookmarksTests
    {
        /// <summary>Imports one page a script, runs each script for its page as a page's script runs, and saves to the file.</summary>
        private static void SavePages(TestProgram program, string path, params string[] scripts)
        {
            program.Core.ImportFileList(0, scripts.Select((s, i) => program.WriteImage("page" + i + ".png", 96, 128, ImageFormat.Png, 10 + i)).ToArray());
            for (int i = 0; i < scripts.Length; i++)
            {
                Vallator.Parsers.ExpressionParser parser = program.Core.GetExpressionParser(scripts[i]);
                parser.ContextualPage = program.Core.CapturedPageCollection[i];
                Assert.True(parser.TryParseScript());
            }
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
        }

        private static void Configure(TestProgram program, string defaults)
        {
            dynamic settings = ((dynamic)program.Core.PlugInCollection["Bookmarks"].ActivatedInstance).PlugInSettings;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<Bookmarks><Defaults>" + defaults + "</Defaults></Bookmarks>");
            settings.ImportFromXmlElement(xml, xml.DocumentElement);
            string path = program.OutputTo("bookmarks.pdf");
        }

        /// <summary>The outline tree: title (page index) and children in brackets.</summary>
        private static string Outlines(string path)
        {
            using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Modify))
                return Describe(pdf, pdf.Outlines);
        }

        private static string Describe(PdfDocument pdf, PdfOutlineCollection outlines)
        {
            return string.Join(" ", outlines.Select(o => o.Title
                + (o.DestinationPage != null ? "(" + pdf.Pages.Cast<PdfPage>().ToList().IndexOf(o.DestinationPage) + ")" : string.Empty)
                + (o.Style == PdfOutlineStyle.Bold ? "!" : string.Empty)
                + (o.Outlines.Count > 0 ? "[" + Describe(pdf, o.Outlines) + "]" : string.Empty)));
        }

        [Fact]
        public void ScriptBookmarksAreWrittenIntoTheSavedPdf()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("Bookmarks"))
                {
                    Configure(program, string.Empty);
                    SavePages(program, "bookmarks.pdf",
                        "CreateParentBookmarkIf(true, '/Invoices', 'All invoices'); SetBookmarkForCurrentPageIf(true, '/Invoices/First', 'Invoice on page {PageNumber}', false, null, 'Bold')",
                        string.Empty,
                        "SetBookmarkForCurrentPageIf(1 > 2, '/Invoices/Skipped'); SetBookmarkForCurrentPageIf(true, '/Invoices/Third')");

                    Assert.Equal("All invoices[Invoice on page 1(0)! Third(2)]", Outlines(Path.Combine(program.Folder, "bookmarks.pdf")));
                    Assert.True(OutlineRootIsInTheFile(Path.Combine(program.Folder, "bookmarks.pdf")));
                }
            }
        }

        /// <summary>Whether the outline root that the catalog names, if it names one, is an object of the file.</summary>
        private static bool OutlineRootIsInTheFile(string path)
        {
            using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                return !pdf.Internals.Catalog.Elements.ContainsKey("/Outlines") || pdf.Internals.Catalog.Elements.GetDictionary("/Outlines") != null;
        }

        [Fact]
        public void PdfWithoutBookmarksNamesNoOutlineItDoesNotHold()
        {
            using (TestProgram program = new TestProgram())
                Assert.True(OutlineRootIsInTheFile(Save.OutputPlugInTests.ImportAndSave(program, "plain.pdf", 1)));
        }

        [Fact]
        public void PageBookmarksSortingAndInsertionPointWhenAppending()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("Bookmarks"))
                {
                    string path = Path.Combine(program.Folder, "bookmarks.pdf");

                    // without script bookmarks, a bookmark for each page, titled by its expression
                    Configure(program, "<AutoCreateBookmark enabled='true'>Page {Count}</AutoCreateBookmark>");
                    SavePages(program, path, string.Empty, string.Empty);
                    Assert.Equal("Page 1(0) Page 2(1)", Outlines(path));
                    File.Delete(path);

                    // sorted by path
                    Configure(program, "<mode>PathTitle</mode>");
                    SavePages(program, path, "SetBookmarkForCurrentPageIf(true, '/Clients/A')", "SetBookmarkForCurrentPageIf(true, '/Clients/D')",
                        "SetBookmarkForCurrentPageIf(true, '/Clients/C')");
                    Assert.Equal("Clients[A(0) C(2) D(1)]", Outlines(path));

                    // appended, the page of a positional bookmark goes where its bookmark falls among the existing ones
                    SavePages(program, path, "SetBookmarkForCurrentPageIf(true, '/Clients/B', 'B', true)");
                    Assert.Equal("Clients[A(0) B(2) C(3) D(1)]", Outlines(path));
                }
            }
        }
    }
}
