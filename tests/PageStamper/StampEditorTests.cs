using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Pdf;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.PageStamper
{
    /// <summary>
    /// Plug-in 027's zone editor, opened by Edit on its Options page over page 1 of a template PDF: a zone
    /// drawn, moved and resized with the mouse is saved with the page.
    /// </summary>
    public class StampEditorTests
    {
        internal static void Drag(Control view, Point from, Point to)
        {
            Func<string, MethodInfo> method = name => typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            method("OnMouseDown").Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0) });
            method("OnMouseMove").Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0) });
            method("OnMouseUp").Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0) });
        }

        private static RectangleF Zone(Form editor)
        {
            ComboBox zones = (ComboBox)TestProgram.Field(editor, "zoneListComboBox");
            return (RectangleF)((dynamic)zones.Items.Cast<object>().Single()).AbsoluteCoordinates;
        }

        [Fact]
        public void ZoneDrawnMovedAndResizedOnTheTemplateIsSaved()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("PageStamper");
                RectangleF added = RectangleF.Empty, moved = RectangleF.Empty, resized = RectangleF.Empty;
                using (TestProgram program = new TestProgram())
                {
                    Directory.CreateDirectory(program.Core.TemplatesFolder);
                    using (PdfDocument template = new PdfDocument())
                    {
                        PdfPage page = template.AddPage();
                        page.Width = PdfSharp.Drawing.XUnit.FromInch(2);
                        page.Height = PdfSharp.Drawing.XUnit.FromInch(3);
                        template.Save(Path.Combine(program.Core.TemplatesFolder, "form.pdf"));
                    }
                    ((dynamic)program.Core.PlugInCollection["PageStamper"].ActivatedInstance).PlugInSettings.TemplatePath = "form.pdf";

                    using (Timer editorTimer = new Timer { Interval = 200 })
                    {
                        // the editor is modal: a timer of its own works it while Edit's click waits
                        editorTimer.Tick += (sender, e) =>
                        {
                            Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "StampConfigForm");
                            if (editor == null || !editor.Visible)
                                return;
                            editorTimer.Stop();
                            Control view = (Control)TestProgram.Field(editor, "pdfPageView");
                            Drag(view, new Point(20, 20), new Point(120, 80));
                            added = Zone(editor);
                            Drag(view, new Point(60, 50), new Point(80, 70));
                            moved = Zone(editor);
                            Drag(view, new Point(140, 100), new Point(160, 130));
                            resized = Zone(editor);
                            ((Button)TestProgram.Field(editor, "cmdOK")).PerformClick();
                        };
                        program.InOptions(dialog =>
                        {
                            dialog.ActivateItem("pagestamper");
                            object page = dialog.PluginHolders.Single(holder => holder.Key == "pagestamper").PropertyPage;
                            editorTimer.Start();
                            ((Button)TestProgram.Field(page, "cmdEdit")).PerformClick();
                            dialog.cmdOK.PerformClick();
                        });
                    }
                }
                Assert.True(added.Width > 0.2f && added.Height > 0.1f);
                Assert.Equal(added.Size, moved.Size);
                Assert.True(moved.X > added.X && moved.Y > added.Y);
                Assert.Equal(moved.Location, resized.Location);
                Assert.True(resized.Width > moved.Width && resized.Height > moved.Height);
                using (TestProgram program = new TestProgram())
                {
                    dynamic settings = ((dynamic)program.Core.PlugInCollection["PageStamper"].ActivatedInstance).PlugInSettings;
                    Assert.Equal("form.pdf", (string)settings.TemplatePath);
                    dynamic stamp = ((System.Collections.IEnumerable)settings.StampFieldList).Cast<object>().Single();
                    Assert.Equal("Zone1", (string)stamp.Name);
                    Assert.Equal(resized, (RectangleF)stamp.AbsoluteCoordinates);
                }
            }
        }
    }
}
