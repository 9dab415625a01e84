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
    /// Plug-in 028 PDFExport: the pages of the saved PDF written as images, rendered by Ghostscript through the
    /// PDFRender4NET stand-in.
    /// </summary>
    public class PDFExportTests
    {
        /// <summary>
        /// Saves two pages of two by three inches (bars of different widths) to name.pdf (or the extension given) in the test's folder.
        /// </summary>
        private static string Save(TestProgram program, string name, string extension = ".pdf")
        {
            string path = program.OutputTo(name + extension);
            program.Core.ImportFileList(0, new[]
            {
                program.WriteImage("p1.png", 192, 288, ImageFormat.Png, 10),
                program.WriteImage("p2.png", 192, 288, ImageFormat.Png, 40),
            });
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
            return path;
        }

        [Fact]
        public void SavedPdfPagesAreExportedAsOneTiffPerPageAt200Dpi()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFExport"))
            {
                string pdf = Save(program, "scan");

                Assert.True(File.Exists(pdf));
                string[] images = Directory.GetFiles(program.Folder, "scan-*.tif").OrderBy(f => f).ToArray();
                Assert.Equal(new[] { "scan-0001.tif", "scan-0002.tif" }, images.Select(Path.GetFileName).ToArray());
                using (Bitmap first = new Bitmap(images[0]))
                using (Bitmap second = new Bitmap(images[1]))
                {
                    Assert.Equal(new Size(400, 600), first.Size);
                    // the bar of the second page is four times as wide as the first's
                    Assert.True(BlackColumns(second) > 3 * BlackColumns(first));
                }
            }
        }

        [Fact]
        public void NameWithoutIncrementGivesOneMultiPageTiffAndTheTemporaryPdfIsDeleted()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFExport", "<Destination FileNameFormat=\"out\\{GetFileNameWithoutExtension(OutputFilePath)}.tif\" "
                + "RenderResolution=\"100\" AutoCreateFolder=\"True\" DeleteOutputPDF=\"True\" />"))
            {
                string pdf = Save(program, "all");

                Assert.False(File.Exists(pdf));
                using (Image tiff = Image.FromFile(Path.Combine(program.Folder, "out", "all.tif")))
                {
                    Assert.Equal(2, tiff.GetFrameCount(FrameDimension.Page));
                    Assert.Equal(new Size(200, 300), tiff.Size);
                }
            }
        }

        [Fact]
        public void BlackAndWhiteExportWritesOneBitImages()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFExport", "<Destination FileNameFormat=\".\\page{ImageIncrement}.{ImageExtension}\" "
                + "ExportToBW=\"True\" ImageFileFormat=\"Png\" RenderResolution=\"100\" />"))
            {
                Save(program, "bw");

                foreach (string name in new[] { "page1.png", "page2.png" })
                    using (Bitmap page = new Bitmap(Path.Combine(program.Folder, name)))
                        Assert.Equal(PixelFormat.Format1bppIndexed, page.PixelFormat);
            }
        }

        [Fact]
        public void MissingFolderIsNotCreatedUnlessAsked()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("PDFExport", "<Destination FileNameFormat=\"missing\\{ImageIncrement}.png\" ImageFileFormat=\"Png\" />"))
            {
                Save(program, "kept");

                Assert.False(Directory.Exists(Path.Combine(program.Folder, "missing")));
                Assert.True(File.Exists(Path.Combine(program.Folder, "kept.pdf")));
            }
        }

        [Fact]
        public void TiffOutputOfImageOutputIsNotExported()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("ImageOutput", "PDFExport");
                using (TestProgram program = new TestProgram())
                {
                    Save(program, "batch", ".tif");

                    Assert.Equal(new[] { "batch.tif" }, Directory.GetFiles(program.Folder, "batch*").Select(Path.GetFileName).ToArray());
                }
            }
        }

        private static int BlackColumns(Bitmap bitmap)
        {
            return Enumerable.Range(0, bitmap.Width).Count(x => bitmap.GetPixel(x, bitmap.Height / 2).GetBrightness() < 0.5f);
        }
    }
}
