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
    /// Plug-in 011 DeviceProfiles (J27): device-settings profiles chosen on the main window and given to the scanner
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
                WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
                WriteProfile(ProfilesFolder, "Colour300", 300, TwPT.TWPT_RGB);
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
                WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
                string colour = WriteProfile(ProfilesFolder, "Colour300", 300, TwPT.TWPT_RGB);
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
                WriteProfile(ProfilesFolder, "Grey150", 150, TwPT.TWPT_GRAY);
                string colour = WriteProfile(ProfilesFolder, "Colour300", 300, TwPT.TWPT_RGB);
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
    }
}
