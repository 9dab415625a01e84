using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Tests.PlugIns;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Settings
{
    /// <summary>
    /// The settings exported to a zip come back when the zip is restored.
    /// </summary>
    public class SettingsZipTests
    {
        [Fact]
        public void RestoredZipBringsBackTheExportedSettings()
        {
            using (TestProgram program = new TestProgram())
            using (new SettingsSnapshot(program.Core.ScanToPDFCommonApplicationDataFolder, program.Core.ScanToPDFUserApplicationDataFolder))
            {
                program.Core.AppSettings.CoreSettingsContextIsGlobal = true;
                program.Core.CoreSettings.PDFPreferences.author = "Exported author";
                program.Core.SaveSettings();
                string zip = Path.Combine(program.Folder, "settings.zip");
                ZippedSettingsHelper helper = new ZippedSettingsHelper(program.Core, null);
                helper.ZipSettings(program.Core.ScanToPDFCommonApplicationDataFolder, zip);

                program.Core.CoreSettings.PDFPreferences.author = "Changed author";
                program.Core.SaveSettings();
                Assert.True(helper.RestoreStoreZipFile(zip, false, true, false));

                program.Core.LoadCoreSettingsFromFile();
                Assert.Equal("Exported author", program.Core.CoreSettings.PDFPreferences.author);
                Assert.True(File.Exists(zip));
            }
        }

        [Fact]
        public void SettingsRestoredFromTheVaultAreTheOnesInForceShownAndKeptAtOK()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = new TestProgram())
            {
                program.Core.CoreSettings.PDFPreferences.title = "Alpha";
                string shown = null;
                program.InOptions(dialog =>
                {
                    object vaultPage = dialog.PluginHolders.Single(holder => holder.Key == "_SettingsVault").PropertyPage;
                    object pdfPage = dialog.PluginHolders.Single(holder => holder.Key == "_PDF").PropertyPage;
                    dialog.ActivateItem("_SettingsVault");
                    ((TextBox)TestProgram.Field(vaultPage, "nameTextBox")).Text = "first";
                    ((Button)TestProgram.Field(vaultPage, "cmdStore")).PerformClick();
                    dialog.ActivateItem("_PDF");
                    ((Control)TestProgram.Field(pdfPage, "titleTextBox")).Text = "Beta";
                    dialog.cmdApply.PerformClick();

                    dialog.ActivateItem("_SettingsVault");
                    ((Button)TestProgram.Field(vaultPage, "cmdRestore")).PerformClick();
                    // the restore runs in the background: its end is waited for a while
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (program.Core.CoreSettings.PDFPreferences.title != "Alpha" && DateTime.Now < end)
                        Application.DoEvents();
                    dialog.ActivateItem("_PDF");
                    shown = ((Control)TestProgram.Field(pdfPage, "titleTextBox")).Text;
                    dialog.cmdOK.PerformClick();
                });

                Assert.Equal("Alpha", shown);
                Assert.Equal("Alpha", program.Core.CoreSettings.PDFPreferences.title);
                Assert.Contains("Alpha", File.ReadAllText(program.Core.CoreSettingsFilePath));
            }
        }
    }
}
