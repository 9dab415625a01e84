/*
 * Plugin that digitally signs generated PDFs with PDF4NET. Load creates the settings and
 * subscribes PDFDigitalSignature to the host's signature event, and Unload removes it. For each
 * document, the handler gets an X509 certificate either from the current user's store or from a
 * file with an optional password. It then adds a signature field carrying the signer details to
 * the first page. Certificate failures go through SetError, which shows a localized message and
 * cancels the event.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Security;
using O2S.Components.PDF4NET.Forms;
using System.Security.Cryptography.X509Certificates;



namespace ScanToPDF.Plugin.DigitalSignature
{
    public sealed class PlugInMain :
        ScanToPDFPlugInWithSettingsBase<DigitalSignatureSettings, DigitalSignatureSettingsPage, PlugInMain>,
        IScanToPDFPlugInSettings,
        ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>,
        IScanToPDFPlugIn
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "DigitalSignature", "Digital Signature", ScanToPDF.ScanToPDFModule.ScanToPDFModuleID.PDFdocument, true, true)
        {
        }

        /// <summary>
        /// Load the plugin (First time)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Load(object sender, PlugInLoadEventArgs e)
        {
            base.Load(sender, e);
            // Each load replaces any earlier settings with a new default instance.
            PlugInSettings = new DigitalSignatureSettings(this);

			// From here on, the host's plugInPDFDigitalSignature event calls PDFDigitalSignature
			// for each document.
			e.ScanToPDFInstance.plugInPDFDigitalSignature += new EventHandler<PDFDigitalSignatureEventArgs>(PDFDigitalSignature);

        }

        /// <summary>
        /// Unload the plugin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Unload(object sender, PlugInUnloadEventArgs e)
        {
            base.Unload(sender, e);
			// Removing a newly created delegate works because delegates for the same method and
			// instance compare equal, so this detaches the handler added in Load.
			e.ScanToPDFInstance.plugInPDFDigitalSignature -= new EventHandler<PDFDigitalSignatureEventArgs>(PDFDigitalSignature);
        }

        /// <summary>
        /// Event handler for digital signature
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void PDFDigitalSignature(object sender, PDFDigitalSignatureEventArgs e)
        {
            // An inactive plugin only writes a verbose trace and leaves the document unsigned; in
            // the message {0} is the document profile and {1} the handler name.
            if (!this.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "PDFDigitalSignature"));
                }
                return;
            }

			// A null document or one with no pages passes through unsigned, because the signature
			// field is placed on page 0.
			if (e.PDFDocument != null && e.PDFDocument.Pages.Count > 0)
			{
				X509Certificate2 certificate2 = null;
				if (this.PlugInSettings.GetFromStore)
				{
					// If GetFromStore is set but the store attribute is empty, no lookup happens
					// and no error is raised, so the document is simply left unsigned.
					if (!string.IsNullOrEmpty(this.PlugInSettings.CertificateStoreAttribute))
					{
						certificate2 = GetCertificateFromStore(this.PlugInSettings.X509FindCriteria, this.PlugInSettings.CertificateStoreAttribute, true);
						if (certificate2 == null)
						{
							// SetError cancels the event and certificate2 stays null, so the
							// signing block below is skipped.
							SetError(e, "DigitalSignature.Error.Certificate");
						}
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(this.PlugInSettings.CertificatePath))
					{
						try
						{
							// Without a saved password the file is opened with the one-argument
							// X509Certificate2 constructor.
							if (string.IsNullOrEmpty(this.PlugInSettings.CertificatePassword))
							{
								certificate2 = new X509Certificate2(PlugInSettings.CertificatePath);
							}
							else
							{
								certificate2 = new X509Certificate2(this.PlugInSettings.CertificatePath, this.PlugInSettings.CertificatePassword);
							}
						}
						catch (System.Security.Cryptography.CryptographicException ce)
						{
							// A CryptographicException, which a wrong password commonly causes,
							// reports the password message and returns at once. Any other
							// exception reports the general certificate error and falls through
							// with certificate2 null.
							if (e.ScanToPDFInstance.TraceSwitch.TraceError)
							{
								e.ScanToPDFInstance.WriteLine(string.Format("Exception retreiving X509 certificate\n{0}", ce.Message));
							}
							SetError(e, "DigitalSignature.Error.CertificatePassword");
							return;
						}
						catch (Exception ex)
						{
							if (e.ScanToPDFInstance.TraceSwitch.TraceError)
							{
								e.ScanToPDFInstance.WriteLine(string.Format("Exception retreiving X509 certificate\n{0}", ex.Message));
							}
							SetError(e, "DigitalSignature.Error.Certificate");
							certificate2 = null;
						}
					}
				}
				
				// Signing happens only when a certificate was obtained by one of the paths above.
				if (certificate2 != null)
				{
					PDFDigitalSignature digitSign = new PDFDigitalSignature();
					digitSign.Certificate = certificate2;
					// Empty settings leave the matching PDFDigitalSignature property unset.
					if (!string.IsNullOrEmpty(this.PlugInSettings.Name))
					{
						digitSign.Name = this.PlugInSettings.Name;
					}
					if(!string.IsNullOrEmpty(this.PlugInSettings.Location))
					{
						digitSign.Location = this.PlugInSettings.Location;
					}
					if(!string.IsNullOrEmpty(this.PlugInSettings.Reason))
					{
						digitSign.Reason = this.PlugInSettings.Reason;
					}
					if(!string.IsNullOrEmpty(this.PlugInSettings.ContactInfo))
					{
						digitSign.ContactInfo = this.PlugInSettings.ContactInfo;
					}

					// The field is named after the signer, or "Signature" when no name is set.
					PDFSignatureField signatureField = new PDFSignatureField(string.IsNullOrEmpty(this.PlugInSettings.Name) ? "Signature" : this.PlugInSettings.Name);
					signatureField.Signature = digitSign;

					e.PDFDocument.Pages[0].Fields.Add(signatureField);
				}
			}
		}

		#region Utilities Methods

        /// <summary>
        /// Get a certificate from Windows store
        /// </summary>
        /// <param name="x509FindType">X509 Find type</param>
        /// <param name="findValue">Search attribute</param>
        /// <param name="ensureTimeValidity">Ensure the validity of the certificate with validation date</param>
        /// <returns></returns>
		private X509Certificate2 GetCertificateFromStore(X509FindType x509FindType, string findValue, bool ensureTimeValidity)
		{
			// Opens the current user's personal store read-only, because OpenExistingOnly is given
			// without ReadWrite. Optionally keeps only certificates valid now and logs the
			// candidates at verbose level. Returns the first match for the find type and value, or
			// null.
			X509Certificate2 certificate = null;
			X509Store store = new X509Store(StoreLocation.CurrentUser);
			if (store != null)
			{
				try
				{
					store.Open(OpenFlags.OpenExistingOnly);
					X509Certificate2Collection items = null;
					if (ensureTimeValidity)
					{
						// FindByTimeValid with DateTime.Now keeps only certificates whose validity
						// period includes the current time; validOnly false means no chain check
						// is made.
						items = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
					}
					else 
					{
						items = store.Certificates;
					}
					if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
					{
						X509Certificate2Enumerator enumerator = items.GetEnumerator();

						while (enumerator.MoveNext())
						{
							X509Certificate2 tempcert = enumerator.Current;
							string val = string.Format("CERTIFICATE {0} (serial = {1}, Issuer={2})", tempcert.Subject, tempcert.SerialNumber, tempcert.IssuerName);
							ScanToPDFInstance.WriteLine(this.InternalName, val);
						}
					}
					if (items != null)
					{
						// Find can return several matches; the first in collection order is used.
						X509Certificate2Collection certificates = items.Find(x509FindType, findValue, false);
						if (certificates.Count != 0)
						{
							certificate = certificates[0];
						}
					}
				}
				finally
				{
					// The store is closed whether or not the lookup throws; an exception still
					// propagates to the caller.
					store.Close();
				}
			}
			return certificate;
		}
		
        /// <summary>
		/// Set a message error and request for cancel PDF document generation
		/// </summary>
		/// <param name="e">PDF event to cancel</param>
		/// <param name="key">Key of resource localisation's string</param>
		/// <param name="args">Eventual string formatting arguments</param>
		private void SetError(PDFDigitalSignatureEventArgs e, string key, params object[] args)
		{
			// Looks up the localized message by key, shows it as an error box titled with the
			// plugin name, and sets Cancel on the event.
			string msg = e.ScanToPDFInstance.Localiser.ResourceString(key, args);
			e.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, msg, this.Name);
			e.Cancel = true;
		}

		#endregion
        #region IPlugIn Members

        /// <summary>
        /// These explicit IPlugIn members forward to the base class, so the UI layer sees the same
        /// settings, flags and folders as the plugin itself.
        /// </summary>
        IScanToPDF ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.ScanToPDFInstance
        {
            get { return base.ScanToPDFInstance; }
        }
		DigitalSignatureSettings ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.PlugInSettings
        {
            get { return base.PlugInSettings; }
        }

        string ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.PlugInDataFolder
        {
            get { return base.PlugInDataFolder; }
        }

        bool ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.CanBeDocumentDependent
        {
            get { return base.CanBeDocumentDependent; }
        }

        bool ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.IsDocumentProfileDependent
        {
            get { return base.IsDocumentProfileDependent; }
            set { base.IsDocumentProfileDependent = value; }
        }

        System.IO.Stream ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.HelpTableResourceStream
        {
            get { return base.HelpTableResourceStream; }
        }

        void ScanToPDF.UI.IPlugIn<DigitalSignatureSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            base.ChangeGlobalFlag(isDocumentProfileDependent);
        }

        #endregion
    }
}
