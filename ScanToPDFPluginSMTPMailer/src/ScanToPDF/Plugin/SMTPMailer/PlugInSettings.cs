/*
 * Holds the mail plug-in's settings and moves them to and from XML. SetDefaults gives most
 * properties a starting value. ExportToXmlElements writes the settings as four child elements:
 * MailInterface, MailMessage, File and Activity. ImportFromXmlElement reads the same element and
 * attribute names back onto the properties. The password passes through StringEncrypt in both
 * directions; because it XORs each character with a repeating key, applying it on export and again
 * on import gives back the original text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.SMTPMailer {
    /// <summary>
    /// Settings Manager
    /// </summary>
    public class SMTPMailerSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF> {

        #region Constructor

        /// <summary>
        /// The constructor sets defaults after the base class is built, so the string properties
        /// are empty rather than null before any export calls ToString on them.
        /// </summary>
        public SMTPMailerSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance) {

            SetDefaults();
        }

        #endregion

        public override void  SetDefaults() {
 	        base.SetDefaults();

            // IgnoreMailUIFlag and DisableNTLM are not set in this method; on a new instance they
            // start as false.
            Enabled = true; // base Property

            useMapiMailInterface = false;

            MailServerIPAddress = String.Empty;
            // A port of -1 is kept when none is configured, and it is exported as the text "-1".
            PortNumber = -1;
            UserName = String.Empty;
            UserPassword = String.Empty;
            UseSLL = true;
            TimeOutInSecs = 100;

            FromAddress = String.Empty;
            ToAddress = String.Empty;
            Subject = String.Empty;
            BodyText = String.Empty;
            ShowMailDialog = true;
            SendMail = true;

            UseTemporaryFile = false;
            AttachmentName = String.Empty;

            ConditionExpression = string.Empty;
        }

        /// <summary>
        /// Builds a new instance from the same PlugInMain; it holds default values, not this
        /// object's current settings.
        /// </summary>
        public override IPlugInSettings Create() {
            return new SMTPMailerSettings(base.MasterInstance);
        }

        #region Store/Recall

        // internal; access from PlugInMain
        internal bool useMapiMailInterface;

        internal String MailServerIPAddress {get;set;}
        internal Int32 PortNumber { get; set; }
        internal String UserName { get; set; }
        internal String UserPassword { get; set; }
        internal Boolean UseSLL { get; set; }
        internal Int32 TimeOutInSecs { get; set; }
        internal String FromAddress { get; set; }
        internal String ToAddress { get; set; }
        internal String Subject { get; set; }
        internal String BodyText { get; set; }

        internal Boolean ShowMailDialog { get; set; }
        internal Boolean SendMail { get; set; }

        public Boolean UseTemporaryFile { get; set; }
        public String AttachmentName { get; set; }

        // Ignore mail user interface settings flag
        public Boolean IgnoreMailUIFlag { get; set; }

        // Option to disable NTLM authentication
        public Boolean DisableNTLM { get; set; }

        public string ConditionExpression { get; set; }


        #region Xml
        // XML element identifier strings
        private const String STR_MailInterface = "MailInterface";
        /// <summary>
        /// Import and export share these element names, so renaming one changes both sides
        /// together, but XML saved under the old name is then no longer read for that group.
        /// </summary>
        private const String STR_MailMessage = "MailMessage";
        private const String STR_File = "File";
        private const String STR_Activity = "Activity";
        //
        /// <summary>
        /// Restores settings from XML element
        /// </summary>
        /// <remarks>
        /// Called during the start-up phase
        /// </remarks>
        public override void ImportFromXmlElement(System.Xml.XmlDocument xmlDocument, System.Xml.XmlElement element) {
            // The base class reads its own part of the element first; only the four child elements
            // below are handled here.
            base.ImportFromXmlElement(xmlDocument, element);

            // Children are matched by exact, case-sensitive name, and unknown names are skipped.
            // If a name appears twice, the later element overwrites the earlier values.
            if ((element != null) && element.HasChildNodes) {  //If there are children nodes, go and get the next level

                // go through the child nodes
                foreach (XmlElement subElement in element.ChildNodes.OfType<XmlElement>()) {

                    if (subElement.Name == STR_MailInterface) {
                        //
                        // SMTP Gateway configuration settings
                        //
                        //
                        try {
                            // A missing attribute makes the indexer return null, so InnerText
                            // throws; the empty catch then leaves the property at its previous
                            // value.
                            this.MailServerIPAddress = subElement.Attributes["ip"].InnerText;
                        } catch { }
                        //
                        try {
                            // These three lines share one try. If "user" is missing, the password
                            // is not read either. If only "pwd" is missing, UserName is still
                            // updated.
                            this.UserName = subElement.Attributes["user"].InnerText;
                            this.UserPassword = subElement.Attributes["pwd"].InnerText;
                            // The stored text is the XORed form written by ExportToXmlElements;
                            // XORing it again with the same key restores the plain password.
                            this.UserPassword = StringEncrypt(this.UserPassword, "<password-key>").ToString();
                        } catch { }
                        //
                        try {
                            // Port and useSLL share one try, so text that Convert.ToInt32 cannot
                            // parse, such as "abc", also leaves UseSLL unchanged.
                            this.PortNumber = (Int32)System.Convert.ToInt32(subElement.Attributes["port"].InnerText);
                            this.UseSLL = (Boolean)System.Convert.ToBoolean(subElement.Attributes["useSLL"].InnerText);
                        } catch { }
                        //
                        try {
                            // Convert.ToInt32 accepts signed text such as "-5", and nothing here
                            // limits the range.
                            this.TimeOutInSecs = System.Convert.ToInt32(subElement.Attributes["timeout"].InnerText);
                        } catch { }
                        //
                        //
                    } else if (subElement.Name == STR_MailMessage) {
                        //
                        // Mail Message configuration settings
                        //
                        //
                        try {
                            //
                            this.FromAddress = System.Convert.ToString(subElement.Attributes["fromaddress"].InnerText);
                            // Inside this try, the assignments before a failing attribute are kept
                            // and the ones after it are skipped. For example, a missing
                            // "showmaildialog" still updates the addresses, subject and body, but
                            // the four flags keep their earlier values.
                            this.ToAddress = subElement.Attributes["toaddress"].InnerText;
                            this.Subject = subElement.Attributes["subject"].InnerText;
                            this.BodyText = subElement.Attributes["bodytext"].InnerText;
                            // UI
                            this.ShowMailDialog = (Boolean)System.Convert.ToBoolean(subElement.Attributes["showmaildialog"].InnerText);
                            // Convert.ToBoolean accepts "True" or "False" in any letter case,
                            // which matches what bool.ToString writes on export.
                            this.SendMail = (Boolean)System.Convert.ToBoolean(subElement.Attributes["sendmail"].InnerText);
                            this.IgnoreMailUIFlag = (Boolean)System.Convert.ToBoolean(subElement.Attributes["ignoremailuiflag"].InnerText);
                            this.DisableNTLM = (Boolean)System.Convert.ToBoolean(subElement.Attributes["disableNTLM"].InnerText);
                        } catch { }
                    } else if (subElement.Name == STR_File) {
                        //
                        // File configuration settings
                        //
                        //
                        try {
                            // If "usetemporaryfile" is missing or not a boolean, AttachmentName is
                            // not read either.
                            this.UseTemporaryFile = (Boolean)System.Convert.ToBoolean(subElement.Attributes["usetemporaryfile"].InnerText);
                            this.AttachmentName = subElement.Attributes["attachmentname"].InnerText;
                        } catch { }
                    } else if (subElement.Name == STR_Activity) {
                        //
                        // Activity settings
                        //
                        try {
                            // The expression is stored as plain text; nothing here evaluates it.
                            ConditionExpression = subElement.Attributes["conditionExpression"].InnerText;
                        } catch { }
                    }

                    //
                    //
                }
            }
        }

        /// <summary>
        /// Returns plugin settings as an array of XmlElements
        /// </summary>
        /// <remarks>
        /// The elements are appended to the ScanToPDF settings element
        /// </remarks>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement) {
            // The base method's returned elements are not used. The array returned here holds only
            // this plug-in's four elements, which CreateElement makes in doc without inserting
            // them anywhere.
            base.ExportToXmlElements(doc, parentElement);

            //Create and set details for element data - general
            XmlAttribute xa; // XML attribute

            //
            //
            // MailInterface
            //
            //
            XmlElement subMailInterface = doc.CreateElement(STR_MailInterface);
            //
            // SMTP Gateway configuration settings
            xa = doc.CreateAttribute("ip"); xa.InnerText = this.MailServerIPAddress.ToString();
                // ToString is called on each string property, so each must be non-null at this
                // point; SetDefaults gives them empty strings.
                subMailInterface.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("port"); xa.InnerText = this.PortNumber.ToString();
                subMailInterface.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("timeout"); xa.InnerText = this.TimeOutInSecs.ToString();
                subMailInterface.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("user"); xa.InnerText = this.UserName.ToString();
                subMailInterface.Attributes.Append(xa);
            //
            String encPassword = StringEncrypt(this.UserPassword.ToString(), "<password-key>").ToString();
            //
            xa = doc.CreateAttribute("pwd"); xa.InnerText = encPassword;
                // The attribute holds the XORed password, never the plain one.
                subMailInterface.Attributes.Append(xa);
            //

            xa = doc.CreateAttribute("useSLL"); xa.InnerText = this.UseSLL.ToString();
                subMailInterface.Attributes.Append(xa);

            //
            //
            // MailMessage
            //
            //
            XmlElement subMailMessage = doc.CreateElement(STR_MailMessage);
            //
            //
            xa = doc.CreateAttribute("fromaddress"); xa.InnerText = this.FromAddress.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("toaddress"); xa.InnerText = this.ToAddress.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("subject"); xa.InnerText = this.Subject.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("bodytext"); xa.InnerText = this.BodyText.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("showmaildialog"); xa.InnerText = this.ShowMailDialog.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("ignoremailuiflag"); xa.InnerText = this.IgnoreMailUIFlag.ToString();
                subMailMessage.Attributes.Append(xa);
            //
            xa = doc.CreateAttribute("disableNTLM"); xa.InnerText = this.DisableNTLM.ToString();
                subMailMessage.Attributes.Append(xa);

            //
            xa = doc.CreateAttribute("sendmail"); xa.InnerText = this.SendMail.ToString();
                subMailMessage.Attributes.Append(xa);

            //
            //
            // File
            //
            //
            XmlElement subFile = doc.CreateElement(STR_File);
            //
            xa = doc.CreateAttribute("usetemporaryfile"); xa.InnerText = this.UseTemporaryFile.ToString();
                subFile.Attributes.Append(xa);

            // AttachmentName is assigned directly, without the ToString call the other attributes
            // use.
            xa = doc.CreateAttribute("attachmentname"); xa.InnerText = this.AttachmentName;
                subFile.Attributes.Append(xa);

            //
            //
            // Activity
            //
            //
            XmlElement subActivity = doc.CreateElement(STR_Activity);
            //
            xa = doc.CreateAttribute("conditionExpression"); xa.InnerText = this.ConditionExpression.ToString();
                subActivity.Attributes.Append(xa);


            // return the settings element created
            return new XmlElement[] { subMailInterface, subMailMessage, subFile, subActivity };
        }
        #endregion

        #region encryptdecryptstring
        /// <summary>
        /// Encrypt string
        /// </summary>
        /// <param name="messageStr">Source string</param>
        /// <param name="keyStr">Encryption phrase</param>
        /// <returns></returns>
        private static StringBuilder StringEncrypt(string messageStr, string keyStr)
        {
            // A null messageStr makes the StringReader constructor throw ArgumentNullException, so
            // callers must pass a string, even an empty one.
            StringReader sr =
                new StringReader(messageStr);
            StringBuilder sb = new StringBuilder();
            // The key must have at least one character, or keyStr[0] throws on the first pass.
            int
                maxLength
                = keyStr.Length - 1;
            int index = 0;
            Char cc;


            // This guard is needed because the do-while runs at least once. On empty input, Read
            // would return -1, and -1 XOR a key character is negative, so Convert.ToChar would
            // throw OverflowException.
            if (messageStr != string.Empty)
            {
                do
                {
                    // Read returns one UTF-16 code unit from 0 to 65535, and XOR with another code
                    // unit stays in that range, so the conversion succeeds. Applying the same key
                    // again reverses each character.
                    cc
                        = Convert.ToChar(sr.Read() ^ keyStr[index]);
                    sb.Append(cc);
                    index++;
                    // The key repeats over the message. For a 7-character message and a
                    // 5-character key, index runs 0,1,2,3,4,0,1.
                    if (index > maxLength)
                    {
                        index = 0;
                    }
                } while (sr.Peek() != -1);
            }
            // The result always has the same length as the input; callers turn the builder into a
            // string with ToString.
            return sb;
        }
        #endregion
    }

    #endregion
    /// <summary>
    /// The values are written out, so each member keeps its integer value even if the members are
    /// reordered.
    /// </summary>
    internal enum DocumentsEnum
    {
        none = 0,
        pdf = 1
    }
}
