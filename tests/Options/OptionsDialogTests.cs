using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Options
{
    /// <summary>
    /// The Options dialog: OK applies the plug-in pages shown and the plug-ins unticked in the list, and asks for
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
                {
                    program.InOptions(dialog =>
                    {
                        dialog.ActivateItem("autorotate");
                        object page = dialog.PluginHolders.Single(holder => holder.Key == "autorotate").PropertyPage;
                        ((ComboBox)TestProgram.Field(page, "rotationAngleComboBox")).Text = "180";
                        var list = (ListView)TestProgram.Field(dialog, "plugInListView");
                        list.Items.Cast<ListViewItem>().Single(item => item.Text == "Transparency").Checked = false;
                        dialog.cmdOK.PerformClick();
                    });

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

        [Fact]
        public void OKOnTheSavePageKeepsEveryAppendChoice()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = new TestProgram())
            {
                program.InOptions(dialog =>
                {
                    dialog.ActivateItem("_Save");
                    dialog.cmdOK.PerformClick();
                });

                SaveOptionsDefinition saveOptions = program.Core.CoreSettings.CapturePreferences.SaveOptionsDefinition;
                Assert.All(new[] { AppendChoice.InsertAtStart, AppendChoice.InsertAtEnd, AppendChoice.InsertAfterPage, AppendChoice.OverWrite },
                    choice => Assert.True(saveOptions.IsAppendChoiceAvailable(choice)));
            }
        }

        [Fact]
        public void ThumbnailSizeAndCaptureButtonActionTakeEffectAtOK()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = new TestProgram())
            {
                program.InOptions(dialog =>
                {
                    dialog.ActivateItem("_UI");
                    object page = dialog.PluginHolders.Single(holder => holder.Key == "_UI").PropertyPage;
                    ((RadioButton)TestProgram.Field(page, "thumbnailExtraLargeRadioButton")).Checked = true;
                    ((ComboBox)TestProgram.Field(page, "defaultCaptureButtonListbox")).SelectedValue = ScanToPDFCommand.ImportSingleFile;
                    dialog.cmdOK.PerformClick();
                });

                Assert.Equal(240, program.MainFrame.capturedPagesThumbnailList.ItemHeight);
                Assert.Equal(ScanToPDFCommand.ImportSingleFile, ((ToolStripItem)TestProgram.Field(program.MainFrame, "tbCaptureButton")).Tag);
            }
        }

        [Fact]
        public void EveryPlugInPageShowsItsDescriptionInEnglish()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("DocumentIndexing");
                string[] descriptions = null;
                string indexForm = null;
                using (TestProgram program = new TestProgram())
                    program.InOptions(dialog =>
                    {
                        descriptions = dialog.PluginHolders.Where(holder => holder.ModuleType == ModuleType.Optional).Select(holder => holder.Description).ToArray();
                        dialog.ActivateItem("documentindexing");
                        object page = dialog.PluginHolders.Single(holder => holder.Key == "documentindexing").PropertyPage;
                        indexForm = ((GroupBox)TestProgram.Field(page, "docindexingConfigGroupBox")).Text;
                        dialog.cmdCancel.PerformClick();
                    });

                Assert.NotEmpty(descriptions);
                Assert.All(descriptions, description => Assert.DoesNotContain("Module.", description));
                Assert.Equal("Index form of the profile Default", indexForm);
            }
        }
    }
}
