using System.Linq;
using System.Windows.Forms;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Options
{
    /// <summary>
    /// The Options dialog (J9): OK applies the plug-in pages shown and the plug-ins unticked in the list, and asks for
    /// the restart that the change needs.
    /// </summary>
    public class OptionsDialogTests
    {
        [Fact]
        public void OKSavesTheEditedPageAndDisablesAnUntickedPlugInThenAsksForTheRestart()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("AutoRotate", "Transparency");
                using (TestProgram program = new TestProgram())
                using (OptionsForm options = new OptionsForm(program.Core, false))
                using (Timer timer = new Timer { Interval = 100 })
                {
                    var dialog = (Vallator.Gui.OptionsDialog.OptionsDialog)TestProgram.Field(options, "optionsDialog");
                    timer.Tick += (sender, e) =>
                    {
                        if ((bool)TestProgram.Field(dialog, "isLoading"))
                            return;
                        timer.Stop();
                        dialog.ActivateItem("autorotate");
                        object page = dialog.PluginHolders.Single(holder => holder.Key == "autorotate").PropertyPage;
                        ((ComboBox)TestProgram.Field(page, "rotationAngleComboBox")).Text = "180";
                        var list = (ListView)TestProgram.Field(dialog, "plugInListView");
                        list.Items.Cast<ListViewItem>().Single(item => item.Text == "Transparency").Checked = false;
                        dialog.cmdOK.PerformClick();
                    };
                    timer.Start();
                    options.ShowDialog();

                    Assert.Equal(new[] { "PlugIns/AutoRotate.xtm" }, program.Core.AppSettings.PlugInPaths.Select(path => path.Replace('\\', '/')));
                    Assert.True(program.MainFrame.IsRestarting);
                }
                using (TestProgram program = new TestProgram())
                {
                    Assert.Equal(180, (int)((dynamic)program.Core.PlugInCollection["AutoRotate"].ActivatedInstance).PlugInSettings.RotationAngle);
                    Assert.False(program.Core.PlugInCollection.ContainsKey("Transparency"));
                }
            }
        }
    }
}
