using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using LicenceServer;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.Tests.PlugIns;
using ScanToPDF.UI;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace ScanToPDF.Tests.Licence
{
    /// <summary>
    /// The unregistered trial (days from the first run, expiry), the Activation page refusing keys, the modules
    /// plug-ins request, and the floating licence plug-in asking the licence server stand-in.
    /// </summary>
    public class LicenceTests
    {
        private static readonly string CommonFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ScanToPDFCore.ProductName);
        private static readonly string UserFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ScanToPDFCore.ProductName);
        private static readonly string GlobalLicence = Path.Combine(CommonFolder, ScanToPDFCore.ProductName + ".lic");
        private static readonly string LocalLicence = Path.Combine(UserFolder, ScanToPDFCore.ProductName + ".lic");

        /// <summary>Keeps the settings folders; the global licence file gets the text given (none: no file), the user's none.</summary>
        private static SettingsSnapshot WithLicenceFile(string text)
        {
            SettingsSnapshot snapshot = new SettingsSnapshot(CommonFolder, UserFolder);
            File.Delete(LocalLicence);
            File.Delete(GlobalLicence);
            if (text != null)
            {
                Directory.CreateDirectory(CommonFolder);
                File.WriteAllText(GlobalLicence, text);
            }
            return snapshot;
        }

        private static string LicenceFileInstalledDaysAgo(int days)
        {
            return "<Licence serialNo=\"1234-5678-9012-3456\" installDate=\""
                + DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\" />";
        }

        /// <summary>Runs the action while a timer answers the modal windows it opens; returns the texts of the message boxes.</summary>
        private static List<string> AnswerDialogs(Action action, Func<Form, bool> answer)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (answer(form))
                            continue;
                        if (form.GetType().FullName.Contains("MessageBox"))
                        {
                            texts.AddRange(form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).Where(t => t != null));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void FreshInstallIsATrialWithTheDaysSetAndWarnsOfThem()
        {
            using (WithLicenceFile(null))
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFCore core = program.Core;
                Assert.Equal(ScanToPDFEdition.ScanToPDFUnregisteredTrial, core.Edition);
                Assert.Equal(DateTime.Today, core.InstallDate);
                Assert.Equal(ScanToPDFLicence.TrialPeriodDays, core.ScanToPDFLicence.DaysRemaining);
                Assert.False(core.ScanToPDFLicence.IsInvalid);
                Assert.True(core.IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID.OCR));
                Assert.Equal(core.Localiser.ResourceString("Licence.Temp.Warning.Text", ScanToPDFLicence.TrialPeriodDays), program.MainFrame.GetActivationWarning());
                Assert.Contains("serialNo=\"" + core.ActivationEventArgs.SerialNo + "\"", File.ReadAllText(core.GlobalLicenceFilePath));
            }
        }

        [Fact]
        public void InstallDatePastTheTrialHasExpired()
        {
            using (WithLicenceFile(LicenceFileInstalledDaysAgo(ScanToPDFLicence.TrialPeriodDays + 1)))
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFCore core = program.Core;
                Assert.Equal("1234-5678-9012-3456", core.ActivationEventArgs.SerialNo);
                Assert.Equal(0, core.ScanToPDFLicence.DaysRemaining);
                Assert.True(core.ScanToPDFLicence.IsInvalid);
                Assert.False(core.IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID.OCR));
                Assert.Equal(core.Localiser.ResourceString("Licence.Invalid.Warning.Text"), program.MainFrame.GetActivationWarning());
            }
        }

        [Theory]
        [InlineData(0, ScanToPDFLicence.TrialPeriodDays)]
        [InlineData(ScanToPDFLicence.TrialPeriodDays - 1, 1)]
        [InlineData(ScanToPDFLicence.TrialPeriodDays, 0)]
        [InlineData(1000, 0)]
        public void TrialDaysCountFromTheFirstRun(int daysAgo, int remaining)
        {
            ScanToPDFLicence licence = new ScanToPDFLicence("1234-5678-9012-3456", DateTime.Today.AddDays(-daysAgo));
            Assert.Equal(remaining, licence.DaysRemaining);
            Assert.Equal(remaining == 0, licence.DoesNotContainAPermanentValidLicenceNorAValidTemporaryOne);
        }

        [Fact]
        public void LicenceFileThatCannotBeReadGivesAnExpiredTrialAndIsKept()
        {
            using (WithLicenceFile("not a licence"))
            using (TestProgram program = new TestProgram())
            {
                Assert.Equal(0, program.Core.ScanToPDFLicence.DaysRemaining);
                Assert.True(program.Core.ScanToPDFLicence.IsInvalid);
                Assert.False(program.Core.ActivationEventArgs.FixedSerialNo);
                Assert.Equal("not a licence", File.ReadAllText(GlobalLicence));
            }
        }

        [Theory]
        [InlineData("ABCD-EFGH-1234-5678")]
        [InlineData("")]
        public void KeyGivenOnTheActivationPageIsRefused(string key)
        {
            using (WithLicenceFile(null))
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFCore core = program.Core;
                string serial = core.ActivationEventArgs.SerialNo;
                List<string> messages;
                core.Silent = false;
                using (OptionsForm options = new OptionsForm(core, false))
                {
                    PageActivation page = (PageActivation)TestProgram.Field(options, "pageActivation");
                    ToolStripMenuItem addManually = (ToolStripMenuItem)TestProgram.Field(page, "menuAddManually");
                    messages = AnswerDialogs(() => addManually.PerformClick(), form =>
                    {
                        if (!(form is ActivationDialog))
                            return false;
                        ((TextBox)TestProgram.Field(form, "activationNoTextBox")).Text = key;
                        ((Button)TestProgram.Field(form, "cmdOK")).PerformClick();
                        return true;
                    });
                    page.OnApply();
                }
                core.Silent = true;
                Assert.Contains(core.Localiser.ResourceString("Activation.NoLicence.Error", serial), messages);
                Assert.Empty(core.ScanToPDFLicence.DisplayActivationModules);
                Assert.Equal(ScanToPDFEdition.ScanToPDFUnregisteredTrial, core.Edition);
                Assert.DoesNotContain("<Activation", File.ReadAllText(core.GlobalLicenceFilePath));
            }
        }

        [Fact]
        public void ModuleRequestedByAPlugInIsLicensedByTheTrialOnlyWhileItLasts()
        {
            using (TestProgram.KeepSettings())
            foreach (int daysAgo in new[] { 0, ScanToPDFLicence.TrialPeriodDays })
            {
                TestProgram.EnablePlugIns();
                using (WithLicenceFile(LicenceFileInstalledDaysAgo(daysAgo)))
                using (TestProgram program = new TestProgram())
                {
                    ScanToPDFCore core = program.Core;
                    ModuleEventArgs module = new ModuleEventArgs(core) { Name = "Barcode recognition", Id = "BarcodeRecognition", AssemblyFilePath = "BarcodeRecognition.xtm", LicenseRequirementModuleIDs = ScanToPDFModule.ScanToPDFModuleID.BarcodeRecognition };
                    core.ScanToPDFLicence.RegisterModule(module);
                    Assert.True(core.ActivationEventArgs.ModulesToLicense.HasFlag(ScanToPDFModule.ScanToPDFModuleID.BarcodeRecognition));
                    bool inTrial = daysAgo < ScanToPDFLicence.TrialPeriodDays;
                    Assert.Equal(inTrial, core.IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID.BarcodeRecognition));
                    Assert.Equal(inTrial ? new string[0] : new[] { "Barcode recognition" }, core.ScanToPDFLicence.GetUnlicensedModuleNames());
                }
            }
        }

        /// <summary>Saves one white page to a PDF; the dark pixels of the page image written.</summary>
        private static int DarkPixelsOfSavedWhitePage(TestProgram program)
        {
            string page = program.WriteImage("white.png", 600, 600, ImageFormat.Png, 0);
            string pdfPath = program.OutputTo("out.pdf");
            program.Core.CoreSettings.CapturePreferences.JpegQuality = -1;
            program.Core.ImportFileList(0, new[] { page });
            program.Core.QueueCommand(ScanToPDFCommand.Save);
            using (PdfDocument pdf = PdfDocument.Open(pdfPath))
            {
                byte[] png;
                Assert.True(pdf.GetPage(1).GetImages().Single().TryGetPng(out png));
                using (Bitmap bitmap = new Bitmap(new MemoryStream(png)))
                {
                    int dark = 0;
                    for (int y = 0; y < bitmap.Height; y += 2)
                        for (int x = 0; x < bitmap.Width; x += 2)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                                dark++;
                    return dark;
                }
            }
        }

        [Fact]
        public void OutputCarriesTheProductStampOnlyOnceTheTrialIsOver()
        {
            using (WithLicenceFile(LicenceFileInstalledDaysAgo(40)))
            using (TestProgram program = new TestProgram())
                Assert.True(DarkPixelsOfSavedWhitePage(program) > 100);
            using (WithLicenceFile(LicenceFileInstalledDaysAgo(10)))
            using (TestProgram program = new TestProgram())
                Assert.Equal(0, DarkPixelsOfSavedWhitePage(program));
        }

        [Fact]
        public void RandomSerialKeepsTheFirstRunDateOfTheLicenceFile()
        {
            using (WithLicenceFile(null))
            {
                string serial;
                using (TestProgram program = new TestProgram("/randomserial"))
                {
                    serial = program.Core.ActivationEventArgs.SerialNo;
                    Assert.False(program.Core.ActivationEventArgs.FixedSerialNo);
                }
                Assert.Contains("installDate=\"" + DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\"", File.ReadAllText(GlobalLicence));
                File.WriteAllText(GlobalLicence, LicenceFileInstalledDaysAgo(40));
                using (TestProgram program = new TestProgram("/randomserial"))
                {
                    Assert.NotEqual(serial, program.Core.ActivationEventArgs.SerialNo);
                    Assert.Equal(DateTime.Today.AddDays(-40), program.Core.InstallDate);
                    Assert.True(program.Core.ScanToPDFLicence.IsInvalid);
                }
            }
        }

        [Fact]
        public void ExitUnloadsThePlugInsAndRemovesTheBatchFolder()
        {
            using (TestProgram.KeepSettings())
            {
                TestProgram.EnablePlugIns("AutoRotate");
                TestProgram program = new TestProgram();
                object autoRotate = program.Core.PlugInCollection["AutoRotate"].ActivatedInstance;
                Func<bool> subscribed = () => ((Delegate)typeof(ScanToPDFCore).GetField("plugInFileCapture", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(program.Core) ?? (Action)(() => { })).GetInvocationList().Any(d => d.Target == autoRotate);
                program.Core.ImportFileList(0, new[] { program.WriteImage("page.png", 100, 100, ImageFormat.Png) });
                Assert.True(Directory.Exists(program.Core.BatchFolder));
                Assert.True(subscribed());

                program.Dispose();

                Assert.False(subscribed());
                Assert.Empty(program.Core.PlugInCollection);
                Assert.False(Directory.Exists(program.Core.BatchFolder));
            }
        }

        /// <summary>
        /// The floating licence plug-in as an optional module, set to ask this machine's licence server; one folder for
        /// every test, as the assembly stays loaded from the first path it was loaded from.
        /// </summary>
        private static string FloatingLicencePlugIn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ScanToPDFTests", "FloatingLicence");
            string path = Path.Combine(folder, "FloatingLicence.xtm");
            Directory.CreateDirectory(folder);
            if (!File.Exists(path))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FloatingLicence.dll"), path);
            File.WriteAllText(Path.Combine(folder, "stpe-lic.xml"), "<Settings><FloatingLicence><ServerName>127.0.0.1</ServerName></FloatingLicence></Settings>");
            return path;
        }

        private static bool CloseNotification(Form form)
        {
            if (form.GetType().Name != "NotificationWindow")
                return false;
            ((Button)TestProgram.Field(form, "cmdOK")).PerformClick();
            return true;
        }

        [Fact]
        public void RefusedFloatingLicenceEndsTheProgramAtStartAndStopsTheCapture()
        {
            using (WithLicenceFile(null))
            {
                ServiceHost host = LicenceServerStandIn.Open(new LicenceServerStandIn(), "127.0.0.1:8000");
                try
                {
                    string plugIn = FloatingLicencePlugIn();
                    using (TestProgram setup = new TestProgram())
                    {
                        setup.Core.AppSettings.PlugInPaths = new List<string> { plugIn };
                        setup.Core.SaveSettings();
                    }

                    bool stillOpen = false;
                    using (ScanToPDFCore core = new ScanToPDFCore(ScanToPDFMode.ProgramFirstInstance, new string[0]))
                    using (Timer failSafe = new Timer { Interval = 30000 })
                    {
                        core.Silent = true;
                        MainFrame frame = new MainFrame(core, null);
                        core.ResourceSuppliers.Add(frame);
                        Assert.True(core.AttachUI(frame, true));
                        failSafe.Tick += (sender, e) => { stillOpen = true; frame.Close(); };
                        failSafe.Start();
                        AnswerDialogs(() => Application.Run(frame), CloseNotification);
                        Application.DoEvents();
                        Assert.True(frame.IsDisposed);
                    }
                    Assert.False(stillOpen);

                    using (TestProgram program = new TestProgram())
                    {
                        program.Core.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = program.Folder;
                        program.WriteImage("page.png", 100, 100, ImageFormat.Png);
                        AnswerDialogs(() => program.Core.QueueCommand(ScanToPDFCommand.ScanFromFileSystemFolder), CloseNotification);
                        Assert.Empty(program.Core.CapturedPageCollection);
                    }
                }
                finally
                {
                    host.Close();
                }
            }
        }

        [Fact]
        public void FloatingLicencePlugInGetsARefusalFromTheLicenceServer()
        {
            using (WithLicenceFile(null))
            using (TestProgram program = new TestProgram())
            {
                ScanToPDFCore core = program.Core;
                LicenceServerStandIn server = new LicenceServerStandIn();
                ServiceHost host = LicenceServerStandIn.Open(server, "127.0.0.1:8000");
                try
                {
                    string path = FloatingLicencePlugIn();
                    ScanToPDFPlugIn plugIn = new ScanToPDFPlugIn(core, path);
                    Assert.True(plugIn.Loaded, Convert.ToString(plugIn.LoadError));
                    core.PlugInCollection.AddPlugIn(plugIn);

                    string shown = null;
                    bool goOn = true;
                    AnswerDialogs(() => goOn = core.GetActivationKeyFromPlugIns(EventTriggerId.LoadDocument), form =>
                    {
                        if (form.GetType().Name == "NotificationWindow")
                            shown = (string)TestProgram.Field(form, "notificationMsg");
                        return CloseNotification(form);
                    });

                    Assert.False(goOn);
                    Assert.Equal("127.0.0.1", core.ActivationEventArgs.FloatingLicenseServer);
                    Assert.StartsWith("Connect 1|" + core.ActivationEventArgs.SerialNo + "|", server.Requests.Single());
                    string refusal = core.Localiser.ResourceString("FloatingLicense.NoLicenseAvailable");
                    Assert.StartsWith(string.IsNullOrEmpty(refusal) ? "FloatingLicense.NoLicenseAvailable" : refusal, shown);
                    Assert.Empty(core.ScanToPDFLicence.DisplayActivationModules);
                }
                finally
                {
                    host.Close();
                }
            }
        }
    }
}
