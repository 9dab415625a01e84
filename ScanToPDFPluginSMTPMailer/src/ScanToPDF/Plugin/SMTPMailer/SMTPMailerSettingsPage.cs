/*
 * Builds a four-tab WinForms property page for the SMTP mailer plugin's settings, covering server
 * and login, message fields, attachment naming and a condition expression. The constructor creates
 * the controls and binds each expression box to the host's IScanToPDF instance. LoadData copies
 * the edited settings object into the controls, and FlushData copies the controls back, so the two
 * must stay field-for-field in step when a setting is added. LoadLanguageDependentResources fills
 * every label, check box and tab caption from resource keys when a localiser is supplied.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF.UI;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.SMTPMailer
{
    /// <summary>
    /// Summary description for SMTPMailerSettingsPage.
    /// </summary>
	public class SMTPMailerSettingsPage : PluginPropertyPageBase<SMTPMailerSettings, PlugInMain>
    {
		// Required designer variable.
		private IContainer components;

        // Controls
        private ExpressionMultilineEditBox bodyTextTextBox;
        private Label labelSubject;
        private ExpressionEditBox subjectTextBox;
        private Label labelBodyText;
        private Label labelFromAddress;
        private ExpressionEditBox fromAddressTextBox;
        private Label labelMailServer;
        private ExpressionEditBox smtpServerTextBox;
        private Label labelToAddress;
        private ExpressionEditBox toAddressTextBox;
        private CheckBox showMailDialogCheckBox;
        private Label labelUserPassword;
        private TextBox userPasswordTextBox;
        private Label labelUserName;
        private TextBox userNameTextBox;
        private CheckBox useSecureSocketsLayerCheckBox;
        private Label labelServerPort;
        /// <summary>
        /// Accepts only digits and backspace from the keyboard; its IntValue returns -1 when the
        /// box is empty or unparseable, which LoadData and FlushData treat as no port set.
        /// </summary>
        private IntegerTextBox portNumberTextBox;
        private CheckBox ignoreMailUICheckBox;
        private CheckBox disableNTLMCheckBox;
        private CheckBox useTemporaryFileCheckBox;
        private Label attachmentNameLabel;
        private ExpressionEditBox attachmentNameTextBox;
        private TabControl tabControl1;
	    /// <summary>
	    /// Tab pages get captions only from LoadLanguageDependentResources; tabControl1 holds them
	    /// in the order interface, message, attachment, advanced.
	    /// </summary>
	    private TabPage mailInterfaceTabPage;
        private TabPage fileNameTabPage;
	    private TabPage mailMessageTabPage;
	    private TabPage advancedTabPage;
        /// <summary>
        /// Unlike the other expression fields this is a ValueEditBox, yet the constructor
        /// initialises it the same way.
        /// </summary>
        private ValueEditBox conditionTextBox;
        private Label conditionLabel;
	    /// <summary>
	    /// Limited to 0 through 1000 by the Maximum set in InitializeComponent and the default
	    /// Minimum.
	    /// </summary>
	    private NumericUpDown timeoutNumericUpDown;
	    private Label timeoutLabel;


        /// <summary>
        /// Initialises a new instance of SMTPMailerSettingsPage.
        /// </summary>
        /// <param name="plugInMain">The instance of Main that owns the settings we 
        /// are editing.</param>
        public SMTPMailerSettingsPage(PlugInMain plugInMain) : base(plugInMain)
		{
			// Required for Windows Form Designer support
            try
            {
                // Any exception from InitializeComponent is swallowed, so construction carries on
                // into the Initialise calls below.
                InitializeComponent();
            }
            catch
            {
            }

            // Initialise the syntax edit boxes
            IScanToPDF scanToPDF = plugInMain.ScanToPDFInstance;

            // These calls need the controls created above; each expression box receives the host's
            // IScanToPDF instance taken from the plugin.
            this.smtpServerTextBox.Initialise(scanToPDF);
            this.subjectTextBox.Initialise(scanToPDF);
            this.bodyTextTextBox.Initialise(scanToPDF);
            this.fromAddressTextBox.Initialise(scanToPDF);
            this.toAddressTextBox.Initialise(scanToPDF);
            this.attachmentNameTextBox.Initialise(scanToPDF);
            this.conditionTextBox.Initialise(scanToPDF);
        }

        
        /// <summary>
        /// Handles localisation.
        /// </summary>
        /// <param name="localiser"></param>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // let the base class handle first
            base.LoadLanguageDependentResources(localiser);

            // set up the language dependent resources
            if (localiser != null)
            {
                // Local resources
                this.mailInterfaceTabPage.Text = localiser.ResourceString(
                    "SMTPMailer.MailInterface.Text");

                // If localiser is null none of these captions is set, and since
                // InitializeComponent gives them no Text they stay blank.
                this.labelMailServer.Text = localiser.ResourceString(
                    "SMTPMailer.MailServer.Text");

                this.labelServerPort.Text = localiser.ResourceString(
                    "SMTPMailer.MailServerPort.Text");

                this.timeoutLabel.Text = localiser.ResourceString(
                    "SMTPMailer.MailServerTimeout.Text");

                this.labelUserName.Text = localiser.ResourceString(
                    "SMTPMailer.UserName.Text");

                this.labelUserPassword.Text = localiser.ResourceString(
                    "SMTPMailer.UserPassword.Text");

                this.useSecureSocketsLayerCheckBox.Text = localiser.ResourceString(
                    "SMTPMailer.UseSLL.Text");

                this.disableNTLMCheckBox.Text = localiser.ResourceString(
                    "SMTPMailer.DisableNTLM.Text");

                this.ignoreMailUICheckBox.Text = localiser.ResourceString(
                    "SMTPMailer.IgnoreMailUIFlag.Text");

                this.showMailDialogCheckBox.Text = localiser.ResourceString(
                    "SMTPMailer.ShowMailDialog.Text");

                this.mailMessageTabPage.Text = localiser.ResourceString(
                    "SMTPMailer.MailMessage.Text");

                this.labelFromAddress.Text = localiser.ResourceString(
                    "SMTPMailer.FromAddress.Text");

                this.labelToAddress.Text = localiser.ResourceString(
                    "SMTPMailer.ToAddress.Text");

                this.labelSubject.Text = localiser.ResourceString(
                    "SMTPMailer.Subject.Text");

                this.labelBodyText.Text = localiser.ResourceString(
                    "SMTPMailer.BodyText.Text");

                this.fileNameTabPage.Text = localiser.ResourceString(
                    "SMTPMailer.MailAttachment.Text");

                this.useTemporaryFileCheckBox.Text = localiser.ResourceString(
                    "SMTPMailer.UseTemporaryFile.Text");

                this.attachmentNameLabel.Text = localiser.ResourceString(
                    "SMTPMailer.AttachmentName.Text");

                this.advancedTabPage.Text = localiser.ResourceString(
                    "SMTPMailer.MailAdvanced.Text");

                this.conditionLabel.Text = localiser.ResourceString(
                    "SMTPMailer.Condition.Text");
            }
        }

        
		/// <summary>
		/// Loads data from the plugin settings object into the property sheet
		/// </summary>
		public override void LoadData()
		{
			// editedSettings comes from the base class; this method and FlushData only read and
			// write its properties.
			base.LoadData();

		    // Email Interface
		    this.smtpServerTextBox.Text =
		        this.editedSettings.MailServerIPAddress;

		    // -1 marks an unset port and shows as an empty box; for example 25 shows as "25", and
		    // a cleared box flushes back as -1 through IntValue.
		    if(this.editedSettings.PortNumber != -1)
		    {
		        this.portNumberTextBox.Text = 
                    this.editedSettings.PortNumber.ToString();
		    }
		    else
		    {
		        this.portNumberTextBox.Text = String.Empty;
		    }

		    // Setting Value outside the spinner's 0 to 1000 range makes NumericUpDown throw
		    // ArgumentOutOfRangeException, so a stored timeout of 1500 would stop the load here.
		    this.timeoutNumericUpDown.Value = this.editedSettings.TimeOutInSecs;

		    this.userNameTextBox.Text = this.editedSettings.UserName;

		    // The password goes into a masked box, since InitializeComponent sets
		    // UseSystemPasswordChar on it.
		    this.userPasswordTextBox.Text = this.editedSettings.UserPassword;

		    this.useSecureSocketsLayerCheckBox.Checked = this.editedSettings.UseSLL;

		    this.disableNTLMCheckBox.Checked = this.editedSettings.DisableNTLM;
			
			// Email Message
		    this.fromAddressTextBox.Text = this.editedSettings.FromAddress;

		    this.toAddressTextBox.Text = this.editedSettings.ToAddress;

		    this.subjectTextBox.Text = this.editedSettings.Subject;

		    this.bodyTextTextBox.Text = this.editedSettings.BodyText;

		    this.showMailDialogCheckBox.Checked = 
                this.editedSettings.ShowMailDialog;

		    this.ignoreMailUICheckBox.Checked =
		        this.editedSettings.IgnoreMailUIFlag;

		    // File Name
            this.useTemporaryFileCheckBox.Checked =
                this.editedSettings.UseTemporaryFile;

            // AttachmentName and UseTemporaryFile load independently; this page does not enable or
            // disable the name box when the check box changes.
            this.attachmentNameTextBox.Text = 
                this.editedSettings.AttachmentName;

		    // A null condition is shown as an empty string, so after FlushData the setting holds
		    // an empty string rather than null.
		    this.conditionTextBox.Text = string.IsNullOrEmpty(
		            this.editedSettings.ConditionExpression)
		        ? string.Empty
		        : this.editedSettings.ConditionExpression;
		}

        
		/// <summary>
		/// Flushes the data from the property sheet to the plugin settings 
        /// object
		/// </summary>
		public override void FlushData()
		{
			// Every value LoadData shows is written back here, so a setting added to one method
			// needs the matching line in the other.
			base.FlushData();

		    this.editedSettings.MailServerIPAddress =
		        this.smtpServerTextBox.Text;

		    // IntValue returns -1 for empty text or for digits that overflow Int32, so either case
		    // is stored as an unset port.
		    this.editedSettings.PortNumber =
		        this.portNumberTextBox.IntValue;

		    // The cast drops any fractional part of the spinner's decimal value.
		    this.editedSettings.TimeOutInSecs =
		        (int)this.timeoutNumericUpDown.Value;

		    this.editedSettings.UserName = this.userNameTextBox.Text;

		    this.editedSettings.UserPassword = this.userPasswordTextBox.Text;

		    this.editedSettings.UseSLL =
		        this.useSecureSocketsLayerCheckBox.Checked;

		    this.editedSettings.DisableNTLM = this.disableNTLMCheckBox.Checked;

		    this.editedSettings.FromAddress = this.fromAddressTextBox.Text;

		    this.editedSettings.ToAddress = this.toAddressTextBox.Text;

		    this.editedSettings.Subject = this.subjectTextBox.Text;

		    this.editedSettings.BodyText = this.bodyTextTextBox.Text;

		    this.editedSettings.ShowMailDialog =
		        this.showMailDialogCheckBox.Checked;

		    this.editedSettings.IgnoreMailUIFlag =
		        this.ignoreMailUICheckBox.Checked;

		    this.editedSettings.UseTemporaryFile =
		        this.useTemporaryFileCheckBox.Checked;

		    this.editedSettings.AttachmentName = this.attachmentNameTextBox.Text;

		    this.editedSettings.ConditionExpression =
		        this.conditionTextBox.Text;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are disposed only on an explicit Dispose, not during finalization;
			// the base class is disposed in both cases.
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.bodyTextTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionMultilineEditBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.subjectTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.labelBodyText = new System.Windows.Forms.Label();
            this.labelFromAddress = new System.Windows.Forms.Label();
            this.fromAddressTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.labelServerPort = new System.Windows.Forms.Label();
            this.disableNTLMCheckBox = new System.Windows.Forms.CheckBox();
            this.useSecureSocketsLayerCheckBox = new System.Windows.Forms.CheckBox();
            this.labelUserPassword = new System.Windows.Forms.Label();
            this.userPasswordTextBox = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.labelMailServer = new System.Windows.Forms.Label();
            this.smtpServerTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.labelToAddress = new System.Windows.Forms.Label();
            this.toAddressTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.ignoreMailUICheckBox = new System.Windows.Forms.CheckBox();
            this.showMailDialogCheckBox = new System.Windows.Forms.CheckBox();
            this.attachmentNameLabel = new System.Windows.Forms.Label();
            this.attachmentNameTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.useTemporaryFileCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.mailInterfaceTabPage = new System.Windows.Forms.TabPage();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.portNumberTextBox = new System.Windows.Forms.IntegerTextBox();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.mailMessageTabPage = new System.Windows.Forms.TabPage();
            this.fileNameTabPage = new System.Windows.Forms.TabPage();
            this.advancedTabPage = new System.Windows.Forms.TabPage();
            this.conditionTextBox = new ScanToPDFUI.WinForms.Controls.ValueEditBox();
            this.conditionLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.mailInterfaceTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            this.mailMessageTabPage.SuspendLayout();
            this.fileNameTabPage.SuspendLayout();
            this.advancedTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyTextTextBox
            // 
            this.bodyTextTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bodyTextTextBox.Location = new System.Drawing.Point(110, 154);
            this.bodyTextTextBox.Name = "bodyTextTextBox";
            this.bodyTextTextBox.Size = new System.Drawing.Size(497, 222);
            this.bodyTextTextBox.TabIndex = 12;
            // 
            // labelSubject
            // 
            this.labelSubject.Location = new System.Drawing.Point(6, 126);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(100, 22);
            this.labelSubject.TabIndex = 37;
            // 
            // subjectTextBox
            // 
            this.subjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectTextBox.Location = new System.Drawing.Point(110, 126);
            this.subjectTextBox.Name = "subjectTextBox";
            this.subjectTextBox.Size = new System.Drawing.Size(497, 20);
            this.subjectTextBox.TabIndex = 11;
            // 
            // labelBodyText
            // 
            this.labelBodyText.Location = new System.Drawing.Point(7, 154);
            this.labelBodyText.Name = "labelBodyText";
            this.labelBodyText.Size = new System.Drawing.Size(100, 22);
            this.labelBodyText.TabIndex = 35;
            // 
            // labelFromAddress
            // 
            this.labelFromAddress.Location = new System.Drawing.Point(7, 70);
            this.labelFromAddress.Name = "labelFromAddress";
            this.labelFromAddress.Size = new System.Drawing.Size(100, 22);
            this.labelFromAddress.TabIndex = 34;
            // 
            // fromAddressTextBox
            // 
            this.fromAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fromAddressTextBox.Location = new System.Drawing.Point(110, 70);
            this.fromAddressTextBox.Name = "fromAddressTextBox";
            this.fromAddressTextBox.Size = new System.Drawing.Size(497, 20);
            this.fromAddressTextBox.TabIndex = 9;
            // 
            // labelServerPort
            // 
            this.labelServerPort.Location = new System.Drawing.Point(9, 45);
            this.labelServerPort.Name = "labelServerPort";
            this.labelServerPort.Size = new System.Drawing.Size(100, 19);
            this.labelServerPort.TabIndex = 42;
            // 
            // disableNTLMCheckBox
            // 
            this.disableNTLMCheckBox.Location = new System.Drawing.Point(113, 155);
            this.disableNTLMCheckBox.Name = "disableNTLMCheckBox";
            this.disableNTLMCheckBox.Size = new System.Drawing.Size(486, 22);
            this.disableNTLMCheckBox.TabIndex = 6;
            this.disableNTLMCheckBox.UseVisualStyleBackColor = true;
            // 
            // useSecureSocketsLayerCheckBox
            // 
            this.useSecureSocketsLayerCheckBox.Location = new System.Drawing.Point(113, 132);
            this.useSecureSocketsLayerCheckBox.Name = "useSecureSocketsLayerCheckBox";
            this.useSecureSocketsLayerCheckBox.Size = new System.Drawing.Size(486, 22);
            this.useSecureSocketsLayerCheckBox.TabIndex = 5;
            this.useSecureSocketsLayerCheckBox.UseVisualStyleBackColor = true;
            // 
            // labelUserPassword
            // 
            this.labelUserPassword.Location = new System.Drawing.Point(10, 104);
            this.labelUserPassword.Name = "labelUserPassword";
            this.labelUserPassword.Size = new System.Drawing.Size(100, 18);
            this.labelUserPassword.TabIndex = 40;
            // 
            // userPasswordTextBox
            // 
            this.userPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userPasswordTextBox.Location = new System.Drawing.Point(113, 102);
            this.userPasswordTextBox.MaxLength = 50;
            this.userPasswordTextBox.Name = "userPasswordTextBox";
            this.userPasswordTextBox.Size = new System.Drawing.Size(491, 20);
            this.userPasswordTextBox.TabIndex = 4;
            this.userPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(10, 73);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(100, 19);
            this.labelUserName.TabIndex = 38;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userNameTextBox.Location = new System.Drawing.Point(113, 72);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(491, 20);
            this.userNameTextBox.TabIndex = 3;
            // 
            // labelMailServer
            // 
            this.labelMailServer.Location = new System.Drawing.Point(10, 15);
            this.labelMailServer.Name = "labelMailServer";
            this.labelMailServer.Size = new System.Drawing.Size(100, 20);
            this.labelMailServer.TabIndex = 36;
            // 
            // smtpServerTextBox
            // 
            this.smtpServerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.smtpServerTextBox.Location = new System.Drawing.Point(113, 15);
            this.smtpServerTextBox.Name = "smtpServerTextBox";
            this.smtpServerTextBox.Size = new System.Drawing.Size(491, 20);
            this.smtpServerTextBox.TabIndex = 1;
            // 
            // labelToAddress
            // 
            this.labelToAddress.Location = new System.Drawing.Point(7, 98);
            this.labelToAddress.Name = "labelToAddress";
            this.labelToAddress.Size = new System.Drawing.Size(100, 22);
            this.labelToAddress.TabIndex = 33;
            // 
            // toAddressTextBox
            // 
            this.toAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toAddressTextBox.Location = new System.Drawing.Point(110, 98);
            this.toAddressTextBox.Name = "toAddressTextBox";
            this.toAddressTextBox.Size = new System.Drawing.Size(497, 20);
            this.toAddressTextBox.TabIndex = 10;
            // 
            // ignoreMailUICheckBox
            // 
            this.ignoreMailUICheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ignoreMailUICheckBox.Location = new System.Drawing.Point(110, 12);
            this.ignoreMailUICheckBox.Name = "ignoreMailUICheckBox";
            this.ignoreMailUICheckBox.Size = new System.Drawing.Size(497, 22);
            this.ignoreMailUICheckBox.TabIndex = 7;
            // 
            // showMailDialogCheckBox
            // 
            this.showMailDialogCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showMailDialogCheckBox.Location = new System.Drawing.Point(110, 40);
            this.showMailDialogCheckBox.Name = "showMailDialogCheckBox";
            this.showMailDialogCheckBox.Size = new System.Drawing.Size(497, 22);
            this.showMailDialogCheckBox.TabIndex = 8;
            // 
            // attachmentNameLabel
            // 
            this.attachmentNameLabel.Location = new System.Drawing.Point(4, 33);
            this.attachmentNameLabel.Name = "attachmentNameLabel";
            this.attachmentNameLabel.Size = new System.Drawing.Size(134, 18);
            this.attachmentNameLabel.TabIndex = 42;
            // 
            // attachmentNameTextBox
            // 
            this.attachmentNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentNameTextBox.Location = new System.Drawing.Point(144, 31);
            this.attachmentNameTextBox.Name = "attachmentNameTextBox";
            this.attachmentNameTextBox.Size = new System.Drawing.Size(460, 20);
            this.attachmentNameTextBox.TabIndex = 41;
            // 
            // useTemporaryFileCheckBox
            // 
            this.useTemporaryFileCheckBox.Location = new System.Drawing.Point(6, 6);
            this.useTemporaryFileCheckBox.Name = "useTemporaryFileCheckBox";
            this.useTemporaryFileCheckBox.Size = new System.Drawing.Size(593, 24);
            this.useTemporaryFileCheckBox.TabIndex = 0;
            this.useTemporaryFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.mailInterfaceTabPage);
            this.tabControl1.Controls.Add(this.mailMessageTabPage);
            this.tabControl1.Controls.Add(this.fileNameTabPage);
            this.tabControl1.Controls.Add(this.advancedTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(618, 405);
            this.tabControl1.TabIndex = 38;
            // 
            // mailInterfaceTabPage
            // 
            this.mailInterfaceTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.mailInterfaceTabPage.Controls.Add(this.timeoutNumericUpDown);
            this.mailInterfaceTabPage.Controls.Add(this.portNumberTextBox);
            this.mailInterfaceTabPage.Controls.Add(this.timeoutLabel);
            this.mailInterfaceTabPage.Controls.Add(this.smtpServerTextBox);
            this.mailInterfaceTabPage.Controls.Add(this.labelServerPort);
            this.mailInterfaceTabPage.Controls.Add(this.labelMailServer);
            this.mailInterfaceTabPage.Controls.Add(this.disableNTLMCheckBox);
            this.mailInterfaceTabPage.Controls.Add(this.userNameTextBox);
            this.mailInterfaceTabPage.Controls.Add(this.useSecureSocketsLayerCheckBox);
            this.mailInterfaceTabPage.Controls.Add(this.labelUserName);
            this.mailInterfaceTabPage.Controls.Add(this.labelUserPassword);
            this.mailInterfaceTabPage.Controls.Add(this.userPasswordTextBox);
            this.mailInterfaceTabPage.Location = new System.Drawing.Point(4, 22);
            this.mailInterfaceTabPage.Name = "mailInterfaceTabPage";
            this.mailInterfaceTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.mailInterfaceTabPage.Size = new System.Drawing.Size(610, 379);
            this.mailInterfaceTabPage.TabIndex = 0;
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.Location = new System.Drawing.Point(113, 184);
            this.timeoutNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            this.timeoutNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.timeoutNumericUpDown.TabIndex = 7;
            // 
            // portNumberTextBox
            // 
            this.portNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.portNumberTextBox.Location = new System.Drawing.Point(113, 42);
            this.portNumberTextBox.Name = "portNumberTextBox";
            this.portNumberTextBox.Size = new System.Drawing.Size(120, 20);
            this.portNumberTextBox.TabIndex = 2;
            this.portNumberTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.Location = new System.Drawing.Point(9, 186);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.Size = new System.Drawing.Size(100, 19);
            this.timeoutLabel.TabIndex = 42;
            // 
            // mailMessageTabPage
            // 
            this.mailMessageTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.mailMessageTabPage.Controls.Add(this.ignoreMailUICheckBox);
            this.mailMessageTabPage.Controls.Add(this.showMailDialogCheckBox);
            this.mailMessageTabPage.Controls.Add(this.toAddressTextBox);
            this.mailMessageTabPage.Controls.Add(this.bodyTextTextBox);
            this.mailMessageTabPage.Controls.Add(this.labelToAddress);
            this.mailMessageTabPage.Controls.Add(this.labelSubject);
            this.mailMessageTabPage.Controls.Add(this.fromAddressTextBox);
            this.mailMessageTabPage.Controls.Add(this.subjectTextBox);
            this.mailMessageTabPage.Controls.Add(this.labelFromAddress);
            this.mailMessageTabPage.Controls.Add(this.labelBodyText);
            this.mailMessageTabPage.Location = new System.Drawing.Point(4, 22);
            this.mailMessageTabPage.Name = "mailMessageTabPage";
            this.mailMessageTabPage.Size = new System.Drawing.Size(610, 379);
            this.mailMessageTabPage.TabIndex = 2;
            // 
            // fileNameTabPage
            // 
            this.fileNameTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.fileNameTabPage.Controls.Add(this.attachmentNameLabel);
            this.fileNameTabPage.Controls.Add(this.useTemporaryFileCheckBox);
            this.fileNameTabPage.Controls.Add(this.attachmentNameTextBox);
            this.fileNameTabPage.Location = new System.Drawing.Point(4, 22);
            this.fileNameTabPage.Name = "fileNameTabPage";
            this.fileNameTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.fileNameTabPage.Size = new System.Drawing.Size(610, 379);
            this.fileNameTabPage.TabIndex = 1;
            // 
            // advancedTabPage
            // 
            this.advancedTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.advancedTabPage.Controls.Add(this.conditionTextBox);
            this.advancedTabPage.Controls.Add(this.conditionLabel);
            this.advancedTabPage.Location = new System.Drawing.Point(4, 22);
            this.advancedTabPage.Name = "advancedTabPage";
            this.advancedTabPage.Size = new System.Drawing.Size(610, 379);
            this.advancedTabPage.TabIndex = 3;
            // 
            // conditionTextBox
            // 
            this.conditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionTextBox.Location = new System.Drawing.Point(189, 13);
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.Size = new System.Drawing.Size(418, 20);
            this.conditionTextBox.TabIndex = 10;
            // 
            // conditionLabel
            // 
            this.conditionLabel.Location = new System.Drawing.Point(12, 10);
            this.conditionLabel.Name = "conditionLabel";
            this.conditionLabel.Size = new System.Drawing.Size(171, 23);
            this.conditionLabel.TabIndex = 0;
            this.conditionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SMTPMailerSettingsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "SMTPMailerSettingsPage";
            this.Size = new System.Drawing.Size(618, 405);
            this.tabControl1.ResumeLayout(false);
            this.mailInterfaceTabPage.ResumeLayout(false);
            this.mailInterfaceTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            this.mailMessageTabPage.ResumeLayout(false);
            this.mailMessageTabPage.PerformLayout();
            this.fileNameTabPage.ResumeLayout(false);
            this.fileNameTabPage.PerformLayout();
            this.advancedTabPage.ResumeLayout(false);
            this.advancedTabPage.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
