using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// The profile combo that plug-in 015 puts on the main window when the window raises plugInBuildUI.
    /// </summary>
    public class ProfileComboTests
    {
        internal static Control Find(Control parent, string name)
        {
            foreach (Control child in parent.Controls)
            {
                Control found = child.Name == name ? child : Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void ComboOnMainWindowSwitchesTheProfile()
        {
            string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName);
            string user = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ScanToPDFCore.ProductName);
            using (new SettingsSnapshot(common, user))
            {
                using (TestProgram setup = new TestProgram())
                {
                    setup.Core.AppSettings.PlugInPaths = new[] { Path.Combine("PlugIns", "DocumentProfileSelector.xtm") }.ToList();
                    setup.Core.SaveSettings();
                }
                using (TestProgram setup = new TestProgram())
                {
                    ScanToPDFCore core = setup.Core;
                    foreach (string name in new[] { "Invoices", "Letters" })
                        if (!core.DocumentProfiles.Exists(name))
                            Assert.True(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileCreate, new DocumentProfile(core.DocumentProfiles.GetProfilePathFromName(name))), true));
                    core.DocumentProfile = "Invoices";
                }
                using (TestProgram program = new TestProgram())
                {
                    Assert.Equal("Invoices", program.Core.DocumentProfile);
                    ComboBox combo = Find(program.MainFrame, "settingsComboBox") as ComboBox;
                    Assert.NotNull(combo);
                    Assert.Equal("Invoices", ((DocumentProfile)combo.SelectedItem).Name);

                    combo.SelectedIndex = combo.Items.Cast<DocumentProfile>().ToList().FindIndex(p => p.Name == "Letters");

                    Assert.Equal("Letters", program.Core.DocumentProfile);
                }
            }
        }
    }
}
