/// <summary>
/// Description: DigitalSignatureSettingsPage class
/// </summary>
namespace ScanToPDF.Plugin.DigitalSignature
{
   using Vallator.Core.Localisation;
   using ScanToPDF.UI;
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Security.Cryptography.X509Certificates;
   using System.Windows.Forms;

   /// <summary>
   /// Digital Signature settings page
   /// </summary>
   public class DigitalSignatureSettingsPage : PluginPropertyPageBase<DigitalSignatureSettings, PlugInMain>
    {
       /// <summary>
       /// The x509 find type key value dictionary
       /// </summary>
       private IDictionary<X509FindType, string> x509FindTypeKeyValueDictionary;

       /// <summary>
       /// Required designer variable.
       /// </summary>
       private IContainer components;

       /// <summary>
       /// Binds a PDF digital-signature settings object to a Windows Forms page, in both
       /// directions. The page holds signature metadata fields and a certificate source that is
       /// either a file with a password or a store lookup by find type and attribute. The
       /// constructor builds the controls, puts the two source panels in the same spot and wires
       /// the radio buttons to swap them. LoadLanguageDependentResources fills in the captions and
       /// the find-type display names. LoadData copies editedSettings into the controls, and
       /// FlushData copies the control values back into the same object.
       /// </summary>
       private TextBox contactInfoTextBox;
       private TextBox locationTextBox;
       private TextBox reasonTextBox;
       private Label labelContactInfo;
       private Label labelLocation;
       private Label labelReason;
       private Label labelCertificatePath;
       private TextBox certificatePathTextBox;
       private Label labelCertificatePassword;
       private TextBox certificatePasswordTextBox;
       private Button cmdBrowse;
       private GroupBox certificateGroupBox;
       private Panel getFromFilePanel;
       private RadioButton getFromFileRadioButton;
       private RadioButton getFromStoreRadioButton;
       private Panel getFromStorePanel;
       private TextBox certificateStoreAttributeTextBox;
       private Label storeRetrievalAttributeLabel;
       private ComboBox storeRetrievalCriteriaComboBox;
       private Label storeRetrievalCriteriaLabel;
       private TextBox nameTextBox;
       private Label labelName;

       /// <summary>
        /// Initializes a new instance of the DigitalSignatureSettingsPage class.
       /// </summary>
       /// <param name="plugInMain">plug in containing this page</param>
       public DigitalSignatureSettingsPage(PlugInMain plugInMain) : base(plugInMain)
       {
          // Build the dictionary
          this.x509FindTypeKeyValueDictionary = new Dictionary<X509FindType, string>();
          // Each of the three find types starts with empty display text, and
          // LoadLanguageDependentResources later overwrites the text by key, so a new find type
          // needs an entry here and a resource lookup there; Dictionary.Add throws if a key is
          // added twice.
          this.x509FindTypeKeyValueDictionary.Add(X509FindType.FindBySubjectDistinguishedName, string.Empty);
          this.x509FindTypeKeyValueDictionary.Add(X509FindType.FindBySerialNumber, string.Empty);
          this.x509FindTypeKeyValueDictionary.Add(X509FindType.FindByThumbprint, string.Empty);
          // Any exception from InitializeComponent is caught and dropped, so the constructor
          // continues into the panel positioning and event wiring below, which use the controls
          // that method creates.
          try
          {
             // Invoked the component initilize
             this.InitializeComponent();
          }
          catch
          {
          }

          // Set the same position as for the get file panel
          this.getFromFilePanel.Location = this.getFromStorePanel.Location;

          // Register the events
          this.getFromStoreRadioButton.CheckedChanged += (o, e) => { this.EnableStorePanel(true); };
          // Neither handler reads the button's new Checked value; each passes a fixed flag, so the
          // panel shown after a selection change is set by whichever handler runs last.
          this.getFromFileRadioButton.CheckedChanged += (o, e) => { this.EnableStorePanel(false); };
       }
      
       /// <summary>
       /// Load language dependent resources into control
       /// </summary>
       /// <param name="localiser">Language dependent resource localiser</param>
       public override void LoadLanguageDependentResources(ILocaliser localiser)
       {
          // The base call runs first; with a null localiser nothing below runs, so the labels keep
          // their designer text and the find types keep the empty display strings from the
          // constructor.
          base.LoadLanguageDependentResources(localiser);

          // If not null
          if (localiser != null)
          {
             // DigitalSignature.Location.Text
             this.labelLocation.Text = localiser.ResourceString("DigitalSignature.Location.Text");

             // DigitalSignature.Reason.Text
             this.labelReason.Text = localiser.ResourceString("DigitalSignature.Reason.Text");

             // DigitalSignature.Name.Text
             this.labelName.Text = localiser.ResourceString("DigitalSignature.Name.Text");

             // DigitalSignature.ContactInfo.Text
             this.labelContactInfo.Text = localiser.ResourceString("DigitalSignature.ContactInfo.Text");

             // DigitalSignature.GetFromFile.Text
             this.getFromFileRadioButton.Text = localiser.ResourceString("DigitalSignature.GetFromFile.Text");

             // DigitalSignature.GetFromStore.Text
             this.getFromStoreRadioButton.Text = localiser.ResourceString("DigitalSignature.GetFromStore.Text");

             // DigitalSignature.StoreRetrievalCriteria.Text
             this.storeRetrievalCriteriaLabel.Text = localiser.ResourceString("DigitalSignature.StoreRetrievalCriteria.Text");

             // DigitalSignature.StoreRetrievalAttribute.Text
             this.storeRetrievalAttributeLabel.Text = localiser.ResourceString("DigitalSignature.StoreRetrievalAttribute.Text");

             // DigitalSignature.CertificateGroupBox.Text
             this.certificateGroupBox.Text = localiser.ResourceString("DigitalSignature.CertificateGroupBox.Text");

             // DigitalSignature.CertificatePath.Text
             this.labelCertificatePath.Text = localiser.ResourceString("DigitalSignature.CertificatePath.Text");

             // DigitalSignature.CmdBrowse.Text
             this.cmdBrowse.Text = localiser.ResourceString("DigitalSignature.CmdBrowse.Text");

             // DigitalSignature.CertificatePassword.Text
             this.labelCertificatePassword.Text = localiser.ResourceString("DigitalSignature.CertificatePassword.Text");

             // DigitalSignature.X509FindType.FindBySubjectDistinguishedName
             this.x509FindTypeKeyValueDictionary[X509FindType.FindBySubjectDistinguishedName] = localiser.ResourceString("DigitalSignature.X509FindType.FindBySubjectDistinguishedName");

             // DigitalSignature.X509FindType.FindBySerialNumber
             this.x509FindTypeKeyValueDictionary[X509FindType.FindBySerialNumber] = localiser.ResourceString("DigitalSignature.X509FindType.FindBySerialNumber");

             // DigitalSignature.X509FindType.FindByThumprint
             this.x509FindTypeKeyValueDictionary[X509FindType.FindByThumbprint] = localiser.ResourceString("DigitalSignature.X509FindType.FindByThumprint");

             // Get the combobox default value
             X509FindType x509FindTypeDefault = X509FindType.FindBySubjectDistinguishedName;
             // The current selection is read before the combobox is reloaded with the new display
             // names, so a language change keeps the chosen find type; a missing selection or a
             // failed cast keeps FindBySubjectDistinguishedName.
             try
             {
                // If store retrieval criteria combox value selected
                if (this.storeRetrievalCriteriaComboBox.SelectedValue != null)
                {
                   // Save the value
                   x509FindTypeDefault = (X509FindType)this.storeRetrievalCriteriaComboBox.SelectedValue;
                }
             }
             catch
             {
             }

             // Load the combobox
             WinformsHelper.LoadListControl<X509FindType>(this.storeRetrievalCriteriaComboBox, this.x509FindTypeKeyValueDictionary, x509FindTypeDefault, false);
          }
       }

       /// <summary>
       /// Load the data into the form
       /// </summary>
       public override void LoadData()
       {
          // Invke base method
          base.LoadData();

          // Set each field in the form
          this.locationTextBox.Text = this.editedSettings.Location;
          // Each text field is copied straight from the settings, with no trimming or validation.
          this.reasonTextBox.Text = this.editedSettings.Reason;
          this.nameTextBox.Text = this.editedSettings.Name;
          this.contactInfoTextBox.Text = this.editedSettings.ContactInfo;

          // Set the control appropriately
          this.getFromStoreRadioButton.Checked = this.editedSettings.GetFromStore;
          // Both radio buttons are set explicitly, so exactly one is checked even when the
          // settings value matches the current state.
          this.getFromFileRadioButton.Checked = !this.editedSettings.GetFromStore;
          // Called directly because CheckedChanged fires only when a value actually changes, and
          // both panels start hidden in the designer; without this call an unchanged selection
          // would leave neither panel visible.
          this.EnableStorePanel(this.editedSettings.GetFromStore);

          // Load the combobox
          WinformsHelper.LoadListControl<X509FindType>(this.storeRetrievalCriteriaComboBox, this.x509FindTypeKeyValueDictionary, this.editedSettings.X509FindCriteria, false);

          // Put the other values
          this.certificateStoreAttributeTextBox.Text = this.editedSettings.CertificateStoreAttribute;
          // The file and store fields are loaded whatever GetFromStore says, so the hidden panel
          // still holds its saved values.
          this.certificatePathTextBox.Text = this.editedSettings.CertificatePath;
          this.certificatePasswordTextBox.Text = this.editedSettings.CertificatePassword;
       }

       /// <summary>
       /// Flushes the data from the form
       /// </summary>
       public override void FlushData()
       {
          // Invke base method
          base.FlushData();

          // Get each value in the control
          this.editedSettings.Location = this.locationTextBox.Text;
          this.editedSettings.Reason = this.reasonTextBox.Text;
          this.editedSettings.Name = this.nameTextBox.Text;
          this.editedSettings.ContactInfo = this.contactInfoTextBox.Text;
          // Only the store button is read; the file choice is stored as GetFromStore being false.
          this.editedSettings.GetFromStore = this.getFromStoreRadioButton.Checked;

          // Get the combobox default value
          X509FindType x509FindTypeDefault = X509FindType.FindBySubjectDistinguishedName;
          // Uses the same fallback as LoadLanguageDependentResources: if the combobox was never
          // filled and SelectedValue is null, FindBySubjectDistinguishedName is saved.
          try
          {
             // If store retrieval criteria combox value selected
             if (this.storeRetrievalCriteriaComboBox.SelectedValue != null)
             {
                // Save the value
                x509FindTypeDefault = (X509FindType)this.storeRetrievalCriteriaComboBox.SelectedValue;
             }
          }
          catch
          {
          }

          // Set the combobox default value
          this.editedSettings.X509FindCriteria = x509FindTypeDefault;

          // The store attribute, path and password are written back whatever GetFromStore holds,
          // so switching the source does not clear the values of the other source.
          this.editedSettings.CertificateStoreAttribute = this.certificateStoreAttributeTextBox.Text;
          this.editedSettings.CertificatePath = this.certificatePathTextBox.Text;
          // The password is copied as typed; the textbox only masks it on screen and caps entry at
          // 50 characters.
          this.editedSettings.CertificatePassword = this.certificatePasswordTextBox.Text;
       }

       /// <summary>
       /// Method cmdBrowse_Click
       /// </summary>
       /// <param name="sender">sender of the click event</param>
       /// <param name="e">event object</param>
       private void cmdBrowse_Click(object sender, EventArgs e)
       {
          // The dialog opens on the path already in the textbox, and its filter string comes from
          // the host's localiser under the DigitalSignature.CertificateFile.Filter key.
          OpenFileDialog openFileDialog = new OpenFileDialog();
          openFileDialog.FileName = certificatePathTextBox.Text;
          openFileDialog.Filter = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DigitalSignature.CertificateFile.Filter");
          openFileDialog.DefaultExt = "pfx";
          openFileDialog.InitialDirectory = string.Empty;
          // If the user cancels, the textbox keeps its previous path.
          if(openFileDialog.ShowDialog() == DialogResult.OK)
          {
             // Get the file name
             string fileName = openFileDialog.FileName;

             // Control null or not
             if(!string.IsNullOrEmpty(fileName))
             {
                // Only a non-empty file name replaces the current path.
                this.certificatePathTextBox.Text = fileName;
             }
          }

          // The dialog is disposed once its result has been read.
          openFileDialog.Dispose();
       }

       /// <summary>
       /// Handles the visibilityu of Store panel
       /// </summary>
       /// <param name="flag">flag whether to show the store panel instead of the file panel</param>
       private void EnableStorePanel(bool flag)
       {
          // Enable or disable appropriately
          getFromStorePanel.Visible = flag;
          // After any call exactly one of the two panels is visible, and since they share one
          // location they swap in place.
          getFromFilePanel.Visible = !flag;
       }

       /// <summary> 
       /// Clean up any resources being used.
       /// </summary>
       /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
       protected override void Dispose(bool disposing)
       {
          // The container is released only on explicit disposal (disposing true), not when the
          // call comes from a finalizer.
          if (disposing && (this.components != null))
          {
             this.components.Dispose();
          }

          // The base Dispose runs in both cases so the control releases its own resources.
          base.Dispose(disposing);
       }

      #region Windows Form Designer generated code

       /// <summary> 
       /// Required method for Designer support - do not modify 
       /// the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
            this.contactInfoTextBox = new System.Windows.Forms.TextBox();
            this.locationTextBox = new System.Windows.Forms.TextBox();
            this.reasonTextBox = new System.Windows.Forms.TextBox();
            this.labelContactInfo = new System.Windows.Forms.Label();
            this.labelLocation = new System.Windows.Forms.Label();
            this.labelReason = new System.Windows.Forms.Label();
            this.labelCertificatePath = new System.Windows.Forms.Label();
            this.certificatePathTextBox = new System.Windows.Forms.TextBox();
            this.labelCertificatePassword = new System.Windows.Forms.Label();
            this.certificatePasswordTextBox = new System.Windows.Forms.TextBox();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.certificateGroupBox = new System.Windows.Forms.GroupBox();
            this.getFromFilePanel = new System.Windows.Forms.Panel();
            this.getFromFileRadioButton = new System.Windows.Forms.RadioButton();
            this.getFromStoreRadioButton = new System.Windows.Forms.RadioButton();
            this.getFromStorePanel = new System.Windows.Forms.Panel();
            this.storeRetrievalCriteriaComboBox = new System.Windows.Forms.ComboBox();
            this.certificateStoreAttributeTextBox = new System.Windows.Forms.TextBox();
            this.storeRetrievalCriteriaLabel = new System.Windows.Forms.Label();
            this.storeRetrievalAttributeLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.certificateGroupBox.SuspendLayout();
            this.getFromFilePanel.SuspendLayout();
            this.getFromStorePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contactInfoTextBox
            // 
            this.contactInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactInfoTextBox.Location = new System.Drawing.Point(158, 126);
            this.contactInfoTextBox.Name = "contactInfoTextBox";
            this.contactInfoTextBox.Size = new System.Drawing.Size(427, 29);
            this.contactInfoTextBox.TabIndex = 3;
            // 
            // locationTextBox
            // 
            this.locationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.locationTextBox.Location = new System.Drawing.Point(158, 17);
            this.locationTextBox.Name = "locationTextBox";
            this.locationTextBox.Size = new System.Drawing.Size(430, 29);
            this.locationTextBox.TabIndex = 0;
            // 
            // reasonTextBox
            // 
            this.reasonTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reasonTextBox.Location = new System.Drawing.Point(158, 53);
            this.reasonTextBox.Name = "reasonTextBox";
            this.reasonTextBox.Size = new System.Drawing.Size(430, 29);
            this.reasonTextBox.TabIndex = 1;
            // 
            // labelContactInfo
            // 
            this.labelContactInfo.Location = new System.Drawing.Point(6, 126);
            this.labelContactInfo.Name = "labelContactInfo";
            this.labelContactInfo.Size = new System.Drawing.Size(144, 23);
            this.labelContactInfo.TabIndex = 15;
            // 
            // labelLocation
            // 
            this.labelLocation.Location = new System.Drawing.Point(6, 17);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(144, 23);
            this.labelLocation.TabIndex = 14;
            // 
            // labelReason
            // 
            this.labelReason.Location = new System.Drawing.Point(6, 53);
            this.labelReason.Name = "labelReason";
            this.labelReason.Size = new System.Drawing.Size(144, 23);
            this.labelReason.TabIndex = 13;
            // 
            // labelCertificatePath
            // 
            this.labelCertificatePath.Location = new System.Drawing.Point(8, 14);
            this.labelCertificatePath.Name = "labelCertificatePath";
            this.labelCertificatePath.Size = new System.Drawing.Size(144, 23);
            this.labelCertificatePath.TabIndex = 15;
            // 
            // certificatePathTextBox
            // 
            this.certificatePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certificatePathTextBox.Location = new System.Drawing.Point(160, 14);
            this.certificatePathTextBox.Name = "certificatePathTextBox";
            this.certificatePathTextBox.Size = new System.Drawing.Size(325, 29);
            this.certificatePathTextBox.TabIndex = 6;
            // 
            // labelCertificatePassword
            // 
            this.labelCertificatePassword.Location = new System.Drawing.Point(8, 52);
            this.labelCertificatePassword.Name = "labelCertificatePassword";
            this.labelCertificatePassword.Size = new System.Drawing.Size(144, 18);
            this.labelCertificatePassword.TabIndex = 42;
            // 
            // certificatePasswordTextBox
            // 
            this.certificatePasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certificatePasswordTextBox.Location = new System.Drawing.Point(160, 52);
            this.certificatePasswordTextBox.MaxLength = 50;
            this.certificatePasswordTextBox.Name = "certificatePasswordTextBox";
            this.certificatePasswordTextBox.Size = new System.Drawing.Size(407, 29);
            this.certificatePasswordTextBox.TabIndex = 8;
            this.certificatePasswordTextBox.UseSystemPasswordChar = true;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdBrowse.Location = new System.Drawing.Point(491, 14);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(78, 21);
            this.cmdBrowse.TabIndex = 7;
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // certificateGroupBox
            // 
            this.certificateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certificateGroupBox.Controls.Add(this.getFromFilePanel);
            this.certificateGroupBox.Controls.Add(this.getFromFileRadioButton);
            this.certificateGroupBox.Controls.Add(this.getFromStoreRadioButton);
            this.certificateGroupBox.Controls.Add(this.getFromStorePanel);
            this.certificateGroupBox.Location = new System.Drawing.Point(3, 161);
            this.certificateGroupBox.Name = "certificateGroupBox";
            this.certificateGroupBox.Size = new System.Drawing.Size(585, 197);
            this.certificateGroupBox.TabIndex = 43;
            this.certificateGroupBox.TabStop = false;
            // 
            // getFromFilePanel
            // 
            this.getFromFilePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.getFromFilePanel.Controls.Add(this.certificatePasswordTextBox);
            this.getFromFilePanel.Controls.Add(this.labelCertificatePath);
            this.getFromFilePanel.Controls.Add(this.cmdBrowse);
            this.getFromFilePanel.Controls.Add(this.certificatePathTextBox);
            this.getFromFilePanel.Controls.Add(this.labelCertificatePassword);
            this.getFromFilePanel.Location = new System.Drawing.Point(6, 91);
            this.getFromFilePanel.Name = "getFromFilePanel";
            this.getFromFilePanel.Size = new System.Drawing.Size(571, 91);
            this.getFromFilePanel.TabIndex = 44;
            this.getFromFilePanel.Visible = false;
            // 
            // getFromFileRadioButton
            // 
            this.getFromFileRadioButton.AutoSize = true;
            this.getFromFileRadioButton.Location = new System.Drawing.Point(11, 58);
            this.getFromFileRadioButton.Name = "getFromFileRadioButton";
            this.getFromFileRadioButton.Size = new System.Drawing.Size(21, 20);
            this.getFromFileRadioButton.TabIndex = 5;
            this.getFromFileRadioButton.TabStop = true;
            this.getFromFileRadioButton.UseVisualStyleBackColor = true;
            // 
            // getFromStoreRadioButton
            // 
            this.getFromStoreRadioButton.AutoSize = true;
            this.getFromStoreRadioButton.Location = new System.Drawing.Point(11, 20);
            this.getFromStoreRadioButton.Name = "getFromStoreRadioButton";
            this.getFromStoreRadioButton.Size = new System.Drawing.Size(21, 20);
            this.getFromStoreRadioButton.TabIndex = 4;
            this.getFromStoreRadioButton.TabStop = true;
            this.getFromStoreRadioButton.UseVisualStyleBackColor = true;
            // 
            // getFromStorePanel
            // 
            this.getFromStorePanel.Controls.Add(this.storeRetrievalCriteriaComboBox);
            this.getFromStorePanel.Controls.Add(this.certificateStoreAttributeTextBox);
            this.getFromStorePanel.Controls.Add(this.storeRetrievalCriteriaLabel);
            this.getFromStorePanel.Controls.Add(this.storeRetrievalAttributeLabel);
            this.getFromStorePanel.Location = new System.Drawing.Point(6, 91);
            this.getFromStorePanel.Name = "getFromStorePanel";
            this.getFromStorePanel.Size = new System.Drawing.Size(576, 91);
            this.getFromStorePanel.TabIndex = 45;
            this.getFromStorePanel.Visible = false;
            // 
            // storeRetrievalCriteriaComboBox
            // 
            this.storeRetrievalCriteriaComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.storeRetrievalCriteriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.storeRetrievalCriteriaComboBox.FormattingEnabled = true;
            this.storeRetrievalCriteriaComboBox.Location = new System.Drawing.Point(164, 12);
            this.storeRetrievalCriteriaComboBox.Name = "storeRetrievalCriteriaComboBox";
            this.storeRetrievalCriteriaComboBox.Size = new System.Drawing.Size(404, 32);
            this.storeRetrievalCriteriaComboBox.TabIndex = 16;
            // 
            // certificateStoreAttributeTextBox
            // 
            this.certificateStoreAttributeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.certificateStoreAttributeTextBox.Location = new System.Drawing.Point(164, 55);
            this.certificateStoreAttributeTextBox.Name = "certificateStoreAttributeTextBox";
            this.certificateStoreAttributeTextBox.Size = new System.Drawing.Size(404, 29);
            this.certificateStoreAttributeTextBox.TabIndex = 3;
            // 
            // storeRetrievalCriteriaLabel
            // 
            this.storeRetrievalCriteriaLabel.Location = new System.Drawing.Point(12, 12);
            this.storeRetrievalCriteriaLabel.Name = "storeRetrievalCriteriaLabel";
            this.storeRetrievalCriteriaLabel.Size = new System.Drawing.Size(144, 23);
            this.storeRetrievalCriteriaLabel.TabIndex = 15;
            // 
            // storeRetrievalAttributeLabel
            // 
            this.storeRetrievalAttributeLabel.Location = new System.Drawing.Point(12, 55);
            this.storeRetrievalAttributeLabel.Name = "storeRetrievalAttributeLabel";
            this.storeRetrievalAttributeLabel.Size = new System.Drawing.Size(144, 23);
            this.storeRetrievalAttributeLabel.TabIndex = 15;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(158, 87);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(430, 29);
            this.nameTextBox.TabIndex = 2;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(6, 87);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(144, 23);
            this.labelName.TabIndex = 47;
            // 
            // DigitalSignatureSettingsPage
            // 
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.certificateGroupBox);
            this.Controls.Add(this.contactInfoTextBox);
            this.Controls.Add(this.locationTextBox);
            this.Controls.Add(this.reasonTextBox);
            this.Controls.Add(this.labelContactInfo);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.labelReason);
            this.Name = "DigitalSignatureSettingsPage";
            this.Size = new System.Drawing.Size(599, 404);
            this.certificateGroupBox.ResumeLayout(false);
            this.certificateGroupBox.PerformLayout();
            this.getFromFilePanel.ResumeLayout(false);
            this.getFromFilePanel.PerformLayout();
            this.getFromStorePanel.ResumeLayout(false);
            this.getFromStorePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
       }

       #endregion
    }
}
