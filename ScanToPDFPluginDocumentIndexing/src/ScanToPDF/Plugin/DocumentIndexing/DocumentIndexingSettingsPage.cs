/*
 * Property page that previews the configured indexing fields and opens the full configuration
 * editor. LoadData rebuilds the preview from the plug-in's current settings through
 * GetDynamicFormFields each time it runs, and the Edit button opens the configuration form on the
 * profile's XML file, or on Default.xml when the page is not profile dependent.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
	using System.Collections.Generic;
	using System.Windows.Forms;

    /// <summary>
    /// Document Indexing options
    /// </summary>
    public class DocumentIndexingSettingsPage : UI.PluginPropertyPageBase<DocumentIndexingSettings, PlugInMain> {
        public DocumentIndexingSettingsPage(PlugInMain plugInMain)
            : base(plugInMain) {
            // Any exception during setup is swallowed, so the constructor does not throw, though a
            // failure can leave cmdEdit without its click handler.
            try {
                InitializeComponent();

                cmdEdit.Click += (sender, e) => {
                    // With profile Invoices the form is given Invoices.xml; the using block
                    // disposes the form once the modal dialog closes.
                    var docProfileFileName = IsDocumentProfileDependent
                                                  ? plugInMain.ScanToPDFInstance.DocumentProfile + ".xml"
                                                  : "Default.xml";
                    using (
                        var frm =
                            new DocumentIndexingConfig.DocumentIndexingSettingsMainForm(plugInMain.ScanToPDFInstance.Localiser,
                                                                                        plugInMain.PlugInDataFolder,
                                                                                        docProfileFileName,
                                                                                        false)) {
                        frm.ShowDialog();
                    }
                };
            } catch {}
        }

        public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser) {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null) {
                cmdEdit.Text = localiser.ResourceString("Standard.CmdEdit");
            }
        }

        public override void LoadData() {
            base.LoadData();
            DataLoaded = false;

            // The previous preview is taken out of the group box before it is disposed, so each
            // call leaves exactly one preview form hosted; errors while removing are ignored.
            if (dynaForm != null) {
                try {
                    docindexingConfigGroupBox.Controls.Remove(dynaForm);
                    dynaForm.Dispose();
                } catch {}
            }

            // Built fresh from the current settings, so field changes in them appear on the next
            // LoadData.
            dynaForm = plugInMain.PlugInSettings.GetDynamicFormFields();
            dynaForm.Dock = DockStyle.Fill;
            dynaForm.Visible = true;
            dynaForm.Enabled = true;
            docindexingConfigGroupBox.Controls.Add(dynaForm);

            string profile = IsDocumentProfileDependent
                                 ? plugInMain.ScanToPDFInstance.DocumentProfile
                                 : "Default";
            // The caption resource receives the profile name, or Default, as its only format
            // argument.
            docindexingConfigGroupBox.Text = plugInMain.ScanToPDFInstance.Localiser.ResourceString(
                "DocumentIndexingConfig.DocPreviewForm.Text", new object[] {profile});
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private members

        private DynaForm dynaForm;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox docindexingConfigGroupBox;
        private System.Windows.Forms.Button cmdEdit;

        #region Designer code

        private void InitializeComponent() {
            this.docindexingConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // docindexingConfigGroupBox
            // 
            this.docindexingConfigGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.docindexingConfigGroupBox.Location = new System.Drawing.Point(3, 3);
            this.docindexingConfigGroupBox.Name = "docindexingConfigGroupBox";
            this.docindexingConfigGroupBox.Size = new System.Drawing.Size(487, 357);
            this.docindexingConfigGroupBox.TabIndex = 0;
            this.docindexingConfigGroupBox.TabStop = false;
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.Location = new System.Drawing.Point(408, 366);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(82, 23);
            this.cmdEdit.TabIndex = 8;
            this.cmdEdit.UseVisualStyleBackColor = true;
            // 
            // DocumentIndexingSettingsPage
            // 
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.docindexingConfigGroupBox);
            this.Name = "DocumentIndexingSettingsPage";
            this.Size = new System.Drawing.Size(493, 392);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
