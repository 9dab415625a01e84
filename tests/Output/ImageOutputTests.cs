using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.Output
{
    /// <summary>
    /// Plug-in 024 ImageOutput: the output formats offered, the batch as one multi-page TIFF (written, appended to and
    /// inserted into through FreeImage), one image or one PDF per page, and the secondary export.
    /// </summary>
    public class ImageOutputTests
    {
        /// <summary>
        /// Imports pages of two by three inches whose black bars are as wide as the numbers given, and saves them to the
        /// file of the test's folder named; false when the save didn't end.
        /// </summary>
        private static bool Save(TestProgram program, string name, params int[] bars)
        {
            string path = Path.Combine(program.Folder, name);
            EventHandler<OutputPathEventArgs> named = (s, e) => { e.Document.OutputFilePath = path; e.JobDoneByPlugIn = true; };
            program.Core.plugInGetOutputPath += named;
            program.Core.ImportFileList(0, bars.Select((bar, i) => program.WriteImage(name + i + ".png", 192, 288, ImageFormat.Png, bar)).ToArray());
            bool saved = program.Core.Save(ScanToPDFCommand.Save);
            program.Core.plugInGetOutputPath -= named;
            return saved;
        }

        /// <summary>
        /// The width of the bar of each frame of a TIFF.
        /// </summary>
        private static int[] Bars(string path)
        {
            using (Image tiff = Image.FromFile(path))
            {
                List<int> bars = new List<int>();
                for (int i = 0; i < tiff.GetFrameCount(FrameDimension.Page); i++)
                {
                    tiff.SelectActiveFrame(FrameDimension.Page, i);
                    using (Bitmap frame = new Bitmap(tiff))
                        bars.Add(Enumerable.Range(0, frame.Width).Count(x => frame.GetPixel(x, frame.Height / 2).GetBrightness() < 0.5f));
                }
                return bars.ToArray();
            }
        }

        [Fact]
        public void BatchSavedAsTiffIsOneMultiPageFileAndASecondSaveAppends()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput"))
            {
                Assert.True(Save(program, "batch.tif", 10, 20, 30));
                Assert.Equal(new[] { 10, 20, 30 }, Bars(Path.Combine(program.Folder, "batch.tif")));

                Assert.True(Save(program, "batch.tif", 40, 50));
                Assert.Equal(new[] { 10, 20, 30, 40, 50 }, Bars(Path.Combine(program.Folder, "batch.tif")));
            }
        }

        [Theory]
        [InlineData(AppendChoice.InsertAtStart, 0, new[] { 40, 50, 10, 20, 30 })]
        [InlineData(AppendChoice.InsertAfterPage, 1, new[] { 10, 40, 50, 20, 30 })]
        [InlineData(AppendChoice.InsertAfterPage, 3, new[] { 10, 20, 30, 40, 50 })]
        public void PagesAreInsertedIntoAnExistingTiffWhereTheAppendChoiceSays(AppendChoice choice, int afterPage, int[] bars)
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput"))
            {
                Assert.True(Save(program, "insert.tif", 10, 20, 30));
                program.Core.plugInResolveAppendSituation += (s, e) =>
                {
                    e.Document.AppendChoice = choice;
                    e.Document.InsertionPageNumber = afterPage;
                    e.JobDoneByPlugIn = true;
                };

                Assert.True(Save(program, "insert.tif", 40, 50));

                Assert.Equal(bars, Bars(Path.Combine(program.Folder, "insert.tif")));
            }
        }

        [Fact]
        public void BlackAndWhitePagesAreWrittenWithCcittGroup4AndColourPagesWithLzw()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput"))
            {
                string path = program.OutputTo("mixed.tif");
                using (Bitmap colour = TestProgram.MakeBitmap(192, 288, 10))
                using (Bitmap bw = ToOneBit(colour))
                {
                    bw.Save(Path.Combine(program.Folder, "bw.png"), ImageFormat.Png);
                    colour.Save(Path.Combine(program.Folder, "colour.png"), ImageFormat.Png);
                }
                program.Core.ImportFileList(0, new[] { Path.Combine(program.Folder, "bw.png"), Path.Combine(program.Folder, "colour.png") });

                Assert.True(program.Core.Save(ScanToPDFCommand.Save));

                Assert.Equal(new[] { 4, 5 }, TiffCompressions(path));
            }
        }

        [Fact]
        public void FormatsOfferedAreThoseOfTheSettings()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput", "<ImageFormats>" + (int)(OutputFormat.Pdf | OutputFormat.Png) + "</ImageFormats>"))
            {
                OutputFormat offered = OutputFormat.NotSet;
                program.Core.plugInGetOutputPath += (s, e) => offered = e.Document.AllowedOutputFormats;

                Save(program, "offered.pdf", 10);

                Assert.Equal(OutputFormat.Pdf | OutputFormat.Png, offered);
            }
        }

        [Fact]
        public void PngGivesOneFilePerPageNamedBySyntaxWithFreeIncrements()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput", "<PageFilenameConvention ApplyOnlyIfFileAlreadyExists=\"False\" ApplyOnlyToSubsequentPages=\"False\">"
                + "{GetFileNameWithoutExtension(OutputFilePath)}-%increment%.{ImageExtension}</PageFilenameConvention>"))
            {
                File.WriteAllText(Path.Combine(program.Folder, "page-2.png"), "taken");

                Assert.True(Save(program, "page.png", 10, 20, 30));

                Assert.Equal("taken", File.ReadAllText(Path.Combine(program.Folder, "page-2.png")));
                foreach (var expected in new[] { Tuple.Create("page-1.png", 10), Tuple.Create("page-3.png", 20), Tuple.Create("page-4.png", 30) })
                    Assert.Equal(new[] { expected.Item2 }, Bars(Path.Combine(program.Folder, expected.Item1)));
                Assert.False(File.Exists(Path.Combine(program.Folder, "page.png")));
            }
        }

        [Fact]
        public void ARetainedSourceFileSavedOverItselfIsKept()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput", "<OutputFile ProducePDFFile=\"False\" RetainSourceFile=\"True\" />"))
            {
                string path = program.WriteImage("scan.png", 192, 288, ImageFormat.Png, 10);
                program.Core.plugInGetOutputPath += (s, e) => { e.Document.OutputFilePath = path; e.JobDoneByPlugIn = true; };
                program.Core.plugInResolveAppendSituation += (s, e) => { e.Document.AppendChoice = AppendChoice.OverWrite; e.JobDoneByPlugIn = true; };
                program.Core.ImportFileList(0, new[] { path });

                Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                Assert.Equal(new[] { 10 }, Bars(path));
            }
        }

        [Fact]
        public void OnePdfPerPageWhenAsked()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput", "<PageFilenameConvention ApplyOnlyIfFileAlreadyExists=\"False\" ApplyOnlyToSubsequentPages=\"True\">"
                + "{GetFileNameWithoutExtension(OutputFilePath)}-%increment%.pdf</PageFilenameConvention>"
                + "<OutputFile ProducePDFFile=\"True\" RetainSourceFile=\"False\" ProduceOnePDFFilePerPage=\"True\" />"))
            {
                Assert.True(Save(program, "single.pdf", 10, 20));

                foreach (string name in new[] { "single.pdf", "single-1.pdf" })
                    using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(Path.Combine(program.Folder, name), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                        Assert.Equal(1, pdf.PageCount);
            }
        }

        [Fact]
        public void SecondaryExportWritesATiffCopyBesideThePdf()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("ImageOutput", "<SecondaryImageExport Enabled=\"True\" AutoCreateFolder=\"True\" "
                + "FileNameFormat=\"copies/{GetFileNameWithoutExtension(OutputFilePath)}.tif\" />"))
            {
                Assert.True(Save(program, "main.pdf", 10, 20));

                Assert.True(File.Exists(Path.Combine(program.Folder, "main.pdf")));
                Assert.Equal(new[] { 10, 20 }, Bars(Path.Combine(program.Folder, "copies", "main.tif")));
            }
        }

        private static Bitmap ToOneBit(Bitmap source)
        {
            Bitmap bw = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
            BitmapData data = bw.LockBits(new Rectangle(Point.Empty, bw.Size), ImageLockMode.WriteOnly, bw.PixelFormat);
            byte[] row = new byte[data.Stride];
            for (int y = 0; y < bw.Height; y++)
            {
                Array.Clear(row, 0, row.Length);
                for (int x = 0; x < bw.Width; x++)
                    if (source.GetPixel(x, y).GetBrightness() >= 0.5f)
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bw.UnlockBits(data);
            return bw;
        }

        /// <summary>
        /// The compression tag (259) of each page of a little-endian TIFF.
        /// </summary>
        private static int[] TiffCompressions(string path)
        {
            byte[] tiff = File.ReadAllBytes(path);
            Assert.Equal((byte)'I', tiff[0]);
            List<int> compressions = new List<int>();
            for (int ifd = BitConverter.ToInt32(tiff, 4); ifd != 0; ifd = BitConverter.ToInt32(tiff, ifd + 2 + 12 * BitConverter.ToUInt16(tiff, ifd)))
                for (int i = 0; i < BitConverter.ToUInt16(tiff, ifd); i++)
                    if (BitConverter.ToUInt16(tiff, ifd + 2 + 12 * i) == 259)
                        compressions.Add(BitConverter.ToUInt16(tiff, ifd + 2 + 12 * i + 8));
            return compressions.ToArray();
        }
    }
}
