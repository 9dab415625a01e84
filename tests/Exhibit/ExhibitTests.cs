using System;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.Exhibit
{
    /// <summary>
    /// The plug-in 018 Exhibit: the exhibit panel and its prompt before each save, the counters kept per job.
    /// </summary>
    public class ExhibitTests
    {
        private const string Format = "<FileNameFormat><Name>Exhibit</Name><Syntax>{Prefix}{Counter1}{Suffix}</Syntax></FileNameFormat>";

        private static dynamic PlugIn(TestProgram program)
        {
            return program.Core.PlugInCollection["Exhibit"].ActivatedInstance;
        }

        /// <summary>Sets the plug-in's settings as the settings page writes them, and saves them.</summary>
        private static void Configure(TestProgram program, string attributes, string formats = Format)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<Exhibit " + attributes + ">" + formats + "</Exhibit>");
            dynamic plugIn = PlugIn(program);
            dynamic settings = plugIn.PlugInSettings;
            settings.ImportFromXmlElement(xml, xml.DocumentElement);
            plugIn.SaveEditSettings(settings);
        }

        /// <summary>Empties the panel's fields (kept in the application data from earlier runs) and sets the counters to 1.</summary>
        private static void ClearPanel(TestProgram program)
        {
            Control panel = Panel(program);
            foreach (string name in new[] { "jobReferenceTextBox", "prefixTextBox", "suffixTextBox" })
                SetText(panel, name, string.Empty);
            foreach (int index in new[] { 1, 2 })
                ((NumericUpDown)panel.Controls.Find("counter" + index + "numericUpDown", true).Single()).Value = 1;
            ((RadioButton)panel.Controls.Find("increment1RadioButton", true).Single()).Checked = true;
        }

        /// <summary>The exhibit panel of the main window (or of the dialog given).</summary>
        private static Control Panel(TestProgram program, Form dialog = null)
        {
            return dialog != null ? dialog.Controls.Find("exhibitEdit", true).Single() : (Control)TestProgram.Field((object)PlugIn(program), "exhibitEditUI");
        }

        private static void SetText(Control panel, string name, string text)
        {
            panel.Controls.Find(name, true).Single().Text = text;
        }

        private static decimal Counter(Control panel, int index)
        {
            return ((NumericUpDown)panel.Controls.Find("counter" + index + "numericUpDown", true).Single()).Value;
        }

        /// <summary>The saved documents are named by the exhibit name, in the folder "out" of the test's folder.</summary>
        private static string OutputFolder(TestProgram program)
        {
            string folder = Path.Combine(program.Folder, "out");
            Directory.CreateDirectory(folder);
            program.Core.plugInGetOutputPath += (s, e) =>
            {
                string name;
                Assert.True(program.Core.ExpandVariableExpression("{FormatExhibitName()}", out name));
                e.Document.OutputFilePath = Path.Combine(folder, name + ".pdf");
                e.JobDoneByPlugIn = true;
            };
            return folder;
        }

        /// <summary>Saves a batch of one page, the exhibit dialog answered by answer when it is shown; the PDFs of the folder.</summary>
        private static string[] SavePage(TestProgram program, string folder, Action<Form> answer = null)
        {
            program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 96, 128, ImageFormat.Png) });
            bool shown = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ExhibitForm" && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    shown = true;
                    answer(dialog);
                };
                if (answer != null)
                    timer.Start();
                program.Core.Save(ScanToPDFCommand.Save);
            }
            Assert.Equal(answer != null, shown);
            return Directory.GetFiles(folder, "*.pdf").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        private static void Answer(Form dialog, string prefix, string button)
        {
            SetText(Panel(null, dialog), "prefixTextBox", prefix);
            ((Button)TestProgram.Field(dialog, button)).PerformClick();
        }

        [Fact]
        public void ThePromptComesBeforeEachSaveTheCounterGoesUpAndCancelWritesNothing()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("Exhibit"))
            {
                Configure(program, "promptforeachdocument='True'");
                ClearPanel(program);
                string folder = OutputFolder(program);

                Assert.Equal(new[] { "A1.pdf" }, SavePage(program, folder, d => Answer(d, "A", "cmdOK")));
                Assert.Equal(new[] { "A1.pdf", "A2.pdf" }, SavePage(program, folder, d => Answer(d, "A", "cmdOK")));
                Assert.Equal(new[] { "A1.pdf", "A2.pdf" }, SavePage(program, folder, d => Answer(d, "Z", "cmdCancel")));

                // the values typed in the cancelled dialog are not kept, the counter stands
                Control panel = Panel(program);
                Assert.Equal("A", panel.Controls.Find("prefixTextBox", true).Single().Text);
                Assert.Equal(3, Counter(panel, 1));
            }
        }

        [Fact]
        public void TheValuesAreKeptAcrossStartsAndTheBatchGoesIntoTheJobArchive()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("Exhibit"))
                {
                    Configure(program, "promptforeachdocument='False' saveintoarchive='True'");
                    ClearPanel(program);
                    string folder = OutputFolder(program);
                    SetText(Panel(program), "jobReferenceTextBox", "J7");
                    SetText(Panel(program), "prefixTextBox", "E");
                    SavePage(program, folder);
                    Assert.Equal(new[] { "E1.pdf", "E2.pdf" }, SavePage(program, folder));

                    // each save batch is added to <job>.zip beside the output folder
                    using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(program.Folder, "J7.zip")))
                        Assert.Equal(new[] { "E1.pdf", "E2.pdf" }, zip.Entries.Select(z => z.Name).OrderBy(n => n).ToArray());
                }
                using (TestProgram program = new TestProgram())
                {
                    Control panel = Panel(program);
                    Assert.Equal("J7", panel.Controls.Find("jobReferenceTextBox", true).Single().Text);
                    Assert.Equal("E", panel.Controls.Find("prefixTextBox", true).Single().Text);
                    Assert.Equal(3, Counter(panel, 1));
                }
            }
        }

        [Fact]
        public void TheSecondCounterCountsWhenChosenAndTheAutomaticResetStartsBothAgain()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("Exhibit"))
            {
                Configure(program, "promptforeachdocument='False' counter2visible='True' autocounterreset='False'",
                    "<FileNameFormat><Name>Two</Name><Syntax>{Prefix}{AlphaCounter1}-{Counter2}</Syntax></FileNameFormat>");
                ClearPanel(program);
                string folder = OutputFolder(program);
                Control panel = Panel(program);
                ((NumericUpDown)panel.Controls.Find("counter1numericUpDown", true).Single()).Value = 28;
                ((RadioButton)panel.Controls.Find("increment2RadioButton", true).Single()).Checked = true;

                Assert.Equal(new[] { "AB-1.pdf" }, SavePage(program, folder));
                Assert.Equal(28, Counter(panel, 1));
                Assert.Equal(2, Counter(panel, 2));

                string value;
                Assert.True(program.Core.ExpandVariableExpression("{Counter1}/{Counter2}", out value));
                Assert.Equal("28/2", value);

                Configure(program, "promptforeachdocument='False' counter2visible='True' autocounterreset='True'",
                    "<FileNameFormat><Name>Two</Name><Syntax>{Prefix}{AlphaCounter1}-{Counter2}</Syntax></FileNameFormat>");
                Assert.Equal(new[] { "AB-1.pdf", "AB-2.pdf" }, SavePage(program, folder));
                Assert.Equal(1, Counter(panel, 1));
                Assert.Equal(1, Counter(panel, 2));
            }
        }

        [Fact]
        public void TheSettingsPageAndTheMenuItemSwitchThePrompt()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("Exhibit"))
            {
                Configure(program, "promptforeachdocument='True'");
                ClearPanel(program);
                dynamic plugIn = PlugIn(program);
                using (UserControl page = (UserControl)((object[])plugIn.PropertyPages)[0])
                {
                    ((IPropertyPage)page).OnInit();
                    CheckBox prompt = (CheckBox)TestProgram.Field(page, "promptForEachDocumentCheckBox");
                    Assert.True(prompt.Checked);
                    prompt.Checked = false;
                    ((IPropertyPage)page).OnApply();
                }
                Assert.False((bool)plugIn.PlugInSettings.PromptForEachDocument);
                Assert.Equal(new[] { "1.pdf" }, SavePage(program, OutputFolder(program)));

                // the Prompt On/Off menu item is on the main window's menu bar
                MenuStrip menu = (MenuStrip)program.MainFrame.GetUIElement(UIElement.MainMenuBar);
                ToolStripMenuItem item = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Exhibit prompt");
                ToolStripMenuItem on = (ToolStripMenuItem)item.DropDownItems[0];
                Assert.False(on.Checked);
                on.PerformClick();
                Assert.True(on.Checked);
                Assert.True((bool)plugIn.PlugInSettings.PromptForEachDocument);
            }
        }
    }
}
