using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ScanToPDF.Core;
using Xunit;

namespace ScanToPDF.Tests.PageDeskew
{
    /// <summary>
    /// Plug-in 026 PageDeskew: captured pages straightened through Leptonica, the deskew switch.
    /// </summary>
    public class PageDeskewTests
    {
        /// <summary>
        /// A page of text-like lines tilted by the angle given, as a PNG file.
        /// </summary>
        private static string WriteTiltedPage(TestProgram program, float angle)
        {
            string path = Path.Combine(program.Folder, "tilted.png");
            using (Bitmap bitmap = new Bitmap(800, 1000, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(400, 500);
                    g.RotateTransform(angle);
                    for (int line = 0; line < 20; line++)
                        for (int word = 0; word < 8; word++)
                            g.FillRectangle(Brushes.Black, -300 + word * 75, -380 + line * 38, 60, 14);
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// How far (pixels) the top of the first text line rises from its left end to its right end.
        /// </summary>
        private static int Rise(ScanToPDFPage page)
        {
            using (Bitmap bitmap = page.ReadBitmapFromFile())
            {
                Func<int, int> top = x =>
                {
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                            return y;
                    return -1;
                };
                int middle = bitmap.Width / 2;
                return top(middle - 250) - top(middle + 250);
            }
        }

        private static ScanToPDFPage Import(TestProgram program)
        {
            program.Core.ImportFileList(0, new[] { WriteTiltedPage(program, -4f) });
            return program.Core.CapturedPageCollection[0];
        }

        [Fact]
        public void TiltedPageComesOutStraight()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("PageDeskew"))
                {
                    Assert.InRange(Rise(Import(program)), -3, 3);
                }
            }
        }

        [Fact]
        public void SwitchOffLeavesThePageAsCaptured()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("PageDeskew");
                using (TestProgram program = new TestProgram("/deskew=0"))
                    Assert.True(Rise(Import(program)) > 30);
            }
        }
    }
}
