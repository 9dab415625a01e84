/*
 * Holds the WebDAV connection and file-handling options and saves them as attributes of one
 * "WebDAV" XML element. ExportToXmlElements writes each field as text, with the password
 * XOR-encoded by StringEncrypt and then hex-encoded. ImportFromXmlElement reverses this by
 * hex-decoding first and then applying the same XOR. The constructor calls SetDefaults, so a field
 * that an import does not set keeps its default.
 */
namespace ScanToPDF.Plugin.WebDAV
{
    using System;
    using System.Xml;


    public class WebDAVSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        #region Constant Fields

        /// <summary>
        /// This is the element name under which every setting is written and read back.
        /// </summary>
        private const string STR_WebDAV = "WebDAV";

        private const string STR_WebDAVServerName = "ServerName";

        private const string STR_WebDAVUseWindowsAuthentication = "UseWindowsAuthentication";

        private const string STR_WebDAVUserName = "UserName";

        private const string STR_WebDAVPassword = "Password";

        private const string STR_WebDAVPortNumber = "PortNumber";

        private const string STR_WebDAVBasePath = "BasePath";

        private const string STR_WebDAVRemoteFolder = "RemoteFolder";

        private const string STR_WebDAVAutoCreateFolder = "AutoCreateFolder";

        /// <summary>
        /// Defines the attribute name that deletes the local folder after successful transfer
        /// </summary>
        private const string STR_DeleteLocalOutputFile = "DeleteLocalOutputFile";

        /// <summary>
        /// Defines the value of any error folder when doing multiple transfer
        /// </summary>
        private const string STR_WebDAVErrorFolder = "ErrorFolder";
        #endregion

        #region Fields

        public bool WebDAVUseWindowsAuthentication;
        public bool WebDAVAutoCreateFolder;

        public bool DeleteOutputFile;

        public string WebDAVServerName = "";

        public string WebDAVUserName = "";

        public string WebDAVPassword = "";

        /// <summary>
        /// -1 means no port was chosen, and StartOfSaveBatch passes only positive values to the
        /// client.
        /// </summary>
        public int WebDAVPortNumber = -1;

        public string WebDAVBasePath = "";

        public string WebDAVRemoteFolder = "";

        /// <summary>
        /// An empty value means failed uploads are neither copied nor moved anywhere.
        /// </summary>
        public string WebDAVErrorFolder = "";

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDAVSettings"/> class. 
        /// </summary>
        /// <param name="plugInMain">The master instance</param>
        public WebDAVSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            this.SetDefaults();
        }

        #endregion

        #region Public Methods and Operators
        /// <summary>Sets all the settings to default values </summary>
        public override void SetDefaults()
        {
            // base.SetDefaults runs first; then Enabled is set to true and the WebDAV fields are
            // reset.
            base.SetDefaults();

            // set defaults here:
            this.Enabled = true;
            this.WebDAVServerName = "";
            this.WebDAVUseWindowsAuthentication = false;
            this.WebDAVUserName = "";
            this.WebDAVPassword = "";
            this.WebDAVPortNumber = -1;
            this.WebDAVBasePath = "";
            this.WebDAVRemoteFolder = "";
            this.DeleteOutputFile = false;
            this.WebDAVErrorFolder = "";
        }

        /// <summary>Creates an instance of the settings </summary>
        /// <returns>Instance of the settings</returns>
        public override IPlugInSettings Create()
        {
            // Builds a new instance for the same plug-in, and its constructor applies the
            // defaults.
            return new WebDAVSettings(this.MasterInstance);
        }

        /// <summary>Initialise from XML element </summary>
        /// <param name="doc">XMl document containing the element</param>
        /// <param name="element">XMl element to import from</param>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            // Call the base function
            base.ImportFromXmlElement(doc, element);

            // A null element leaves every field as it was after the base import.
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    // Only child nodes named "WebDAV" are read; if there are several, the last
                    // one's values win.
                    if (node.LocalName == STR_WebDAV)
                    {
                        // ServerName, UserName, Password, BasePath and RemoteFolder are read
                        // without a null check, so the element must carry these attributes.
                        this.WebDAVServerName = node.Attributes[STR_WebDAVServerName].InnerText;
                        try
                        {
                            // A missing or unparsable value is swallowed by the empty catch and
                            // the field keeps its current value; the port and the two flags below
                            // follow the same rule.
                            this.WebDAVUseWindowsAuthentication = bool.Parse(
                                node.Attributes[STR_WebDAVUseWindowsAuthentication].InnerText);
                        }
                        catch
                        {
                        }

                        this.WebDAVUserName = node.Attributes[STR_WebDAVUserName].InnerText;
                        // The stored hex is decoded to characters first and then XOR-decoded with
                        // the same StringEncrypt used on export.
                        this.WebDAVPassword = PlugInMain.StringEncrypt(PlugInMain.ConvertFromHex(node.Attributes[STR_WebDAVPassword].InnerText));

                        try
                        {
                            this.WebDAVPortNumber = int.Parse(node.Attributes[STR_WebDAVPortNumber].InnerText);
                        }
                        catch
                        {
                        }

                        this.WebDAVBasePath = node.Attributes[STR_WebDAVBasePath].InnerText;
                        this.WebDAVRemoteFolder = node.Attributes[STR_WebDAVRemoteFolder].InnerText;

                        try
                        {
                            this.WebDAVAutoCreateFolder =
                                Convert.ToBoolean(
                                    node.Attributes[STR_WebDAVAutoCreateFolder].InnerText);
                        }
                        catch
                        {
                        }

                        try
                        {
                            this.DeleteOutputFile =
                                Convert.ToBoolean(
                                    node.Attributes[STR_DeleteLocalOutputFile].InnerText);
                        }
                        catch
                        {
                        }

                        // ErrorFolder is the only optional attribute; without it the field keeps
                        // its default empty string.
                        if (node.Attributes[STR_WebDAVErrorFolder] != null)
                        {
                            this.WebDAVErrorFolder = node.Attributes[STR_WebDAVErrorFolder].InnerText;
                        }
                    }
                }
            }
        }

        /// <summary>Creates XML elements from settings </summary>
        /// <param name="doc">XMl document that will take ownership of elements</param>
        /// <param name="parentElement">Parent element(can be null)</param>
        /// <returns>Created elements</returns>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            // Call the base function
            base.ExportToXmlElements(doc, parentElement);

            XmlAttribute attr;

            // The element is created in doc but not appended to parentElement; the caller receives
            // it in the returned array.
            XmlElement node = doc.CreateElement(STR_WebDAV);

            attr = doc.CreateAttribute(STR_WebDAVServerName);
            attr.InnerText = this.WebDAVServerName;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVUseWindowsAuthentication);
            // ToString writes "True" or "False", which bool.Parse and Convert.ToBoolean read back
            // on import.
            attr.InnerText = this.WebDAVUseWindowsAuthentication.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVUserName);
            attr.InnerText = this.WebDAVUserName;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVPassword);
            // This is the reverse order of the import, XOR first and then hex, so the attribute
            // holds only hex digits.
            attr.InnerText = PlugInMain.ConvertToHex(PlugInMain.StringEncrypt(this.WebDAVPassword));
            node.Attributes.Append(attr);


            attr = doc.CreateAttribute(STR_WebDAVPortNumber);
            // A value of -1 is written as "-1" and parses back to the same number.
            attr.InnerText = this.WebDAVPortNumber.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVBasePath);
            attr.InnerText = this.WebDAVBasePath;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVRemoteFolder);
            attr.InnerText = this.WebDAVRemoteFolder;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVAutoCreateFolder);
            attr.InnerText = this.WebDAVAutoCreateFolder.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_DeleteLocalOutputFile);
            attr.InnerText = this.DeleteOutputFile.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_WebDAVErrorFolder);
            attr.InnerText = this.WebDAVErrorFolder.ToString();
            node.Attributes.Append(attr);

            // Return the XMl child
            return new[] { node };
        }
        #endregion
    }
}
