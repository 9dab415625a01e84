/*
 * Provides the WinForms page that edits a PDFExportSettings instance. LoadData copies the edited
 * settings into the controls, FlushData writes the controls back, and
 * LoadLanguageDependentResources fills the captions from a localiser. The image format list is
 * built from the PDFExportFormat names. The resolution spinner set up in InitializeComponent
 * allows 50 to 600 in steps of 30, with one decimal place, and starts at 200.
 */
namespace ScanToPDF.Plugin.PDFExport
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Vallator;
    using Vallator.Core.Localisation;
    using ScanToPDF.UI;
    using ScanToPDFUI.WinForms.Controls;

    public class PDFExportSettingsPage : PluginPropertyPageBase<PDFExportSettings, PlugInMain>
    {
        #region Controls and Variables

        private IContainer components = null;
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox fileNameFormatTextBox;
        private Label labelFileNameFormat;
        private CheckBox autoCreateFolderCheckBox;
        private Label labelImageFileFormat;
        private CheckBox exportToBWCheckBox;
        private ComboBox imageFileFormatComboBox;
        private NumericUpDown RenderResolutionUpDown;
        private Label labelResolution;
        private CheckBox deleteOutputPDFFileCheckBox;

        #endregion

        //-----------------------------------------
        #region Contructors etc.

        public PDFExportSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            // Exceptions from designer setup are ignored; the expression box is then bound to the
            // host instance taken from the plugin.
            try { InitializeComponent(); }
            catch { };

            this.fileNameFormatTextBox.Initialise(plugInMain.ScanToPDFInstance);
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

        #region Localisation resources
            // With a null localiser the captions stay as the designer left them, which is empty
            // for these controls.
            if (localiser != null)
        {
            this.labelFileNameFormat.Text = localiser.ResourceString("PDFExport.FileNameFormat.Text");
            this.labelImageFileFormat.Text = localiser.ResourceString("PDFExport.ImageFileFormat.Text");
            this.exportToBWCheckBox.Text = localiser.ResourceString("PDFExport.RenderToBW.Text");
            this.labelResolution.Text = localiser.ResourceString("PDFExport.RenderResolution.Text");
            this.autoCreateFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");
            this.deleteOutputPDFFileCheckBox.Text = localiser.ResourceString("PDFExport.DeleteOutputPDFFile.Text");
        }
        #endregion
        }


        #endregion

        public override void LoadData()
        {
            #region Load

            base.LoadData();

            // The base class loads editedSettings first; each control then mirrors one field of
            // it.
            this.autoCreateFolderCheckBox.Checked = base.editedSettings.AutoCreateFolder;
            this.fileNameFormatTextBox.Text = base.editedSettings.FileNameFormat;
            this.exportToBWCheckBox.Checked = base.editedSettings.ExportToBW;
            // NumericUpDown throws for values outside its 50–600 range, so a stored resolution
            // such as 30 from imported XML ends LoadData here, before the remaining controls are
            // set.
            this.RenderResolutionUpDown.Value = (decimal)base.editedSettings.RenderResolution;
            this.deleteOutputPDFFileCheckBox.Checked = base.editedSettings.DeleteOutputPDF;

            try
            {
                // The list receives the five enum names; the item to select is the GDI+
                // ImageFormat's ToString, which gives the same names (Tiff, Jpeg, Png, Gif, Bmp)
                // for these formats. Failures are only traced when error tracing is on.
                WinformsHelper.LoadListControl(imageFileFormatComboBox, System.Enum.GetNames(typeof(PDFExportFormat)), base.editedSettings.ImageFormat.ToString());
        }
            catch (Exception ex)
            {
                if (base.plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                    base.plugInMain.ScanToPDFInstance.WriteLine(base.plugInMain.InternalName, "Exception in LoadData:\n" + ex.Message);
            }
            #endregion
        }

        public override void FlushData()
        {
            #region Flush

            // The base flush runs before the fields are copied back from the controls.
            base.FlushData();

            base.editedSettings.AutoCreateFolder = this.autoCreateFolderCheckBox.Checked;
            base.editedSettings.FileNameFormat = this.fileNameFormatTextBox.Text;
            base.editedSettings.ExportToBW = this.exportToBWCheckBox.Checked;
            base.editedSettings.RenderResolution = (float)this.RenderResolutionUpDown.Value;
            try {
                // Parsed case-sensitively from the combo text; if nothing is selected the parse
                // fails and the previous format is kept.
                base.editedSettings.PDFExportFormat = (PDFExportFormat)Enum.Parse(typeof(PDFExportFormat), this.imageFileFormatComboBox.Text);
            } catch { }
            base.editedSettings.DeleteOutputPDF = this.deleteOutputPDFFileCheckBox.Checked;

            #endregion
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the component container before deferring to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileNameFormatTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.labelFileNameFormat = new System.Windows.Forms.Label();
            this.autoCreateFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.labelImageFileFormat = new System.Windows.Forms.Label();
            this.exportToBWCheckBox = new System.Windows.Forms.CheckBox();
            this.imageFileFormatComboBox = new System.Windows.Forms.ComboBox();
            this.RenderResolutionUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelResolution = new System.Windows.Forms.Label();
            this.deleteOutputPDFFileCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.RenderResolutionUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // fileNameFormatTextBox
            // 
            this.fileNameFormatTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.fileNameFormatTextBox.Location = new System.Drawing.Point(149, 7);
            this.fileNameFormatTextBox.Name = "fileNameFormatTextBox";
            this.fileNameFormatTextBox.Size = new System.Drawing.Size(520, 20);
            this.fileNameFormatTextBox.TabIndex = 20;
            // 
            // labelFileNameFormat
            // 
            this.labelFileNameFormat.Location = new System.Drawing.Point(13, 7);
            this.labelFileNameFormat.Name = "labelFileNameFormat";
            this.labelFileNameFormat.Size = new System.Drawing.Size(128, 20);
            this.labelFileNameFormat.TabIndex = 25;
            this.labelFileNameFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // autoCreateFolderCheckBox
            // 
            this.autoCreateFolderCheckBox.Location = new System.Drawing.Point(149, 38);
            this.autoCreateFolderCheckBox.Name = "autoCreateFolderCheckBox";
            this.autoCreateFolderCheckBox.Size = new System.Drawing.Size(352, 17);
            this.autoCreateFolderCheckBox.TabIndex = 21;
            // 
            // labelImageFileFormat
            // 
            this.labelImageFileFormat.Location = new System.Drawing.Point(13, 70);
            this.labelImageFileFormat.Name = "labelImageFileFormat";
            this.labelImageFileFormat.Size = new System.Drawing.Size(128, 18);
            this.labelImageFileFormat.TabIndex = 24;
            this.labelImageFileFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // exportToBWCheckBox
            // 
            this.exportToBWCheckBox.Location = new System.Drawing.Point(149, 145);
            this.exportToBWCheckBox.Name = "exportToBWCheckBox";
            this.exportToBWCheckBox.Size = new System.Drawing.Size(367, 18);
            this.exportToBWCheckBox.TabIndex = 22;
            // 
            // imageFileFormatComboBox
            // 
            this.imageFileFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageFileFormatComboBox.Location = new System.Drawing.Point(149, 70);
            this.imageFileFormatComboBox.Name = "imageFileFormatComboBox";
            this.imageFileFormatComboBox.Size = new System.Drawing.Size(121, 21);
            this.imageFileFormatComboBox.TabIndex = 23;
            // 
            // RenderResolutionUpDown
            // 
            this.RenderResolutionUpDown.DecimalPlaces = 1;
            this.RenderResolutionUpDown.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.RenderResolutionUpDown.Location = new System.Drawing.Point(149, 113);
            this.RenderResolutionUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            131072});
            this.RenderResolutionUpDown.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            131072});
            this.RenderResolutionUpDown.Name = "RenderResolutionUpDown";
            this.RenderResolutionUpDown.Size = new System.Drawing.Size(51, 20);
            this.RenderResolutionUpDown.TabIndex = 49;
            this.RenderResolutionUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RenderResolutionUpDown.Value = new decimal(new int[] {
            20000,
            0,
            0,
            131072});
            // 
            // labelResolution
            // 
            this.labelResolution.Location = new System.Drawing.Point(13, 113);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(128, 20);
            this.labelResolution.TabIndex = 50;
            this.labelResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deleteOutputPDFFileCheckBox
            // 
            this.deleteOutputPDFFileCheckBox.Location = new System.Drawing.Point(149, 178);
            this.deleteOutputPDFFileCheckBox.Name = "deleteOutputPDFFileCheckBox";
            this.deleteOutputPDFFileCheckBox.Size = new System.Drawing.Size(367, 18);
            this.deleteOutputPDFFileCheckBox.TabIndex = 22;
            // 
            // PDFExportSettingsPage
            // 
            this.Controls.Add(this.fileNameFormatTextBox);
            this.Controls.Add(this.imageFileFormatComboBox);
            this.Controls.Add(this.labelFileNameFormat);
            this.Controls.Add(this.RenderResolutionUpDown);
            this.Controls.Add(this.autoCreateFolderCheckBox);
            this.Controls.Add(this.deleteOutputPDFFileCheckBox);
            this.Controls.Add(this.labelImageFileFormat);
            this.Controls.Add(this.exportToBWCheckBox);
            this.Controls.Add(this.labelResolution);
            this.Name = "PDFExportSettingsPage";
            this.Size = new System.Drawing.Size(682, 219);
            ((System.ComponentModel.ISupportInitialize)(this.RenderResolutionUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
