namespace ScanToPDF.Plugin.PDFImport
{
    partial class PDFImportSettingsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.PDFImportGroupBox = new System.Windows.Forms.GroupBox();
            this.contentPreservationComboBox = new System.Windows.Forms.ComboBox();
            this.contentPreservationLabel = new System.Windows.Forms.Label();
            this.doNotAlwaysRenderCheckBox = new System.Windows.Forms.CheckBox();
            this.collectTextDataCheckBox = new System.Windows.Forms.CheckBox();
            this.monochromeRender = new System.Windows.Forms.RadioButton();
            this.grayscaleRender = new System.Windows.Forms.RadioButton();
            this.colourRender = new System.Windows.Forms.RadioButton();
            this.RenderResolutionUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelResolution = new System.Windows.Forms.Label();
            this.PDFImportGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RenderResolutionUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // PDFImportGroupBox
            // 
            this.PDFImportGroupBox.Controls.Add(this.contentPreservationComboBox);
            this.PDFImportGroupBox.Controls.Add(this.contentPreservationLabel);
            this.PDFImportGroupBox.Controls.Add(this.doNotAlwaysRenderCheckBox);
            this.PDFImportGroupBox.Controls.Add(this.collectTextDataCheckBox);
            this.PDFImportGroupBox.Controls.Add(this.monochromeRender);
            this.PDFImportGroupBox.Controls.Add(this.grayscaleRender);
            this.PDFImportGroupBox.Controls.Add(this.colourRender);
            this.PDFImportGroupBox.Controls.Add(this.RenderResolutionUpDown);
            this.PDFImportGroupBox.Controls.Add(this.labelResolution);
            this.PDFImportGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PDFImportGroupBox.Location = new System.Drawing.Point(0, 0);
            this.PDFImportGroupBox.Name = "PDFImportGroupBox";
            this.PDFImportGroupBox.Size = new System.Drawing.Size(463, 298);
            this.PDFImportGroupBox.TabIndex = 44;
            this.PDFImportGroupBox.TabStop = false;
            // 
            // contentPreservationComboBox
            // 
            this.contentPreservationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contentPreservationComboBox.FormattingEnabled = true;
            this.contentPreservationComboBox.Location = new System.Drawing.Point(256, 191);
            this.contentPreservationComboBox.Name = "contentPreservationComboBox";
            this.contentPreservationComboBox.Size = new System.Drawing.Size(198, 32);
            this.contentPreservationComboBox.TabIndex = 54;
            // 
            // contentPreservationLabel
            // 
            this.contentPreservationLabel.Location = new System.Drawing.Point(7, 196);
            this.contentPreservationLabel.Name = "contentPreservationLabel";
            this.contentPreservationLabel.Size = new System.Drawing.Size(243, 23);
            this.contentPreservationLabel.TabIndex = 53;
            // 
            // doNotAlwaysRenderCheckBox
            // 
            this.doNotAlwaysRenderCheckBox.AutoSize = true;
            this.doNotAlwaysRenderCheckBox.Location = new System.Drawing.Point(10, 163);
            this.doNotAlwaysRenderCheckBox.Name = "doNotAlwaysRenderCheckBox";
            this.doNotAlwaysRenderCheckBox.Size = new System.Drawing.Size(22, 21);
            this.doNotAlwaysRenderCheckBox.TabIndex = 52;
            this.doNotAlwaysRenderCheckBox.UseVisualStyleBackColor = true;
            // 
            // collectTextDataCheckBox
            // 
            this.collectTextDataCheckBox.AutoSize = true;
            this.collectTextDataCheckBox.Location = new System.Drawing.Point(10, 130);
            this.collectTextDataCheckBox.Name = "collectTextDataCheckBox";
            this.collectTextDataCheckBox.Size = new System.Drawing.Size(22, 21);
            this.collectTextDataCheckBox.TabIndex = 51;
            this.collectTextDataCheckBox.UseVisualStyleBackColor = true;
            // 
            // monochromeRender
            // 
            this.monochromeRender.AutoSize = true;
            this.monochromeRender.Location = new System.Drawing.Point(10, 99);
            this.monochromeRender.Name = "monochromeRender";
            this.monochromeRender.Size = new System.Drawing.Size(21, 20);
            this.monochromeRender.TabIndex = 50;
            this.monochromeRender.TabStop = true;
            this.monochromeRender.UseVisualStyleBackColor = true;
            // 
            // grayscaleRender
            // 
            this.grayscaleRender.AutoSize = true;
            this.grayscaleRender.Location = new System.Drawing.Point(10, 76);
            this.grayscaleRender.Name = "grayscaleRender";
            this.grayscaleRender.Size = new System.Drawing.Size(21, 20);
            this.grayscaleRender.TabIndex = 50;
            this.grayscaleRender.TabStop = true;
            this.grayscaleRender.UseVisualStyleBackColor = true;
            // 
            // colourRender
            // 
            this.colourRender.AutoSize = true;
            this.colourRender.Location = new System.Drawing.Point(10, 53);
            this.colourRender.Name = "colourRender";
            this.colourRender.Size = new System.Drawing.Size(21, 20);
            this.colourRender.TabIndex = 50;
            this.colourRender.TabStop = true;
            this.colourRender.UseVisualStyleBackColor = true;
            // 
            // RenderResolutionUpDown
            // 
            this.RenderResolutionUpDown.DecimalPlaces = 1;
            this.RenderResolutionUpDown.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.RenderResolutionUpDown.Location = new System.Drawing.Point(256, 19);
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
            this.RenderResolutionUpDown.Size = new System.Drawing.Size(61, 29);
            this.RenderResolutionUpDown.TabIndex = 8;
            this.RenderResolutionUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RenderResolutionUpDown.Value = new decimal(new int[] {
            20000,
            0,
            0,
            131072});
            // 
            // labelResolution
            // 
            this.labelResolution.Location = new System.Drawing.Point(7, 19);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(243, 20);
            this.labelResolution.TabIndex = 48;
            this.labelResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PDFImportSettingsPage
            // 
            this.Controls.Add(this.PDFImportGroupBox);
            this.Name = "PDFImportSettingsPage";
            this.Size = new System.Drawing.Size(463, 298);
            this.PDFImportGroupBox.ResumeLayout(false);
            this.PDFImportGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RenderResolutionUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox PDFImportGroupBox;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.NumericUpDown RenderResolutionUpDown;
        private System.Windows.Forms.RadioButton monochromeRender;
        private System.Windows.Forms.RadioButton grayscaleRender;
        private System.Windows.Forms.RadioButton colourRender;
        private System.Windows.Forms.CheckBox collectTextDataCheckBox;
        private System.Windows.Forms.CheckBox doNotAlwaysRenderCheckBox;
        private System.Windows.Forms.Label contentPreservationLabel;
        private System.Windows.Forms.ComboBox contentPreservationComboBox;
    }
}
