using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Xunit;

namespace ScanToPDF.Tests.WebDAV
{
    /// <summary>
    /// Plug-in 035 WebDAV: each saved document uploaded to the test WebDAV server that .ci/run starts on
    /// 127.0.0.1:8081 (apache2 with mod_dav, .ci/webdav/apache.conf): the DAV folder /dav, kept in DavFolder, user
    /// scanner, password secret.
    /// </summary>
    public class WebDAVTests
    {
        private const string DavFolder = "/tmp/ScanToPDF-webdav/htdocs/dav";

        /// <summary>
        /// Starts the program with WebDAV enabled and the settings given (the password as typed on its page), saves one
        /// page to name.pdf in the test's folder, and returns the folder.
        /// </summary>
        private static void Save(TestProgram program, string name, string password, bool autoCreateFolder, bool deleteOutputFile, string errorFolder)
        {
            dynamic settings = ((dynamic)program.Core.PlugInCollection["WebDAV"].ActivatedInstance).PlugInSettings;
            settings.WebDAVServerName = "127.0.0.1";
            settings.WebDAVPortNumber = 8081;
            settings.WebDAVBasePath = "dav";
            settings.WebDAVUserName = "scanner";
            settings.WebDAVPassword = password;
            settings.WebDAVRemoteFolder = "scans/{GetFileNameWithoutExtension(OutputFilePath)}";
            settings.WebDAVAutoCreateFolder = autoCreateFolder;
            settings.DeleteOutputFile = deleteOutputFile;
            settings.WebDAVErrorFolder = errorFolder;

            string path = program.OutputTo(name + ".pdf");
            program.Core.ImportFileList(0, new[] { program.WriteImage("p1.png", 192, 288, ImageFormat.Png) });
            Assert.True(program.Core.Save(ScanToPDFCommand.Save));
        }

        private static string NewName()
        {
            return "scan" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static string StatusBarText(TestProgram program)
        {
            return ((ToolStripItem)TestProgram.Field(program.MainFrame, "statusStripMessage")).Text;
        }

        [Fact]
        public void SavedPdfIsUploadedUnderTheExpandedRemoteFolder()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("WebDAV"))
            {
                string name = NewName();
                Save(program, name, "secret", true, false, program.Folder);

                string uploaded = Path.Combine(DavFolder, "scans", name, name + ".pdf");
                Assert.True(File.Exists(uploaded));
                Assert.Equal(File.ReadAllBytes(Path.Combine(program.Folder, name + ".pdf")), File.ReadAllBytes(uploaded));
                Assert.Contains("WebDAV: 1 document(s) uploaded.", StatusBarText(program));
            }
        }

        [Fact]
        public void WrongPasswordPutsTheFileInTheErrorFolderWithTheError()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("WebDAV"))
            {
                string name = NewName();
                string errors = Directory.CreateDirectory(Path.Combine(program.Folder, "errors")).FullName;
                Save(program, name, "wrong", true, false, errors);

                Assert.False(Directory.Exists(Path.Combine(DavFolder, "scans", name)));
                Assert.True(File.Exists(Path.Combine(errors, name + ".pdf")));
                Assert.True(File.Exists(Path.Combine(program.Folder, name + ".pdf")));
                Assert.Contains("401", File.ReadAllText(Path.Combine(errors, name + ".txt")));
                Assert.Contains("WebDAV: 1 document(s) not uploaded.", StatusBarText(program));
            }
        }

        [Fact]
        public void WithoutAutoCreateFolderAMissingRemoteFolderFailsAndTheFileMovesToTheErrorFolder()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("WebDAV"))
            {
                string name = NewName();
                string errors = Directory.CreateDirectory(Path.Combine(program.Folder, "errors")).FullName;
                Save(program, name, "secret", false, true, errors);

                Assert.False(Directory.Exists(Path.Combine(DavFolder, "scans", name)));
                Assert.True(File.Exists(Path.Combine(errors, name + ".pdf")));
                Assert.False(File.Exists(Path.Combine(program.Folder, name + ".pdf")));
                Assert.True(File.Exists(Path.Combine(errors, name + ".txt")));
            }
        }

        [Fact]
        public void DeleteOutputFileRemovesTheLocalFileOnceUploaded()
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("WebDAV"))
            {
                string name = NewName();
                Save(program, name, "secret", true, true, program.Folder);

                Assert.True(File.Exists(Path.Combine(DavFolder, "scans", name, name + ".pdf")));
                Assert.False(File.Exists(Path.Combine(program.Folder, name + ".pdf")));
            }
        }

        /// <summary>
        /// The Test button of the plug-in's page in View > Options, on the values typed there; returns the message shown.
        /// </summary>
        private static string TestButtonMessage(string port, string password)
        {
            using (TestProgram.KeepSettings())
            using (TestProgram program = TestProgram.WithPlugIn("WebDAV"))
            using (OptionsForm options = new OptionsForm(program.Core, false))
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                program.Core.Silent = false;
                string message = null;
                var dialog = (Vallator.Gui.OptionsDialog.OptionsDialog)TestProgram.Field(options, "optionsDialog");
                bool clicked = false;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
                    {
                        message = string.Join("\n", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).Where(t => t != null));
                        form.Close();
                    }
                    if (message != null)
                    {
                        timer.Stop();
                        dialog.cmdCancel.PerformClick();
                    }
                    if (clicked || (bool)TestProgram.Field(dialog, "isLoading"))
                        return;
                    clicked = true;
                    dialog.ActivateItem("webdav");
                    object page = dialog.PluginHolders.Single(holder => holder.Key == "webdav").PropertyPage;
                    ((TextBox)TestProgram.Field(page, "webDAVServerNameTextBox")).Text = "127.0.0.1";
                    ((TextBox)TestProgram.Field(page, "webDAVPortNumberTextBox")).Text = port;
                    ((TextBox)TestProgram.Field(page, "basePathTextBox")).Text = "/dav";
                    ((TextBox)TestProgram.Field(page, "webDAVUserNameTextBox")).Text = "scanner";
                    ((TextBox)TestProgram.Field(page, "webDAVPasswordTextBox")).Text = password;
                    ((Button)TestProgram.Field(page, "webDAVTestConnexionButton")).PerformClick();
                };
                timer.Start();
                options.ShowDialog();
                return message;
            }
        }

        [Fact]
        public void TestButtonReportsTheServerOptions()
        {
            string message = TestButtonMessage("8081", "secret");
            Assert.Contains("Connected OK", message);
            Assert.Contains("DAV: 1,2", message);
        }

        [Theory]
        [InlineData("8081", "wrong")]
        [InlineData("8099", "secret")]
        public void TestButtonReportsAFailedConnection(string port, string password)
        {
            Assert.Contains("Cannot connect to 127.0.0.1 using UserName = scanner", TestButtonMessage(port, password));
        }
    }
}
