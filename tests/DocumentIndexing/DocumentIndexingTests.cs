using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.DocumentIndexing
{
    /// <summary>
    /// Plug-in 013 DocumentIndexing with its designer library 014: the index-field dialog before the save, its
    /// list filled from the MariaDB table of tests/DocumentIndexing/Data/indexing.sql through ODBC.
    /// </summary>
    public class DocumentIndexingTests
    {
        // as the designer writes a definition file, with the ODBC string of its data source form
        private const string Definition = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Indexing>
  <Window caption=""Index"" windowmode=""HorizontalResizing"" displaymode=""ShowForEachDocument"" />
  <Fields>
    <Client Type=""TextBox"" Name=""Client"" Prompt=""Client"" Mandatory=""True"" includeinpdfmetadata=""True"" />
    <Department Type=""DropDownList"" Name=""Department"" Prompt=""Department"" includeinpdfmetadata=""True"">
      <SQL>
        <SQLConnectionString>Driver={MariaDB Unicode};Server=127.0.0.1;Database=scantopdf_indexing;Uid=scantopdf;Pwd=scantopdf;</SQLConnectionString>
        <SQLStatement>select code, name from departments order by name</SQLStatement>
        <SQLQueryMode>load</SQLQueryMode>
        <TextField>name</TextField>
        <ValueField>code</ValueField>
      </SQL>
    </Department>
  </Fields>
</Indexing>";

        /// <summary>
        /// Saves one page while the dialog is answered by answer (called once the dialog is shown).
        /// </summary>
        private static bool SaveWithDialog(TestProgram program, string path, Action<Form> answer)
        {
            program.Core.plugInGetOutputPath += (s, e) => { e.Document.OutputFilePath = path; e.JobDoneByPlugIn = true; };
            program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 192, 288, ImageFormat.Png) });
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DocumentIndexingDialog" && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    answer(dialog);
                };
                timer.Start();
                return program.Core.Save(ScanToPDFCommand.Save);
            }
        }

        private static void WithDefinition(Action<TestProgram> test)
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("DocumentIndexing");
                using (TestProgram setup = new TestProgram())
                {
                    dynamic plugIn = setup.Core.PlugInCollection["DocumentIndexing"].ActivatedInstance;
                    Directory.CreateDirectory((string)plugIn.PlugInDataFolder);
                    File.WriteAllText(Path.Combine((string)plugIn.PlugInDataFolder, "Default.xml"), Definition);
                }
                using (TestProgram program = new TestProgram())
                    test(program);
            }
        }

        [Fact]
        public void EnteredValuesAndTheDatabaseListChoiceReachTheDocumentInformation()
        {
            WithDefinition(program =>
            {
                string path = Path.Combine(program.Folder, "indexed.pdf");
                string[] listed = null;
                Assert.True(SaveWithDialog(program, path, dialog =>
                {
                    ComboBox department = (ComboBox)dialog.Controls.Find("Department", true).Single();
                    listed = department.Items.Cast<object>().Select(department.GetItemText).ToArray();
                    department.SelectedIndex = Array.IndexOf(listed, "Legal");
                    dialog.Controls.Find("Client", true).Single().Text = "ACME";
                    ((Button)TestProgram.Field(dialog, "cmdOK")).PerformClick();
                }));

                Assert.Equal(new[] { "Accounts", "Human resources", "Legal", "Sales" }, listed);
                using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                {
                    Assert.Equal("ACME", pdf.Info.Elements.GetString("/Client"));
                    Assert.Equal("LEG", pdf.Info.Elements.GetString("/Department"));
                }
            });
        }

        [Fact]
        public void AnEmptyMandatoryFieldRefusesOKAndCancelStopsTheSave()
        {
            WithDefinition(program =>
            {
                string path = Path.Combine(program.Folder, "refused.pdf");
                bool stayedOpen = false;
                Assert.False(SaveWithDialog(program, path, dialog =>
                {
                    ((Button)TestProgram.Field(dialog, "cmdOK")).PerformClick();
                    stayedOpen = dialog.Visible;
                    ((Button)TestProgram.Field(dialog, "cmdCancel")).PerformClick();
                }));

                Assert.True(stayedOpen);
                Assert.False(File.Exists(path));
                Assert.Single(program.Core.CapturedPageCollection);
            });
        }
    }
}
