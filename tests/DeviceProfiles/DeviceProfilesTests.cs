using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Vallator.Capture;
using Vallator.Twain;
using Xunit;

namespace ScanToPDF.Tests.DeviceProfiles
{
    /// <summary>
    /// Plug-in 011 DeviceProfiles: device-settings profiles chosen on the main window and given to the scanner
    /// at the start of a capture, the profile's settings dialog, the profile list of its settings page, the
    /// LoadDeviceProfile function, the devicesettings switches, the profile folders kept beside the document profiles.
    /// </summary>
    public class DeviceProfilesTests
    {
        private static string ProfilesFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName, "PlugIns", "DeviceProfiles"); }
        }

        /// <summary>
        /// Writes a device profile (A4, no device window) of the resolution and colour mode given in the folder given.
        /// </summary>
        private static string WriteProfile(string folder, string name, int resolution, TwPT pixelType)
        {
            CaptureDeviceSettings settings = new CaptureDeviceSettings { Resolution = resolution, PixelType = pixelType, ShowDeviceUI = false };
            string path = Path.Combine(folder, name + ".xml");
            Assert.True(settings.SaveToXMLFile(path));
            return path;
        }

        private static ComboBox ProfileCombo(TestProgram program)
        {
            Control frame = PlugIns.ProfileComboTests.Find(program.MainFrame, "settingsFrame");
            Assert.NotNull(frame);
            return (ComboBox)PlugIns.ProfileComboTests.Find(frame, "settingsComboBox");
        }

        private static void Choose(ComboBox combo, string name)
        {
            combo.SelectedIndex = combo.Items.Cast<System.Collections.Generic.KeyValuePair<string, string>>().ToList().FindIndex(p => p.Key == name);
        }

        /// <summary>
        /// Grey150 (150 dpi grey) and Colour300 (300 dpi colour) in the plug-in's folder; gives the path of the second.
        /// </summary>
        private static string WriteGreyAndColourProfiles()
        {
            WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
            return WriteProfile(ProfilesFolder, "Colour300", 300, TwPT.TWPT_RGB);
        }

        /// <summary>
        /// Scans one page from the virtual scanner and gives its resolution and whether it is grey.
        /// </summary>
        private static Tuple<int, bool> ScanOnePage(TestProgram program)
        {
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_FOLDER", null);
            Environment.SetEnvironmentVariable("SCANTOPDF_VIRTUAL_SCANNER_PAGES", "1");
            program.Core.SetCaptureSource(TWAINManager.Devices.Single(d => d.DisplayName == "Virtual Scanner"));
            int before = program.Core.CapturedPageCollection.Count;
            program.Core.QueueCommand(ScanToPDFCommand.ScanFromSelectedDevice);
            Assert.Equal(before + 1, program.Core.CapturedPageCollection.Count);
            using (Bitmap bitmap = program.Core.CapturedPageCollection[before].ReadBitmapFromFile())
                return Tuple.Create((int)Math.Round(bitmap.HorizontalResolution), Capture.ScanTests.IsGrey(bitmap));
        }

        [Fact]
        public void ProfileChosenOnTheMainWindowGoesToTheScanner()
        {
            using (TestProgram.KeepSettings())
            {
                WriteGreyAndColourProfiles();
                using (TestProgram program = TestProgram.WithPlugIn("DeviceProfiles"))
                {
                    ComboBox combo = ProfileCombo(program);
                    Assert.True(combo.Parent.Parent.Enabled);

                    Choose(combo, "Grey150");
                    Tuple<int, bool> grey = ScanOnePage(program);
                    Choose(combo, "Colour300");
                    Tuple<int, bool> colour = ScanOnePage(program);

                    Assert.Equal(Tuple.Create(150, true), grey);
                    Assert.Equal(Tuple.Create(300, false), colour);
                }
            }
        }

        [Fact]
        public void LoadDeviceProfileFunctionChoosesTheProfileAndTheVariableNamesIt()
        {
            using (TestProgram.KeepSettings())
            {
                string colour = WriteGreyAndColourProfiles();
                using (TestProgram program = TestProgram.WithPlugIn("DeviceProfiles"))
                {
                    Assert.True(program.Core.GetExpressionParser("LoadTwainProfile('" + colour + "')").TryParseScript());
                    string name;
                    Assert.True(program.Core.GetExpressionParser("{DeviceProfile}").TryParseExpression(out name));

                    Assert.Equal("Colour300", name);
                    Assert.Equal("Colour300", ProfileCombo(program).Text);
                    Assert.Equal(Tuple.Create(300, false), ScanOnePage(program));
                }
            }
        }

        /// <summary>
        /// The profile chosen is the one of the next start; the devicesettings switch chooses another, and the lock
        /// leaves the combo disabled.
        /// </summary>
        [Fact]
        public void ChosenProfileIsRememberedUnlessTheSwitchNamesAnother()
        {
            using (TestProgram.KeepSettings())
            {
                WriteGreyAndColourProfiles();
                using (TestProgram program = TestProgram.WithPlugIn("DeviceProfiles"))
                    Choose(ProfileCombo(program), "Colour300");
                using (TestProgram program = new TestProgram())
                {
                    Assert.Equal("Colour300", ProfileCombo(program).Text);
                    Assert.Equal(Tuple.Create(300, false), ScanOnePage(program));
                }
                using (TestProgram program = new TestProgram("/devicesettings=Grey150.xml", "/devicesettingslocked=1"))
                {
                    ComboBox combo = ProfileCombo(program);
                    Assert.Equal("Grey150", combo.Text);
                    Assert.False(combo.Parent.Parent.Enabled);
                    Assert.Equal(Tuple.Create(150, true), ScanOnePage(program));
                }
            }
        }

        /// <summary>
        /// Answers the dialog of the type named, once it shows and ready says it is, while the action runs.
        /// </summary>
        private static void Answer(string formType, Func<Form, bool> ready, Action<Form> answer, Action action)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                    if (dialog == null || !ready(dialog))
                        return;
                    timer.Stop();
                    answer(dialog);
                };
                timer.Start();
                action();
            }
        }

        [Fact]
        public void SettingsButtonSavesTheChosenProfilesDeviceSettings()
        {
            using (TestProgram.KeepSettings())
            {
                string grey = WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
                using (TestProgram program = TestProgram.WithPlugIn("DeviceProfiles"))
                {
                    program.Core.SetCaptureSource(TWAINManager.Devices.Single(d => d.DisplayName == "Virtual Scanner"));
                    Control frame = PlugIns.ProfileComboTests.Find(program.MainFrame, "settingsFrame");
                    // the main window is not shown, so its button is clicked through its handler
                    Action click = () => frame.GetType().GetMethod("CmdPropertiesButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(frame, new object[] { null, EventArgs.Empty });
                    Func<Form, ComboBox> resolution = f => (ComboBox)TestProgram.Field(TestProgram.Field(f, "twainSettingsUserControl"), "comboBoxResolution");
                    Answer("PlugInSettingsForm", f => resolution(f).Items.Count > 0, f =>
                    {
                        resolution(f).Text = "300";
                        ((Button)TestProgram.Field(f, "cmdOK")).PerformClick();
                    }, click);

                    CaptureDeviceSettings saved = new CaptureDeviceSettings();
                    Assert.True(saved.LoadFromXMLFile(grey));
                    Assert.Equal(300F, saved.Resolution);
                    Assert.Equal(300F, ((dynamic)program.Core.PlugInCollection["DeviceProfiles"].ActivatedInstance).PlugInSettings.Resolution);
                    Assert.Equal(300, ScanOnePage(program).Item1);
                }
            }
        }

        /// <summary>
        /// Runs an action of the settings page's profile list on the profile selected (none: null), giving the name
        /// asked for.
        /// </summary>
        private static void ListAction(Control selector, string action, string selected, string name)
        {
            ListView list = (ListView)selector.GetType().GetField("ProfileListView").GetValue(selector);
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == selected;
            Action run = () => selector.GetType().GetMethod(action, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(selector, new object[] { null, EventArgs.Empty });
            if (name == null)
                run();
            else
                Answer("InputBox", f => true, f =>
                {
                    ((TextBox)TestProgram.Field(f, "txtInputTextBox")).Text = name;
                    ((Button)TestProgram.Field(f, "cmdOK")).PerformClick();
                }, run);
        }

        /// <summary>
        /// Shows the plug-in's settings page in the form given, as the Options dialog does, and gives its profile list.
        /// </summary>
        private static Control OpenSettingsPage(TestProgram program, Form options)
        {
            dynamic page = ((dynamic)program.Core.PlugInCollection["DeviceProfiles"].ActivatedInstance).PropertyPages[0];
            options.Controls.Add((Control)page);
            options.Show();
            page.OnInit();
            return (Control)TestProgram.Field(page, "profileSelector");
        }

        [Fact]
        public void SettingsPageListCreatesCopiesRenamesAndDeletesProfiles()
        {
            using (TestProgram.KeepSettings())
            {
                WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
                using (TestProgram program = TestProgram.WithPlugIn("DeviceProfiles"))
                using (Form options = new Form())
                {
                    Control selector = OpenSettingsPage(program, options);

                    ListAction(selector, "AddProfile", null, "Office");
                    ListAction(selector, "CopyProfile", "Grey150", "Home");
                    ListAction(selector, "RenameProfile", "Home", "Remote");
                    ListAction(selector, "DeleteProfile", "Office", null);

                    Assert.Equal(new[] { "Grey150", "Remote" }, Directory.GetFiles(ProfilesFolder, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
                    CaptureDeviceSettings copy = new CaptureDeviceSettings();
                    Assert.True(copy.LoadFromXMLFile(Path.Combine(ProfilesFolder, "Remote.xml")));
                    Assert.Equal(Tuple.Create(150F, TwPT.TWPT_GRAY), Tuple.Create(copy.Resolution, copy.PixelType));
                    Assert.Equal(new[] { "Grey150", "Remote" }, ProfileCombo(program).Items.Cast<System.Collections.Generic.KeyValuePair<string, string>>().Select(p => p.Key).OrderBy(n => n));
                }
            }
        }

        /// <summary>
        /// With the document profile selector, the profiles are those of the document profile's folder from the start.
        /// </summary>
        [Fact]
        public void DocumentProfilesDeviceProfileIsUsedFromTheStart()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("DocumentProfileSelector", "DeviceProfiles");
                WriteProfile(Directory.CreateDirectory(Path.Combine(ProfilesFolder, DocumentProfiles.DefaultProfileName)).FullName, "Grey150", 150, TwPT.TWPT_GRAY);
                using (TestProgram program = new TestProgram())
                    Choose(ProfileCombo(program), "Grey150");
                using (TestProgram program = new TestProgram())
                    Assert.Equal(Tuple.Create(150, true), ScanOnePage(program));
            }
        }

        [Fact]
        public void DeviceProfileFoldersFollowTheDocumentProfiles()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("DocumentProfileSelector", "DeviceProfiles");
                using (TestProgram program = new TestProgram())
                using (Form options = new Form())
                {
                    ScanToPDFCore core = program.Core;
                    Func<string, string> folder = name => Path.Combine(ProfilesFolder, name);
                    Func<EventTriggerId, string, string, bool> manage = (action, profile, destination) =>
                        core.ParameterManagement(null, new ParametersManagementEventArgs(core, action, profile, destination), true);
                    Assert.True(manage(EventTriggerId.DocumentProfileCreate, "Invoices", null));
                    Assert.True(manage(EventTriggerId.DocumentProfileCreate, "Letters", null));
                    Assert.True(Directory.Exists(folder("Invoices")) && Directory.Exists(folder("Letters")));
                    WriteProfile(folder("Invoices"), "Grey150", 150, TwPT.TWPT_GRAY);
                    core.DocumentProfile = "Invoices";

                    ListAction(OpenSettingsPage(program, options), "CopyToExternalProfile", "Grey150", "Letters");
                    Assert.True(File.Exists(Path.Combine(folder("Letters"), "Grey150.xml")));

                    Assert.True(manage(EventTriggerId.DocumentProfileCopy, "Invoices", "Archive"));
                    Assert.True(File.Exists(Path.Combine(folder("Archive"), "Grey150.xml")));
                    Assert.True(manage(EventTriggerId.DocumentProfileRename, "Letters", "Post"));
                    Assert.True(File.Exists(Path.Combine(folder("Post"), "Grey150.xml")) && !Directory.Exists(folder("Letters")));
                    Assert.True(manage(EventTriggerId.DocumentProfileDelete, "Archive", null));
                    Assert.False(Directory.Exists(folder("Archive")));
                }
            }
        }
    }
}
