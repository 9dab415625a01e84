using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Xunit;

namespace ScanToPDF.Tests.SMTPMailer
{
    /// <summary>
    /// Plug-in 033 SMTPMailer: each saved document sent by mail through the test mail server that .ci/run starts
    /// on 127.0.0.1:2525 (.ci/smtp-sink.py), which keeps each message and its attachments in a folder of its own.
    /// </summary>
    public class SMTPMailerTests
    {
        private const string MailFolder = "/tmp/ScanToPDF-mail";

        /// <summary>
        /// Starts the program with SMTPMailer enabled, its settings given as the settings file holds them, and saves
        /// one page to name.pdf in the test's folder; returns the saved file's bytes.
        /// </summary>
        private static byte[] StartAndSave(string name, string condition)
        {
            using (TestProgram program = TestProgram.WithPlugIn("SMTPMailer"))
            {
                XmlDocument xml = new XmlDocument();
                xml.LoadXml("<SMTPMailer>"
                    + "<MailInterface ip=\"127.0.0.1\" port=\"2525\" timeout=\"30\" user=\"\" pwd=\"\" useSLL=\"False\" />"
                    + "<MailMessage fromaddress=\"scanner@example.com\" toaddress=\"office@example.com\" "
                    + "subject=\"Scan {GetFileNameWithoutExtension(OutputFilePath)}\" bodytext=\"Saved {OutputFilePath}\" "
                    + "showmaildialog=\"False\" ignoremailuiflag=\"False\" disableNTLM=\"False\" sendmail=\"True\" />"
                    + "<File usetemporaryfile=\"True\" attachmentname=\"{GetFileNameWithoutExtension(OutputFilePath)}-mail.pdf\" />"
                    + "<Activity conditionExpression=\"" + condition + "\" />"
                    + "</SMTPMailer>");
                ((dynamic)program.Core.PlugInCollection["SMTPMailer"].ActivatedInstance).PlugInSettings.ImportFromXmlElement(xml, xml.DocumentElement);

                string path = program.OutputTo(name + ".pdf");
                program.Core.ImportFileList(0, new[] { program.WriteImage("p1.png", 192, 288, ImageFormat.Png) });
                Assert.True(program.Core.Save(ScanToPDFCommand.Save));
                return File.ReadAllBytes(path);
            }
        }

        /// <summary>The folder of the message received with the subject, or null.</summary>
        private static string Received(string subject)
        {
            if (!Directory.Exists(MailFolder))
                return null;
            return Directory.GetDirectories(MailFolder).FirstOrDefault(d => File.Exists(Path.Combine(d, "message.eml"))
                && File.ReadAllLines(Path.Combine(d, "message.eml")).Contains("Subject: " + subject));
        }

        [Fact]
        public void SavedPdfReachesTheMailServerAsAttachmentWithTheExpandedSubject()
        {
            using (TestProgram.KeepSettings())
            {
                string name = "scan" + Guid.NewGuid().ToString("N").Substring(0, 8);
                byte[] pdf = StartAndSave(name, "GetFileNameWithoutExtension(OutputFilePath) != 'other'");

                string message = Received("Scan " + name);
                Assert.NotNull(message);
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(message, name + "-mail.pdf")));
            }
        }

        [Fact]
        public void FalseConditionSendsNothing()
        {
            using (TestProgram.KeepSettings())
            {
                string name = "kept" + Guid.NewGuid().ToString("N").Substring(0, 8);
                StartAndSave(name, "GetFileNameWithoutExtension(OutputFilePath) = 'other'");

                Assert.Null(Received("Scan " + name));
            }
        }
    }
}
