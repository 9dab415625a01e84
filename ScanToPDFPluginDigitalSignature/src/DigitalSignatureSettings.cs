/*
 * Stores the digital signature settings (signer details and where to find the certificate) and
 * saves them to XML and loads them back for the plugin in PlugInMain. The constructor calls
 * SetDefaults, so any value missing from the XML keeps its default after ImportFromXmlElement.
 * Import walks Signatures > Signature > Certificate, Name, Location, Reason, ContactInfo, and
 * ExportToXmlElements writes the same tree. The certificate password is XORed with a fixed key and
 * stored as hex text. On reading, the hex is decoded and the same XOR is applied again, which
 * restores the original password.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace ScanToPDF.Plugin.DigitalSignature
{
    public class DigitalSignatureSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
	{
		#region Constants

		/// <summary>
		/// These constants are the XML element and attribute names that both import and export use;
		/// changing one changes the saved format, so both sides and any files already written must
		/// still agree.
		/// </summary>
		private const string STR_Signatures = "Signatures";
		private const string STR_Signature = "Signature";
		private const string STR_Certificate = "Certificate";
		private const string STR_CertificateGetFromStore = "getfromstore";
		private const string STR_CertificatePath = "Path";
		private const string STR_CertificatePwd = "Pwd";
		private const string STR_X509FindCriteria = "StoreCriteria";
		private const string STR_CertificateStoreAttribute = "StoreAttribute";
		private const string STR_Name = "Name";
		private const string STR_Reason = "Reason";
		private const string STR_ContactInfo = "ContactInfo";
		private const string STR_Location = "Location";

		#endregion

		#region Properties

		/// <summary>
		/// The Name of the person who signs the document.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The CPU host name or physical location of the signing.
		/// </summary>
		public string Location { get; set; }
		/// <summary>
		/// The reason for the signing, such as (I agree...)
		/// </summary>
		public string Reason { get; set; }
		/// <summary>
		/// The contact info for the signing, typically a phone number.
		/// </summary>
		public string ContactInfo { get; set; }

        /// <summary>
        /// Indicate that the certificate is get from store
        /// </summary>
		public bool GetFromStore { get; set; }

        /// <summary>
        /// X509 find criteria
        /// </summary>
		public X509FindType X509FindCriteria { get; set; }

        /// <summary>
        /// X509 store attribute
        /// </summary>
		public string CertificateStoreAttribute { get; set; }

        /// <summary>
        /// Certificate path
        /// </summary>
		public string CertificatePath { get; set; }

        /// <summary>
        /// Certificate password
        /// </summary>
		public string CertificatePassword { get; set; }

		#endregion

		#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plugInMain">Digital signature plugin</param>
		public DigitalSignatureSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
			// Every property has a defined value before any import runs, so settings absent from
			// the XML keep these defaults.
			SetDefaults();
        }

		/// <summary>
		/// The four text fields reset to null and the certificate strings to empty; export and the
		/// signing handler both test with IsNullOrEmpty, so null and empty mean the same thing
		/// there.
		/// </summary>
		public override void SetDefaults()
		{
			base.SetDefaults();
			Name = null;
			Location = null;
			Reason = null;
			ContactInfo = null;
			GetFromStore = false;
			X509FindCriteria = X509FindType.FindBySubjectDistinguishedName;
			CertificateStoreAttribute = string.Empty;
			CertificatePath = string.Empty;
			CertificatePassword = string.Empty;
		}

		/// <summary>
		/// Returns a fresh instance with default values, bound to the same plugin; no values are
		/// copied from this one.
		/// </summary>
		public override IPlugInSettings Create()
		{
			return new DigitalSignatureSettings(this.MasterInstance);
		}

        /// <summary>
        /// Only elements inside Signatures &gt; Signature are read; other elements are ignored.
        /// Anything not found leaves the current value unchanged.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
			base.ImportFromXmlElement(doc, element);
			if (element != null)
			{
				foreach (XmlElement e in element.OfType<XmlElement>())
				{
					if (e.Name == DigitalSignatureSettings.STR_Signatures)
					{
						foreach (XmlElement esignatures in e.OfType<XmlElement>())
						{
							if (esignatures.Name == DigitalSignatureSettings.STR_Signature)
							{
								foreach (XmlElement ecertficat in esignatures.OfType<XmlElement>())
								{
									if (ecertficat.Name == DigitalSignatureSettings.STR_Certificate)
									{
										XmlAttribute attGetFromStore = ecertficat.Attributes[DigitalSignatureSettings.STR_CertificateGetFromStore];
										{
											bool value;
											// Boolean.TryParse ignores case, so it accepts the
											// "True"/"False" that export writes; a missing or
											// unparsable attribute leaves GetFromStore as it was.
											if(attGetFromStore !=null && Boolean.TryParse(attGetFromStore.InnerText, out value))
											{
												this.GetFromStore = value;
											}
										}
										foreach (XmlElement eparameter in ecertficat.OfType<XmlElement>())
										{
											if (eparameter.Name == DigitalSignatureSettings.STR_CertificatePath)
											{
												this.CertificatePath = eparameter.InnerText;
											}
											else if (eparameter.Name == DigitalSignatureSettings.STR_CertificatePwd)
											{
												try
												{
													string password = eparameter.InnerText;
													// The stored text is hex pairs. ConvertFromHex turns
													// them back into characters, and because
													// StringEncrypt is an XOR with a repeating key,
													// running it again restores the plain password. If
													// either step throws, the empty catch keeps the
													// previous CertificatePassword.
													password = ConvertFromHex(password);
													password = StringEncrypt(password);
													this.CertificatePassword = password;
												}
												catch
												{
												}
											}
											else if (eparameter.Name == DigitalSignatureSettings.STR_X509FindCriteria)
											{
												try
												{
													// Enum.Parse matches the names that
													// X509FindType.ToString writes on export; an unknown
													// name throws, and the catch keeps the current
													// criteria (FindBySubjectDistinguishedName by
													// default).
													this.X509FindCriteria = (X509FindType)Enum.Parse(typeof(X509FindType), eparameter.InnerText);
												}
												catch
												{
												}
											}
											else if (eparameter.Name == DigitalSignatureSettings.STR_CertificateStoreAttribute)
											{
												this.CertificateStoreAttribute = eparameter.InnerText;
											}
										}
									}
									else if (ecertficat.Name == DigitalSignatureSettings.STR_Name)
									{
										// When there are several Signature elements, each one read
										// overwrites these properties, so the last one wins.
										this.Name = ecertficat.InnerText;
									}
									else if (ecertficat.Name == DigitalSignatureSettings.STR_Location)
									{
										this.Location = ecertficat.InnerText;
									}
									else if (ecertficat.Name == DigitalSignatureSettings.STR_Reason)
									{
										this.Reason = ecertficat.InnerText;
									}
									else if (ecertficat.Name == DigitalSignatureSettings.STR_ContactInfo)
									{
										this.ContactInfo = ecertficat.InnerText;
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Builds a single Signatures &gt; Signature tree and returns it as the only array element;
        /// this method does not append it to parentElement itself.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
			XmlElement rootElement = doc.CreateElement(DigitalSignatureSettings.STR_Signatures);

			XmlElement signatureElement = doc.CreateElement(DigitalSignatureSettings.STR_Signature);

			XmlElement certifElement = doc.CreateElement(DigitalSignatureSettings.STR_Certificate);
			XmlAttribute attribGetFromStore  = doc.CreateAttribute(DigitalSignatureSettings.STR_CertificateGetFromStore);
			// bool.ToString writes "True" or "False", which Boolean.TryParse reads back on import.
			attribGetFromStore.InnerText = this.GetFromStore.ToString();
			certifElement.Attributes.Append(attribGetFromStore);

			XmlElement StoreAttributeElmnt = doc.CreateElement(DigitalSignatureSettings.STR_CertificateStoreAttribute);
			StoreAttributeElmnt.InnerText = this.CertificateStoreAttribute;
			certifElement.AppendChild(StoreAttributeElmnt);

			XmlElement x509FindElmnt = doc.CreateElement(DigitalSignatureSettings.STR_X509FindCriteria);
			x509FindElmnt.InnerText = this.X509FindCriteria.ToString();
			certifElement.AppendChild(x509FindElmnt);

			XmlElement pathElement = doc.CreateElement(DigitalSignatureSettings.STR_CertificatePath);
			pathElement.InnerText = this.CertificatePath;
			certifElement.AppendChild(pathElement);

			XmlElement pwdElement = doc.CreateElement(DigitalSignatureSettings.STR_CertificatePwd);
			try
			{
				// The password is XORed and then hex-encoded, so the saved text holds only hex
				// digits. If this throws, for example because StringReader receives a null
				// password, the catch leaves out the Pwd element and the password is not saved.
				pwdElement.InnerText = ConvertToHex(StringEncrypt(this.CertificatePassword));
				certifElement.AppendChild(pwdElement);
			}
			catch
			{ }

			signatureElement.AppendChild(certifElement);

			// Empty text fields are not written, so after a round trip they keep the reading
			// instance's value, which is null after SetDefaults.
			if (!string.IsNullOrEmpty(this.Name))
			{
				XmlElement nameElement = doc.CreateElement(DigitalSignatureSettings.STR_Name);
				nameElement.InnerText = this.Name;
				signatureElement.AppendChild(nameElement);
			}
			if (!string.IsNullOrEmpty(this.Location))
			{
				XmlElement locElement = doc.CreateElement(DigitalSignatureSettings.STR_Location);
				locElement.InnerText = this.Location;
				signatureElement.AppendChild(locElement);
			}
			if (!string.IsNullOrEmpty(this.Reason))
			{
				XmlElement reasonEelment = doc.CreateElement(DigitalSignatureSettings.STR_Reason);
				reasonEelment.InnerText = this.Reason;
				signatureElement.AppendChild(reasonEelment);
			}
			if (!string.IsNullOrEmpty(this.ContactInfo))
			{
                XmlElement contactInfoElemnt = doc.CreateElement(DigitalSignatureSettings.STR_ContactInfo);
                contactInfoElemnt.InnerText = this.ContactInfo;
                signatureElement.AppendChild(contactInfoElemnt);
            }

			rootElement.AppendChild(signatureElement);
            return new XmlElement[] { rootElement };
        }

        /// <summary>
        /// Encrypt a string
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
		private static string StringEncrypt(string message)
        {
            // Each character is XORed with the key character at the same position modulo the key
            // length. With a 3-character key and a 5-character message, the key indices used are
            // 0,1,2,0,1. XOR is its own inverse, so this one method both encodes and decodes.
            string key = "PLACEHOLDER_ENCRYPTION_KEY";//keep the original key
            StringReader reader = new StringReader(message);//read the original message
            var tmp1 = "";
            var flag = key.Length - 1;
            var tmp2 = 0;
            // The do/while reads before checking Peek. Without this guard, an empty message would
            // XOR Read's -1 end value with a key character, and Convert.ToChar would throw on the
            // negative result.
            if (message != string.Empty)
            {
                do
                {
                    char letter = Convert.ToChar(reader.Read() ^ key[tmp2]);
                    tmp1 += letter.ToString();
                    tmp2++;
                    // After the last key index (flag) the position wraps to 0, which cycles the
                    // key.
                    if (tmp2 > flag)
                    {
                        /*restart the key*/tmp2 = 0;
                    }
                }
                while (reader.Peek() != -1);//until the end of message
            }
            return tmp1;
        }


        /// <summary>
        /// Each character's code is written as at least two lowercase hex digits: 'A' (65) becomes
        /// "41", and "AB" becomes "4142".
        /// </summary>
        private static string ConvertToHex(string asciiString)
        {
            string hex = "";
            string temp = asciiString;
            foreach (char t in temp)
            {
                int tmp = t;
                // The character code is formatted as decimal text and parsed back with
                // Convert.ToUInt32, which yields the same number as tmp for the x2 format.
                hex += String.Format("{0:x2}", Convert.ToUInt32(tmp.ToString()));
            }
            return hex;
        }

        /// <summary>
        /// Reads the string two characters at a time as base-16 bytes, so "4142" gives "AB". With
        /// an odd length the last character is dropped, because max is Length / 2. A non-hex pair
        /// makes Convert.ToByte throw, and the import's catch absorbs that.
        /// </summary>
        private static string ConvertFromHex(string hex)
        {
            string ascii = "";
            int max = hex.Length / 2;
            for (int i = 0; i < max; i++)
            {
                ascii += Convert.ToChar(Convert.ToByte(hex.Substring(i * 2, 2), 16));
            }
            return ascii;
        }

		#endregion
    }
}
