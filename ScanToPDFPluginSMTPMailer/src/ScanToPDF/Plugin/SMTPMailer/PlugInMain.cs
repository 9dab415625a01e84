using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;

using Vallator.Parsers;

using ScanToPDF.UI;

namespace ScanToPDF.Plugin.SMTPMailer
{
    /// <summary>
    /// Sends each saved document by mail, through the SMTP server of its settings, when its condition holds.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<SMTPMailerSettings, SMTPMailerSettingsPage, PlugInMain>,
        IScanToPDFPlugInSettings, IPlugIn<SMTPMailerSettings>, IScanToPDFPlugIn
    {
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "SMTPMailer", "SMTP Mailer", ScanToPDFModule.ScanToPDFModuleID.Output, true, true)
        {
            IsDocumentProfileDependent = true;
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            this.PlugInSettings = new SMTPMailerSettings(this);
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += DocumentSaved;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= DocumentSaved;
        }

        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            SMTPMailerSettings settings = this.PlugInSettings;
            if (!this.IsActive || !settings.SendMail)
                return;

            bool condition = true;
            if (!string.IsNullOrEmpty(settings.ConditionExpression)
                && !Parser(settings.ConditionExpression, e.Document).TryParseCondition(out condition))
            {
                Trace("Condition can't be evaluated: " + settings.ConditionExpression);
                return;
            }
            if (!condition)
                return;

            string attachmentPath = e.Document.OutputFilePath;
            string temporaryFile = null;
            try
            {
                if (settings.UseTemporaryFile)
                {
                    temporaryFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(attachmentPath));
                    File.Copy(attachmentPath, temporaryFile);
                    attachmentPath = temporaryFile;
                }
                Send(settings, e.Document, attachmentPath);
            }
            catch (Exception ex)
            {
                Trace(string.Format("Mail of {0} not sent: {1}", e.Document.OutputFilePath, ex.Message));
            }
            finally
            {
                if (temporaryFile != null)
                    File.Delete(temporaryFile);
            }
        }

        private void Send(SMTPMailerSettings settings, ScanToPDFDocument document, string attachmentPath)
        {
            using (MailMessage message = new MailMessage())
            using (Attachment attachment = new Attachment(attachmentPath))
            {
                message.From = new MailAddress(Expand(settings.FromAddress, document));
                message.To.Add(Expand(settings.ToAddress, document).Replace(';', ','));
                message.Subject = Expand(settings.Subject, document);
                message.Body = Expand(settings.BodyText, document);
                string attachmentName = Expand(settings.AttachmentName, document);
                attachment.Name = attachmentName.Length > 0 ? attachmentName : Path.GetFileName(document.OutputFilePath);
                message.Attachments.Add(attachment);

                using (SmtpClient client = new SmtpClient(Expand(settings.MailServerIPAddress, document)))
                {
                    if (settings.PortNumber > 0)
                        client.Port = settings.PortNumber;
                    client.Timeout = settings.TimeOutInSecs * 1000;
                    client.EnableSsl = settings.UseSLL;
                    if (!string.IsNullOrEmpty(settings.UserName))
                        client.Credentials = new NetworkCredential(settings.UserName, settings.UserPassword);
                    if (settings.DisableNTLM)
                        RemoveNtlm(client);
                    client.Send(message);
                }
            }
        }

        /// <summary>
        /// Takes NTLM out of the client's authentication modules (the .NET Framework's transport holds them; Mono's
        /// client has no NTLM).
        /// </summary>
        private static void RemoveNtlm(SmtpClient client)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            object transport = typeof(SmtpClient).GetField("transport", flags)?.GetValue(client);
            IList modules = transport?.GetType().GetField("authenticationModules", flags)?.GetValue(transport) as IList;
            if (modules == null)
                return;
            object other = null;
            foreach (object module in modules)
                if (module != null && !module.GetType().Name.Contains("Ntlm"))
                    other = module;
            for (int i = 0; i < modules.Count; i++)
                if (modules[i] != null && modules[i].GetType().Name.Contains("Ntlm"))
                    modules[i] = other;
        }

        private ExpressionParser Parser(string expression, ScanToPDFDocument document)
        {
            ExpressionParser parser = this.ScanToPDFInstance.GetExpressionParser(expression);
            parser.ContextualDocument = document;
            return parser;
        }

        private string Expand(string expression, ScanToPDFDocument document)
        {
            string result;
            if (string.IsNullOrEmpty(expression) || !Parser(expression, document).TryParseExpression(out result))
                return expression ?? string.Empty;
            return result ?? string.Empty;
        }

        private void Trace(string message)
        {
            if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                this.ScanToPDFInstance.WriteLine(this.InternalName, message);
        }
    }
}
