using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ScanToPDF.Plugin;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace ScanToPDF.Tests.Save
{
    /// <summary>
    /// The save of the batch into a PDF and the send, read back with PdfPig.
    /// </summary>
    public class SaveTests
    {
        private class Token : IOCRToken
        {
            public Token(string text, RectangleF inches) { Text = text; Coordinates = inches; }
            public string Text { get; private set; }
            public bool AbsoluteCoordinates { get { return true; } }
            public float Angle { get { return 0; } }
            public RectangleF Coordinates { get; private set; }
            public bool ContainedIn(RectangleF coordinates) { return coordinates.Contains(Coordinates); }
        }

        /// <summary>
        /// Imports pages of width inches and height 3 inches, at 96 dpi (the resolution the image files keep under Mono).
        /// </summary>
        private static void Import(TestProgram program, params int[] widthsInInches)
        {
            List<string> files = new List<string>();
            for (int i = 0; i < widthsInInches.Length; i++)
            {
                string path = Path.Combine(program.Folder, "page" + Guid.NewGuid().ToString("N") + ".png");
                using (Bitmap bitmap = TestProgram.MakeBitmap(96 * widthsInInches[i], 288, 20))
                {
                    bitmap.Save(path, ImageFormat.Png);
                }
                files.Add(path);
            }
            program.Core.ImportFileList(program.Core.CapturedPageCollection.Count, files.ToArray());
        }

        private static string OutputTo(TestProgram program, string name, AppendChoice choice = AppendChoice.OverWrite, int afterPage = 0)
        {
            string path = program.OutputTo(name);
            program.Core.plugInResolveAppendSituation += (s, e) =>
            {
                e.Document.AppendChoice = choice;
                e.Document.InsertionPageNumber = afterPage;
                e.JobDoneByPlugIn = true;
            };
            return path;
        }

        private static double[] PageWidthsInInches(string path)
        {
            using (PdfDocument pdf = PdfDocument.Open(path))
                return pdf.GetPages().Select(p => Math.Round(p.Width / 72.0, 1)).ToArray();
        }

        [Fact]
        public void SavedBatchGivesPdfWithImagesTextLayerAndInformation()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = OutputTo(program, "out.pdf");
                program.Core.CoreSettings.CapturePreferences.MaxImageResolution = 48;
                program.Core.CoreSettings.CapturePreferences.JpegQuality = 80;
                program.Core.CoreSettings.PDFPreferences.author = "Ann Author";
                program.Core.CoreSettings.PDFPreferences.title = "The Title";
                program.Core.CoreSettings.PDFPreferences.subject = "A Subject";
                program.Core.CoreSettings.PDFPreferences.keywords = "one two";
                Import(program, 2, 2, 2);
                ScanToPDFPage first = program.Core.CapturedPageCollection[0];
                first.EmbedTokens = true;
                first.AddOCRTokens(new IOCRToken[] { new Token("Hello", new RectangleF(0.2f, 0.5f, 0.8f, 0.2f)), new Token("World", new RectangleF(1.1f, 0.5f, 0.8f, 0.2f)) });

                program.Core.QueueCommand(ScanToPDFCommand.Save);

                Assert.Equal(path, program.Core.LastOutputFilePath);
                Assert.Empty(program.Core.CapturedPageCollection);
                using (PdfDocument pdf = PdfDocument.Open(path))
                {
                    Assert.Equal(3, pdf.NumberOfPages);
                    foreach (Page page in pdf.GetPages())
                    {
                        Assert.Equal(144, page.Width, 0);
                        Assert.Equal(216, page.Height, 0);
                        IPdfImage image = page.GetImages().Single();
                        Assert.Equal(96, image.WidthInSamples);
                        Assert.Equal(144, image.HeightInSamples);
                    }
                    string text = string.Join(" ", pdf.GetPage(1).GetWords().Select(w => w.Text));
                    Assert.Contains("Hello", text);
                    Assert.Contains("World", text);
                    Assert.Equal("Ann Author", pdf.Information.Author);
                    Assert.Equal("The Title", pdf.Information.Title);
                    Assert.Equal("A Subject", pdf.Information.Subject);
                    Assert.Equal("one two", pdf.Information.Keywords);
                }
            }
        }

        [Fact]
        public void CaptureWithAutomaticSaveWritesThePdf()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = OutputTo(program, "auto.pdf");
                program.Core.CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave = true;
                program.WriteImage("a.png", 96, 96, ImageFormat.Png);
                program.WriteImage("b.png", 96, 96, ImageFormat.Png);
                program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = program.Folder;

                program.Core.QueueCommand(ScanToPDFCommand.ScanFromFileSystemFolder);

                Assert.Equal(new[] { 1.0, 1.0 }, PageWidthsInInches(path));
                Assert.Empty(program.Core.CapturedPageCollection);
            }
        }

        [Fact]
        public void PasswordsProtectTheFile()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns(); // none: PDFExport would read the protected file without its password
                using (TestProgram program = new TestProgram())
                {
                    string path = OutputTo(program, "secure.pdf");
                    program.Core.CoreSettings.PDFPreferences.UseSecurity = true;
                    program.Core.CoreSettings.PDFPreferences.UserPassword = "user";
                    program.Core.CoreSettings.PDFPreferences.MasterPassword = "master";
                    program.Core.CoreSettings.PDFPreferences.AllowPrint = false;
                    Import(program, 1);
                    program.Core.QueueCommand(ScanToPDFCommand.Save);

                    Assert.ThrowsAny<Exception>(() => { using (PdfDocument.Open(path)) { } });
                    using (PdfDocument pdf = PdfDocument.Open(path, new ParsingOptions { Password = "user" }))
                        Assert.Equal(1, pdf.NumberOfPages);
                    using (PdfDocument pdf = PdfDocument.Open(path, new ParsingOptions { Password = "master" }))
                        Assert.Equal(1, pdf.NumberOfPages);
                }
            }
        }

        [Theory]
        [InlineData(AppendChoice.InsertAtEnd, 0, new double[] { 1, 2, 3 })]
        [InlineData(AppendChoice.InsertAtStart, 0, new double[] { 3, 1, 2 })]
        [InlineData(AppendChoice.InsertAfterPage, 1, new double[] { 1, 3, 2 })]
        [InlineData(AppendChoice.OverWrite, 0, new double[] { 3 })]
        public void AppendChoiceGivesPageOrder(AppendChoice choice, int afterPage, double[] widths)
        {
            using (TestProgram program = new TestProgram())
            {
                string path = OutputTo(program, "doc.pdf", choice, afterPage);
                Import(program, 1, 2);
                program.Core.QueueCommand(ScanToPDFCommand.Save);
                Import(program, 3);
                program.Core.QueueCommand(ScanToPDFCommand.Save);
                Assert.Equal(widths, PageWidthsInInches(path));
            }
        }

        [Fact]
        public void SaveSelectedKeepsTheOtherPagesAndRetainKeepsAll()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = OutputTo(program, "selected.pdf");
                Import(program, 1, 2, 3);
                List<ScanToPDFPage> pages = program.Core.CapturedPageCollection.ToList();

                Assert.True(program.Core.SavePages(new[] { pages[0], pages[2] }, false, true, true));
                Assert.Equal(3, program.Core.CapturedPageCollection.Count);
                Assert.True(program.Core.SavePages(new[] { pages[0], pages[2] }, false, true, false));
                Assert.Equal(new[] { pages[1] }, program.Core.CapturedPageCollection.ToArray());
                Assert.Equal(new double[] { 1, 3 }, PageWidthsInInches(path));
            }
        }

        [Fact]
        public void SendSavesThenHandsTheDocumentOn()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = OutputTo(program, "sent.pdf");
                string sent = null;
                program.Core.plugInDocumentSend += (s, e) => sent = File.Exists(e.Document.OutputFilePath) ? e.Document.OutputFilePath : null;
                Import(program, 1);
                program.Core.QueueCommand(ScanToPDFCommand.Send);
                Assert.Equal(path, sent);
            }
        }

        [Fact]
        public void FolderThatCannotBeWrittenKeepsTheBatch()
        {
            using (TestProgram program = new TestProgram())
            {
                string blocker = Path.Combine(program.Folder, "afile");
                File.WriteAllText(blocker, "not a folder");
                OutputTo(program, Path.Combine("afile", "out.pdf"));
                SaveCancellationReason reason = SaveCancellationReason.None;
                program.Core.plugInSaveCancelled += (s, e) => reason = e.Reason;
                Import(program, 1, 1);
                program.Core.QueueCommand(ScanToPDFCommand.Save);
                Assert.Equal(SaveCancellationReason.WriteError, reason);
                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
            }
        }

        [Fact]
        public void ProtectedPdfWithWrongPasswordIsLeftAlone()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns(); // none: PDFExport would read the protected file without its password
                using (TestProgram program = new TestProgram())
                {
                    string path = OutputTo(program, "locked.pdf", AppendChoice.InsertAtEnd);
                    program.Core.CoreSettings.PDFPreferences.UseSecurity = true;
                    program.Core.CoreSettings.PDFPreferences.UserPassword = "user";
                    program.Core.CoreSettings.PDFPreferences.MasterPassword = "master";
                    Import(program, 1);
                    program.Core.QueueCommand(ScanToPDFCommand.Save);
                    byte[] before = File.ReadAllBytes(path);

                    program.Core.CoreSettings.PDFPreferences.MasterPassword = "wrong";
                    SaveCancellationReason reason = SaveCancellationReason.None;
                    program.Core.plugInSaveCancelled += (s, e) => reason = e.Reason;
                    Import(program, 2);
                    program.Core.QueueCommand(ScanToPDFCommand.Save);
                    Assert.NotEqual(SaveCancellationReason.None, reason);
                    Assert.Equal(before, File.ReadAllBytes(path));
                    Assert.Single(program.Core.CapturedPageCollection);
                }
            }
        }
    }
}
