using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Options
{
    /// <summary>
    /// The Options dialog (J9): a plug-in unticked in its list is disabled by Apply, which asks for the restart.
    /// </summary>
    public class OptionsDialogTests
    {
        [Fact]
        public void PlugInUntickedAndAppliedIsDisabledAndTheRestartIsAsked()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("AutoRotate", "Transparency");
                using (TestProgram program = new TestProgram())
                using (OptionsForm options = new OptionsForm(program.Core, false))
                {
                    options.Show();
                    Application.DoEvents();
                    var dialog = (Vallator.Gui.OptionsDialog.OptionsDialog)typeof(OptionsForm).GetField("optionsDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
                    var list = (ListView)typeof(Vallator.Gui.OptionsDialog.OptionsDialog).GetField("plugInListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    list.Items.Cast<ListViewItem>().Single(item => item.Text == "Transparency").Checked = false;
                    dialog.cmdApply.PerformClick();

                    Assert.Equal(new[] { "PlugIns/AutoRotate.xtm" }, program.Core.AppSettings.PlugInPaths.Select(path => path.Replace('\\', '/')));
                    Assert.True(program.MainFrame.IsRestarting);
                }
                using (TestProgram program = new TestProgram())
                {
                    Assert.True(program.Core.PlugInCollection.ContainsKey("AutoRotate"));
                    Assert.False(program.Core.PlugInCollection.ContainsKey("Transparency"));
                }
            }
        }
    }
}
