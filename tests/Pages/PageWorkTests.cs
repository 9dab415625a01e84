using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.Pages
{
    /// <summary>
    /// Work on the pages of the batch: rotate, crop, move, delete, blank detection.
    /// </summary>
    public class PageWorkTests
    {
        private static ScanToPDFDocument ImportThree(TestProgram program)
        {
            program.Core.ImportFileList(0, new[]
            {
                program.WriteImage("a.png", 100, 140, ImageFormat.Png),
                program.WriteImage("b.png", 110, 140, ImageFormat.Png),
                program.WriteImage("c.png", 120, 140, ImageFormat.Png, 0),
            });
            return program.Core.CapturedPageCollection;
        }

        [Fact]
        public void RotateCropMoveAndDeleteChangeTheBatchAsAsked()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                ScanToPDFPage first = batch[0], second = batch[1], third = batch[2];

                first.Rotate(RotateFlipType.Rotate90FlipNone);
                Assert.Equal(new Size(140, 100), first.ReadBitmapFromFile().Size);

                second.Crop(new Rectangle(10, 20, 50, 60));
                Assert.Equal(new Size(50, 60), second.ReadBitmapFromFile().Size);

                batch.MoveItems(new[] { 2 }, 0);
                Assert.Equal(new[] { third, first, second }, batch.ToArray());

                program.Core.RemovePage(first);
                Assert.Equal(new[] { third, second }, batch.ToArray());
                Assert.Equal(2, program.MainFrame.capturedPagesThumbnailList.Items.Count);

                // An unticked page dragged onto the top half of the first moves before it.
                var list = program.MainFrame.capturedPagesThumbnailList;
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Rectangle from = list.GetItemRectangle(1), to = list.GetItemRectangle(0);
                Point drop = list.PointToScreen(new Point(to.X + to.Width / 2, to.Y + 2));
                list.GetType().GetField("positionOfItemUnderMouseToDrag", flags).SetValue(list,
                    list.GetType().GetMethod("GetListBoxHoverPosition", flags, null, new[] { typeof(Point), typeof(bool) }, null)
                        .Invoke(list, new object[] { new Point(from.X + from.Width / 2, from.Y + from.Height / 2), false }));
                list.GetType().GetMethod("OnDragDrop", flags).Invoke(list, new object[]
                    { new DragEventArgs(new DataObject(DataFormats.Text, "Reorder"), 0, drop.X, drop.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move) });
                Assert.Equal(new[] { second, third }, batch.ToArray());
            }
        }

        [Fact]
        public void BlankDetectionTellsAWhitePageFromAPageWithContent()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                Assert.False(batch[0].IsBlank);
                Assert.True(batch[2].IsBlank);

                using (Bitmap speck = TestProgram.MakeBitmap(400, 400, 0))
                {
                    speck.SetPixel(200, 200, Color.Black);
                    Assert.True(ScanToPDFPage.IsBitmapBlank(speck, NoiseMode.Normal, MarginMode.Normal));
                    using (Graphics g = Graphics.FromImage(speck))
                        g.FillRectangle(Brushes.Black, 5, 5, 390, 12);
                    Assert.True(ScanToPDFPage.IsBitmapBlank(speck, NoiseMode.Normal, MarginMode.Large));
                    Assert.False(ScanToPDFPage.IsBitmapBlank(speck, NoiseMode.Normal, MarginMode.None));
                }
            }
        }

        [Fact]
        public void ClearEmptiesTheBatchAndItsViews()
        {
            using (TestProgram program = new TestProgram())
            {
                ImportThree(program);
                program.Core.ClearCapturedPages();
                Assert.Empty(program.Core.CapturedPageCollection);
                Assert.Empty(program.MainFrame.capturedPagesThumbnailList.Items);
                Assert.True(program.Core.IsIdleOrWaitingForSave);
            }
        }

        [Fact]
        public void EachRightClickShowsAndRunsThePageMenuAsTheFirstDoes()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                var click = new Vallator.Gui.ThumbnailListBox.ListClickEventArgs(0, true, batch[0], 0, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0), Rectangle.Empty);
                ContextMenuStrip first, second;
                Point origin;
                program.MainFrame.CustomiseContextMenu(EventTriggerId.FileListContextMenuClick, click, out first, out origin);
                program.MainFrame.CustomiseContextMenu(EventTriggerId.FileListContextMenuClick, click, out second, out origin);

                ToolStripItem selectAll = second.Items["Menu.SelectAllPages"];
                Assert.Same(second, selectAll.Owner);
                Assert.Equal(0, first.Items.Count);
                Assert.False(string.IsNullOrEmpty(selectAll.Text));
                selectAll.PerformClick();
                Assert.Equal(3, program.MainFrame.capturedPagesThumbnailList.CheckedIndices.Count);
            }
        }

        [Fact]
        public void ClearTheSelectionUnchecksEveryPageAndGreysItsItems()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                var list = program.MainFrame.capturedPagesThumbnailList;
                Func<string, ToolStripItem> menuItem = name =>
                {
                    ContextMenuStrip menu;
                    Point origin;
                    var click = new Vallator.Gui.ThumbnailListBox.ListClickEventArgs(0, true, batch[0], list.CheckedItems.Count, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0), Rectangle.Empty);
                    program.MainFrame.CustomiseContextMenu(EventTriggerId.FileListContextMenuClick, click, out menu, out origin);
                    return (ToolStripItem)TestProgram.Field(program.MainFrame, name);
                };
                for (int i = 0; i < 3; i++)
                    list.SetItemChecked(i, true);
                menuItem("miClearSelection").PerformClick();
                Assert.Empty(list.CheckedIndices);
                Assert.False(menuItem("miClearSelection").Enabled);
                Assert.False(menuItem("miDeleteUnselectedImages").Enabled);

                menuItem("miSelectAllPages").PerformClick();
                menuItem("miClearSelection").PerformClick();
                Assert.Empty(list.CheckedIndices);

                list.SetItemChecked(0, true);
                list.SetItemChecked(1, true);
                menuItem("miDeleteUnselectedImages").PerformClick();
                Assert.Equal(2, batch.Count);
                menuItem("miClearSelection").PerformClick();
                Assert.Empty(list.CheckedIndices);
            }
        }

        [Fact]
        public void TheViewerToolbarShowsItsLabelAndTooltipsInWordsAndKeepsTheZoom()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                program.Core.SelectPageToDisplay(batch[0]);
                ToolStrip bar = program.MainFrame.pictureViewer.ToolStrip;
                ToolStripItem label = bar.Items["renderingToolStripLabel"];

                Assert.Equal("Rendering:", label.Text);
                Assert.True(label.Bounds.Bottom <= bar.Height && label.Bounds.Right <= bar.Items["renderingToolStripListBox"].Bounds.Left);
                Assert.Equal("Width", bar.Items["renderingToolStripListBox"].Text);
                foreach (ToolStripItem item in bar.Items)
                {
                    Assert.DoesNotContain("PictureViewer.", item.Text);
                    Assert.DoesNotContain("PictureViewer.", item.ToolTipText);
                }
            }
        }

        [Fact]
        public void ChoosingAZoomRedrawsThePage()
        {
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFDocument batch = ImportThree(program);
                program.Core.SelectPageToDisplay(batch[0]);
                Control view = (Control)TestProgram.Field(program.MainFrame.pictureViewer, "imageDisplay");
                int redraws = 0;
                view.Invalidated += (sender, e) => redraws++;

                ToolStripComboBox zoom = (ToolStripComboBox)TestProgram.Field(program.MainFrame.pictureViewer, "renderingToolStripListBox");
                zoom.SelectedIndex = zoom.Items.IndexOf("200%");

                Assert.True(redraws > 0);
            }
        }
    }
}
