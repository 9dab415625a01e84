using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// The plug-in host (plug-ins loaded from the plug-ins folder, their settings per profile) and the
    /// document profiles, with the plug-ins 004 AutoRotate and 015 DocumentProfileSelector.
    /// </summary>
    public class PlugInHostTests
    {


        private static dynamic AutoRotate(TestProgram program)
        {
            return program.Core.PlugInCollection["AutoRotate"].ActivatedInstance;
        }

        [Fact]
        public void PlugInLoadsFromPlugInsFolderAndRotatesImportedPortraitPage()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoRotate"))
                {
                    ScanToPDFPlugIn plugIn = program.Core.PlugInCollection["AutoRotate"];
                    Assert.True(plugIn.Loaded);
                    Assert.Equal(ScanToPDFModule.ScanToPDFModuleID.PostprocessingModulePriority1, plugIn.Module.LicenseRequirementModuleIDs);
                    dynamic settings = AutoRotate(program).PlugInSettings;
                    settings.RotationAngle = 90;
                    settings.RotationMode = (dynamic)Enum.Parse(settings.RotationMode.GetType(), "RotatePortrait");

                    program.Core.ImportFileList(0, new[]
                    {
                        program.WriteImage("portrait.png", 60, 90, ImageFormat.Png),
                        program.WriteImage("landscape.png", 90, 60, ImageFormat.Png),
                    });

                    Size[] sizes = program.Core.CapturedPageCollection.Select(p => p.ReadBitmapFromFile().Size).ToArray();
                    Assert.Equal(new[] { new Size(90, 60), new Size(90, 60) }, sizes);
                }
            }
        }

        [Fact]
        public void SettingsSurviveSaveAndReloadPerProfile()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("AutoRotate"))
                {
                    string first = program.Core.DocumentProfile;
                    dynamic plugIn = AutoRotate(program);
                    plugIn.ChangeGlobalFlag(true);
                    dynamic settings = plugIn.PlugInSettings;
                    settings.RotationAngle = 270;
                    plugIn.SaveEditSettings(settings);
                    // Without the selector plug-in nobody writes a new profile's file: write it as the selector does.
                    File.WriteAllText(program.Core.DocumentProfiles.GetProfilePathFromName("Other"), "<Settings />");
                    program.Core.DocumentProfiles.Reload();

                    program.Core.DocumentProfile = "Other";
                    Assert.Equal(0, (int)AutoRotate(program).PlugInSettings.RotationAngle);
                    program.Core.DocumentProfile = first;
                    Assert.Equal(270, (int)AutoRotate(program).PlugInSettings.RotationAngle);
                }
                using (TestProgram program = new TestProgram())
                    Assert.Equal(270, (int)AutoRotate(program).PlugInSettings.RotationAngle);
            }
        }

        [Fact]
        public void ProfileIsCreatedCopiedRenamedAndDeleted()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("DocumentProfileSelector"))
                {
                    ScanToPDFCore core = program.Core;
                    DocumentProfiles profiles = core.DocumentProfiles;
                    string current = core.DocumentProfile;
                    // the selector's settings page, as the Options dialog shows it, follows the list
                    object page = ((dynamic)core.PlugInCollection["DocumentProfileSelector"].ActivatedInstance).PropertyPages[0];
                    var listView = (System.Windows.Forms.ListView)TestProgram.Field(page, "documentProfileListView");
                    Func<string[]> shown = () => listView.Items.Cast<System.Windows.Forms.ListViewItem>().Select(item => item.Text).ToArray();
                    Assert.True(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileCreate, new DocumentProfile(profiles.GetProfilePathFromName("Invoices"))), true));
                    Assert.True(File.Exists(profiles.GetProfilePathFromName("Invoices")));
                    Assert.Contains("Invoices", shown());

                    Assert.True(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileCopy, "Invoices", "Letters"), true));
                    Assert.True(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileRename, "Letters", "Mail"), true));
                    Assert.Contains("Mail", profiles.Names);
                    Assert.DoesNotContain("Letters", profiles.Names);
                    Assert.True(File.Exists(profiles.GetProfilePathFromName("Mail")));

                    core.DocumentProfile = "Mail";
                    Assert.Equal("Mail", core.DocumentProfile);
                    string stored;
                    Assert.True(core.LoadCurrentProfileValueFromFile(out stored));
                    Assert.Equal("Mail", stored);

                    core.DocumentProfile = current;
                    Assert.True(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileDelete, "Invoices"), true));
                    Assert.DoesNotContain("Invoices", profiles.Names);
                    Assert.DoesNotContain("Invoices", shown());
                    Assert.False(File.Exists(profiles.GetProfilePathFromName("Invoices")));
                }
                // At the next start the last profile used, or the one named on the command line, is current.
                using (TestProgram program = new TestProgram("/documentprofile=Mail"))
                    Assert.Equal("Mail", program.Core.DocumentProfile);
            }
        }

        [Fact]
        public void ExistingProfileNameAndCurrentProfileDeletionAreRefused()
        {
            using (TestProgram.KeepSettings())
            {
                using (TestProgram program = TestProgram.WithPlugIn("DocumentProfileSelector"))
                {
                    ScanToPDFCore core = program.Core;
                    string current = core.DocumentProfile;
                    int count = core.DocumentProfiles.List.Count;

                    Assert.False(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileCreate, current.ToUpperInvariant()), true));
                    Assert.False(core.ParameterManagement(null, new ParametersManagementEventArgs(core, EventTriggerId.DocumentProfileDelete, current), true));
                    core.DocumentProfile = "NoSuchProfile";

                    Assert.Equal(count, core.DocumentProfiles.List.Count);
                    Assert.Equal(current, core.DocumentProfile);
                }
            }
        }

        [Fact]
        public void FileThatIsNoPlugInIsNotLoaded()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = new TestProgram())
            {
                string path = Path.Combine(program.Folder, "Broken.xtm");
                File.WriteAllText(path, "not an assembly");
                program.Core.AppSettings.PlugInPaths = new[] { path }.ToList();

                ScanToPDFPlugIn plugIn = new ScanToPDFPlugIn(program.Core, path);

                Assert.False(plugIn.Loaded);
                Assert.IsType<BadImageFormatException>(plugIn.LoadError);
                program.Core.PlugInCollection.Clear();
                program.Core.LoadPlugIns();
                Assert.False(program.Core.PlugInCollection.ContainsKey("Broken"));
            }
        }
    }
}
