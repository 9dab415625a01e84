/*
 * Binds a WebDAV settings object to a page of text boxes and check boxes, and lets the user try
 * the connection before saving. LoadData copies the values from editedSettings into the controls,
 * and FlushData copies them back. The Windows sign-in check box enables or disables the user name
 * and password fields. The test button sends the current, unsaved field values to
 * plugInMain.TestWebDAV and shows the result in a message box.
 */
using Vallator.Core.Localisation;
using ScanToPDF.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.WebDAV
{
    public class WebDAVSettingsPage : PluginPropertyPageBase<WebDAVSettings, PlugInMain>
    {
        private IContainer components;
        private TextBox webDAVRemoteFolderTextBox;
        private Label webDAVRemoteFolderLabel;
        private Label webDAVServerLabel;
        /// <summary>
        /// Holds the port as free text; it only becomes a number when FlushData parses it.
        /// </summary>
        private TextBox webDAVPortNumberTextBox;
        private CheckBox webDAVAutoCreateFolderCheckBox;
        private Label webDAVPortNumberLabel;
        /// <summary>
        /// Masked by the system password character set in InitializeComponent; FlushData stores its
        /// text as typed.
        /// </summary>
        private TextBox webDAVPasswordTextBox;
        private Label webDAVServerNameLabel;
        private Label webDAVPasswordLabel;
        private TextBox webDAVServerNameTextBox;
        private TextBox webDAVUserNameTextBox;
        private Label webDAVUserNameLabel;
        private CheckBox webDAVDeleteOutputFile;
        private Button webDAVTestConnexionButton;
        private Label webDAVBasePathLabel;
        private TextBox basePathTextBox;
        private System.Windows.Forms.Label webDAVLocalErrorFolderLabel;
        private System.Windows.Forms.TextBox webDAVLocalErrorFolderTextBox;
        /// <summary>
        /// Starts unchecked, which matches the enabled state of the credential fields, so they only
        /// change once this box changes.
        /// </summary>
        private CheckBox webDAVUseWindowsAuthenticationCheckBox;

        public WebDAVSettingsPage(PlugInMain plugInMain) : base(plugInMain)
        {
            try
            {
                this.InitializeComponent();
            }
            catch { }

            // Tests with whatever is on screen, not the saved settings, so the user can check
            // values before FlushData commits them.
            this.webDAVTestConnexionButton.Click += async (sender, e) =>
            {
                string url = this.webDAVServerNameTextBox.Text;

                // An empty server name makes the click do nothing, with no message shown.
                if (!string.IsNullOrEmpty(url))
                {
                    try
                    {
                        // The port goes out as raw text, so an empty or non-numeric port reaches
                        // TestWebDAV unchanged, unlike the -1 that FlushData stores.
                        WebDavTestResult webDavTestResult = await this.plugInMain.TestWebDAV(url, this.webDAVUserNameTextBox.Text, this.webDAVPasswordTextBox.Text, this.webDAVPortNumberTextBox.Text, this.basePathTextBox.Text, this.webDAVUseWindowsAuthenticationCheckBox.Checked);
                        this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Info, webDavTestResult.Message);
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the await is caught here and its message shown, so a
                        // failed connection never leaves the click handler.
                        this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Info, $"Could not connect to WebDAV server\n{ex.Message}");
                    }
                }
            };

            // LoadData assigning Checked also raises this event when the stored value differs, so
            // loaded settings set the right enabled state.
            this.webDAVUseWindowsAuthenticationCheckBox.CheckedChanged += (sender, e) =>
            {
                this.SetAuthentication(this.webDAVUseWindowsAuthenticationCheckBox.Checked);
            };
        }

        /// <summary>
        /// Only greys out the credential controls and keeps their text, so turning Windows sign-in
        /// off again brings back the earlier user name and password.
        /// </summary>
        private void SetAuthentication(bool useWindowsAuthentication)
        {
            this.webDAVUserNameLabel.Enabled = !useWindowsAuthentication;
            this.webDAVUserNameTextBox.Enabled = !useWindowsAuthentication;
            this.webDAVPasswordLabel.Enabled = !useWindowsAuthentication;
            this.webDAVPasswordTextBox.Enabled = !useWindowsAuthentication;
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            // With a null localiser the labels keep their current text and only the base class
            // runs.
            if (localiser != null)
            {
                this.webDAVServerLabel.Text = localiser.ResourceString("WebDAV.FileNameFormat.Text");
                this.webDAVServerNameLabel.Text = localiser.ResourceString("WebDAV.ServerName.Text");
                this.webDAVUserNameLabel.Text = localiser.ResourceString("WebDAV.UserName.Text");
                this.webDAVUseWindowsAuthenticationCheckBox.Text = localiser.ResourceString("WebDAV.UseWindowsAuthentication.Text");
                this.webDAVPasswordLabel.Text = localiser.ResourceString("WebDAV.Password.Text");
                this.webDAVPortNumberLabel.Text = localiser.ResourceString("WebDAV.PortNumber.Text");
                this.webDAVBasePathLabel.Text = localiser.ResourceString("WebDAV.BasePath.Text");
                this.webDAVRemoteFolderLabel.Text = localiser.ResourceString("WebDAV.RemoteFolder.Text");
                this.webDAVAutoCreateFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");
                this.webDAVDeleteOutputFile.Text = localiser.ResourceString("WebDAV.DeleteOutputFile.Text");
                this.webDAVLocalErrorFolderLabel.Text = localiser.ResourceString("WebDAV.ErrorFolder.Text");

                this.webDAVTestConnexionButton.Text = localiser.ResourceString("WebDAV.TestConnexionButton.Text");
            }
        }


        public override void LoadData()
        {
            base.LoadData();

            this.webDAVServerNameTextBox.Text = this.editedSettings.WebDAVServerName;

            this.webDAVUseWindowsAuthenticationCheckBox.Checked = this.editedSettings.WebDAVUseWindowsAuthentication;
            this.webDAVUserNameTextBox.Text = this.editedSettings.WebDAVUserName;
            this.webDAVPasswordTextBox.Text = this.editedSettings.WebDAVPassword;


            // A port of zero or less shows as an empty box, so a stored -1 from FlushData comes
            // back blank rather than as "-1".
            if (this.editedSettings.WebDAVPortNumber > 0)
            {

                this.webDAVPortNumberTextBox.Text = this.editedSettings.WebDAVPortNumber.ToString();
            }
            else
            {
                this.webDAVPortNumberTextBox.Text = string.Empty;
            }

            this.basePathTextBox.Text = this.editedSettings.WebDAVBasePath;

            this.webDAVRemoteFolderTextBox.Text = this.editedSettings.WebDAVRemoteFolder;
            this.webDAVAutoCreateFolderCheckBox.Checked = this.editedSettings.WebDAVAutoCreateFolder;
            this.webDAVDeleteOutputFile.Checked = this.editedSettings.DeleteOutputFile;
            this.webDAVLocalErrorFolderTextBox.Text = this.editedSettings.WebDAVErrorFolder;
        }

        public override void FlushData()
        {
            base.FlushData();

            this.editedSettings.WebDAVServerName = this.webDAVServerNameTextBox.Text;

            // The user name and password are saved even when Windows sign-in is on, because the
            // disabled boxes still hold their text.
            this.editedSettings.WebDAVUseWindowsAuthentication = this.webDAVUseWindowsAuthenticationCheckBox.Checked;
            this.editedSettings.WebDAVUserName = this.webDAVUserNameTextBox.Text;
            this.editedSettings.WebDAVPassword = this.webDAVPasswordTextBox.Text;

            int webDAVPortNumber;

            // For example, "8080" stores 8080, while "" or "abc" stores -1. Entering "0" stores 0,
            // which LoadData then shows as empty, so zero and blank look the same after a reload.
            if (!string.IsNullOrWhiteSpace(this.webDAVPortNumberTextBox.Text) && int.TryParse(this.webDAVPortNumberTextBox.Text, out webDAVPortNumber))
            {
                this.editedSettings.WebDAVPortNumber = webDAVPortNumber;
            }
            else
            {
                this.editedSettings.WebDAVPortNumber = -1;
            }

            this.editedSettings.WebDAVBasePath = this.basePathTextBox.Text;
            this.editedSettings.WebDAVRemoteFolder = this.webDAVRemoteFolderTextBox.Text;
            this.editedSettings.WebDAVAutoCreateFolder = this.webDAVAutoCreateFolderCheckBox.Checked;
            this.editedSettings.DeleteOutputFile = this.webDAVDeleteOutputFile.Checked;
            this.editedSettings.WebDAVErrorFolder = this.webDAVLocalErrorFolderTextBox.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base class handles
            // the rest of the control tree.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webDAVTestConnexionButton = new System.Windows.Forms.Button();
            this.webDAVDeleteOutputFile = new System.Windows.Forms.CheckBox();
            this.webDAVRemoteFolderTextBox = new System.Windows.Forms.TextBox();
            this.webDAVRemoteFolderLabel = new System.Windows.Forms.Label();
            this.webDAVServerLabel = new System.Windows.Forms.Label();
            this.webDAVPortNumberTextBox = new System.Windows.Forms.TextBox();
            this.webDAVAutoCreateFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.webDAVPortNumberLabel = new System.Windows.Forms.Label();
            this.webDAVPasswordTextBox = new System.Windows.Forms.TextBox();
            this.webDAVServerNameLabel = new System.Windows.Forms.Label();
            this.webDAVPasswordLabel = new System.Windows.Forms.Label();
            this.webDAVServerNameTextBox = new System.Windows.Forms.TextBox();
            this.webDAVUserNameTextBox = new System.Windows.Forms.TextBox();
            this.webDAVUserNameLabel = new System.Windows.Forms.Label();
            this.webDAVBasePathLabel = new System.Windows.Forms.Label();
            this.basePathTextBox = new System.Windows.Forms.TextBox();
            this.webDAVLocalErrorFolderLabel = new System.Windows.Forms.Label();
            this.webDAVLocalErrorFolderTextBox = new System.Windows.Forms.TextBox();
            this.webDAVUseWindowsAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // webDAVTestConnexionButton
            // 
            this.webDAVTestConnexionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVTestConnexionButton.Location = new System.Drawing.Point(416, 506);
            this.webDAVTestConnexionButton.Name = "webDAVTestConnexionButton";
            this.webDAVTestConnexionButton.Size = new System.Drawing.Size(210, 37);
            this.webDAVTestConnexionButton.TabIndex = 38;
            this.webDAVTestConnexionButton.UseVisualStyleBackColor = true;
            // 
            // webDAVDeleteOutputFile
            // 
            this.webDAVDeleteOutputFile.Location = new System.Drawing.Point(18, 411);
            this.webDAVDeleteOutputFile.Name = "webDAVDeleteOutputFile";
            this.webDAVDeleteOutputFile.Size = new System.Drawing.Size(451, 28);
            this.webDAVDeleteOutputFile.TabIndex = 37;
            // 
            // webDAVRemoteFolderTextBox
            // 
            this.webDAVRemoteFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVRemoteFolderTextBox.Location = new System.Drawing.Point(151, 304);
            this.webDAVRemoteFolderTextBox.Name = "webDAVRemoteFolderTextBox";
            this.webDAVRemoteFolderTextBox.Size = new System.Drawing.Size(475, 31);
            this.webDAVRemoteFolderTextBox.TabIndex = 34;
            // 
            // webDAVRemoteFolderLabel
            // 
            this.webDAVRemoteFolderLabel.Location = new System.Drawing.Point(15, 306);
            this.webDAVRemoteFolderLabel.Name = "webDAVRemoteFolderLabel";
            this.webDAVRemoteFolderLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVRemoteFolderLabel.TabIndex = 35;
            this.webDAVRemoteFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVServerLabel
            // 
            this.webDAVServerLabel.Location = new System.Drawing.Point(19, 29);
            this.webDAVServerLabel.Name = "webDAVServerLabel";
            this.webDAVServerLabel.Size = new System.Drawing.Size(126, 20);
            this.webDAVServerLabel.TabIndex = 25;
            this.webDAVServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.webDAVServerLabel.Visible = false;
            // 
            // webDAVPortNumberTextBox
            // 
            this.webDAVPortNumberTextBox.Location = new System.Drawing.Point(151, 227);
            this.webDAVPortNumberTextBox.Name = "webDAVPortNumberTextBox";
            this.webDAVPortNumberTextBox.Size = new System.Drawing.Size(119, 31);
            this.webDAVPortNumberTextBox.TabIndex = 32;
            this.webDAVPortNumberTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // webDAVAutoCreateFolderCheckBox
            // 
            this.webDAVAutoCreateFolderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVAutoCreateFolderCheckBox.Location = new System.Drawing.Point(151, 367);
            this.webDAVAutoCreateFolderCheckBox.Name = "webDAVAutoCreateFolderCheckBox";
            this.webDAVAutoCreateFolderCheckBox.Size = new System.Drawing.Size(475, 28);
            this.webDAVAutoCreateFolderCheckBox.TabIndex = 21;
            // 
            // webDAVPortNumberLabel
            // 
            this.webDAVPortNumberLabel.Location = new System.Drawing.Point(15, 233);
            this.webDAVPortNumberLabel.Name = "webDAVPortNumberLabel";
            this.webDAVPortNumberLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVPortNumberLabel.TabIndex = 33;
            this.webDAVPortNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVPasswordTextBox
            // 
            this.webDAVPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVPasswordTextBox.Location = new System.Drawing.Point(151, 166);
            this.webDAVPasswordTextBox.Name = "webDAVPasswordTextBox";
            this.webDAVPasswordTextBox.PasswordChar = '*';
            this.webDAVPasswordTextBox.Size = new System.Drawing.Size(475, 31);
            this.webDAVPasswordTextBox.TabIndex = 30;
            this.webDAVPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // webDAVServerNameLabel
            // 
            this.webDAVServerNameLabel.Location = new System.Drawing.Point(15, 29);
            this.webDAVServerNameLabel.Name = "webDAVServerNameLabel";
            this.webDAVServerNameLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVServerNameLabel.TabIndex = 27;
            this.webDAVServerNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVPasswordLabel
            // 
            this.webDAVPasswordLabel.Location = new System.Drawing.Point(15, 171);
            this.webDAVPasswordLabel.Name = "webDAVPasswordLabel";
            this.webDAVPasswordLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVPasswordLabel.TabIndex = 31;
            this.webDAVPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVServerNameTextBox
            // 
            this.webDAVServerNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVServerNameTextBox.Location = new System.Drawing.Point(151, 24);
            this.webDAVServerNameTextBox.Name = "webDAVServerNameTextBox";
            this.webDAVServerNameTextBox.Size = new System.Drawing.Size(475, 31);
            this.webDAVServerNameTextBox.TabIndex = 26;
            // 
            // webDAVUserNameTextBox
            // 
            this.webDAVUserNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVUserNameTextBox.Location = new System.Drawing.Point(151, 125);
            this.webDAVUserNameTextBox.Name = "webDAVUserNameTextBox";
            this.webDAVUserNameTextBox.Size = new System.Drawing.Size(475, 31);
            this.webDAVUserNameTextBox.TabIndex = 28;
            // 
            // webDAVUserNameLabel
            // 
            this.webDAVUserNameLabel.Location = new System.Drawing.Point(15, 130);
            this.webDAVUserNameLabel.Name = "webDAVUserNameLabel";
            this.webDAVUserNameLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVUserNameLabel.TabIndex = 29;
            this.webDAVUserNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVBasePathLabel
            // 
            this.webDAVBasePathLabel.Location = new System.Drawing.Point(15, 271);
            this.webDAVBasePathLabel.Name = "webDAVBasePathLabel";
            this.webDAVBasePathLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVBasePathLabel.TabIndex = 35;
            this.webDAVBasePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // basePathTextBox
            // 
            this.basePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.basePathTextBox.Location = new System.Drawing.Point(151, 266);
            this.basePathTextBox.Name = "basePathTextBox";
            this.basePathTextBox.Size = new System.Drawing.Size(475, 31);
            this.basePathTextBox.TabIndex = 34;
            // 
            // webDAVLocalErrorFolderLabel
            // 
            this.webDAVLocalErrorFolderLabel.Location = new System.Drawing.Point(15, 450);
            this.webDAVLocalErrorFolderLabel.Name = "webDAVLocalErrorFolderLabel";
            this.webDAVLocalErrorFolderLabel.Size = new System.Drawing.Size(130, 20);
            this.webDAVLocalErrorFolderLabel.TabIndex = 35;
            this.webDAVLocalErrorFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // webDAVLocalErrorFolderTextBox
            // 
            this.webDAVLocalErrorFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVLocalErrorFolderTextBox.Location = new System.Drawing.Point(151, 445);
            this.webDAVLocalErrorFolderTextBox.Name = "webDAVLocalErrorFolderTextBox";
            this.webDAVLocalErrorFolderTextBox.Size = new System.Drawing.Size(475, 31);
            this.webDAVLocalErrorFolderTextBox.TabIndex = 34;
            // 
            // webDAVUseWindowsAuthenticationCheckBox
            // 
            this.webDAVUseWindowsAuthenticationCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webDAVUseWindowsAuthenticationCheckBox.Location = new System.Drawing.Point(151, 89);
            this.webDAVUseWindowsAuthenticationCheckBox.Name = "webDAVUseWindowsAuthenticationCheckBox";
            this.webDAVUseWindowsAuthenticationCheckBox.Size = new System.Drawing.Size(475, 28);
            this.webDAVUseWindowsAuthenticationCheckBox.TabIndex = 21;
            // 
            // WebDAVSettingsPage
            // 
            this.Controls.Add(this.webDAVTestConnexionButton);
            this.Controls.Add(this.webDAVDeleteOutputFile);
            this.Controls.Add(this.webDAVUserNameLabel);
            this.Controls.Add(this.basePathTextBox);
            this.Controls.Add(this.webDAVLocalErrorFolderTextBox);
            this.Controls.Add(this.webDAVRemoteFolderTextBox);
            this.Controls.Add(this.webDAVBasePathLabel);
            this.Controls.Add(this.webDAVLocalErrorFolderLabel);
            this.Controls.Add(this.webDAVUserNameTextBox);
            this.Controls.Add(this.webDAVRemoteFolderLabel);
            this.Controls.Add(this.webDAVServerNameTextBox);
            this.Controls.Add(this.webDAVServerLabel);
            this.Controls.Add(this.webDAVPasswordLabel);
            this.Controls.Add(this.webDAVPortNumberTextBox);
            this.Controls.Add(this.webDAVServerNameLabel);
            this.Controls.Add(this.webDAVUseWindowsAuthenticationCheckBox);
            this.Controls.Add(this.webDAVAutoCreateFolderCheckBox);
            this.Controls.Add(this.webDAVPasswordTextBox);
            this.Controls.Add(this.webDAVPortNumberLabel);
            this.Name = "WebDAVSettingsPage";
            this.Size = new System.Drawing.Size(642, 607);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
