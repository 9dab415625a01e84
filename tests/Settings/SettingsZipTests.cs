using System.IO;
using ScanToPDF.Tests.PlugIns;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.Settings
{
    /// <summary>
    /// J11: the settings exported to a zip come back when the zip is restored.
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
    }
}
