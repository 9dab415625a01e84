using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.Capture
{
    /// <summary>
    /// Files and folders imported into the batch through the core's capture commands.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void MultiPageTiffGivesItsPagesInOrder()
        {
            using (TestProgram program = new TestProgram())
            {
                string tiff = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ImportTests).Assembly.CodeBase).LocalPath), "Capture", "Data", "three.tif");

                program.Core.ImportFileList(0, new[] { tiff, program.WriteImage("after.png", 90, 60, ImageFormat.Png) });

                ScanToPDFDocument batch = program.Core.CapturedPageCollection;
                Assert.Equal(new[] { 100, 110, 120, 90 }, batch.Select(p => p.ReadBitmapFromFile().Width).ToArray());
                Assert.Equal(new[] { 1, 2, 3, 1 }, batch.Select(p => p.ImportFilePageNo).ToArray());
                Assert.Equal(4, program.MainFrame.capturedPagesThumbnailList.Items.Count);
            }
        }

        [Fact]
        public void ImagesWithoutResolutionImportAt96Dpi()
        {
            using (TestProgram program = new TestProgram())
            {
                string data = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ImportTests).Assembly.CodeBase).LocalPath), "Capture", "Data");

                program.Core.ImportFileList(0, new[] { Path.Combine(data, "nodpi.jpg"), Path.Combine(data, "nodpi.tif") });

                Assert.Equal(2, program.Core.CapturedPageCollection.Count);
                foreach (ScanToPDFPage page in program.Core.CapturedPageCollection)
                    using (Bitmap bitmap = page.ReadBitmapFromFile())
                        Assert.Equal(new[] { 110F, 96F, 96F }, new[] { bitmap.Width, bitmap.HorizontalResolution, bitmap.VerticalResolution });
            }
        }

        [Fact]
        public void FolderImportHonoursSortFilterAndMaximum()
        {
            using (TestProgram program = new TestProgram())
            {
                foreach (string name in new[] { "a.png", "c.png", "b.png", "d.png" })
                    program.WriteImage(name, 50, 50, ImageFormat.Png);
                program.WriteImage("e.jpg", 50, 50, ImageFormat.Jpeg);
                ImportSourceDefinition source = program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition;
                source.Folder = program.Folder;
                source.FileFilter = "*.png";
                source.FileSortMode = FileCompareMode.Name;
                source.AscendingSort = false;
                source.MaxNumberOfFilesToImport = 3;

                program.Core.QueueCommand(ScanToPDFCommand.ImportNextFolderFile);

                Assert.Equal(new[] { "d.png", "c.png", "b.png" },
                    program.Core.CapturedPageCollection.Select(p => Path.GetFileName(p.ImportFilePath)).ToArray());
            }
        }

        [Fact]
        public void FileThatIsNoImageAndEmptyFolderGiveNoPage()
        {
            using (TestProgram program = new TestProgram())
            {
                string text = Path.Combine(program.Folder, "notes.png");
                File.WriteAllText(text, "not an image");
                program.Core.ImportFileList(0, new[] { text });
                Assert.Empty(program.Core.CapturedPageCollection);

                string empty = Path.Combine(program.Folder, "empty");
                Directory.CreateDirectory(empty);
                program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = empty;
                program.Core.QueueCommand(ScanToPDFCommand.ScanFromFileSystemFolder);
                Assert.Empty(program.Core.CapturedPageCollection);
                Assert.True(program.Core.IsIdleOrWaitingForSave);
            }
        }
    }
}
