namespace ScanToPDF.Plugin.FilePrint
{
	partial class FilePrintSettingsPage
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components!=null){
					components.Dispose();
					components = null;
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
			this.components = new System.ComponentModel.Container();
			this.filePrintGroupBox = new System.Windows.Forms.GroupBox();
			this.dynamicPrinterNameTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
			this.dynamicPrinterNameLabel = new System.Windows.Forms.Label();
			this.showPrinterSelectionDialogCheckBox = new System.Windows.Forms.CheckBox();
			this.printOnlySaveButtonIsDefaultCheckBox = new System.Windows.Forms.CheckBox();
			this.showPrintOnlySaveButtonCheckBox = new System.Windows.Forms.CheckBox();
			this.autoPrintVisibleOnUICheckBox = new System.Windows.Forms.CheckBox();
			this.printTriggerLabel = new System.Windows.Forms.Label();
			this.stopIfPrintCancelledCheckBox = new System.Windows.Forms.CheckBox();
			this.autoRotateCheckBox = new System.Windows.Forms.CheckBox();
			this.printTriggerComboBox = new System.Windows.Forms.ComboBox();
			this.printersComboBox = new System.Windows.Forms.ComboBox();
			this.printersLabel = new System.Windows.Forms.Label();
			this.cancelPrintIfInvalidCheckBox = new System.Windows.Forms.CheckBox();
			this.printPreviewCheckBox = new System.Windows.Forms.CheckBox();
			this.filePrintGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// filePrintGroupBox
			// 
			this.filePrintGroupBox.Controls.Add(this.dynamicPrinterNameTextBox);
			this.filePrintGroupBox.Controls.Add(this.dynamicPrinterNameLabel);
			this.filePrintGroupBox.Controls.Add(this.showPrinterSelectionDialogCheckBox);
			this.filePrintGroupBox.Controls.Add(this.printOnlySaveButtonIsDefaultCheckBox);
			this.filePrintGroupBox.Controls.Add(this.showPrintOnlySaveButtonCheckBox);
			this.filePrintGroupBox.Controls.Add(this.autoPrintVisibleOnUICheckBox);
			this.filePrintGroupBox.Controls.Add(this.printTriggerLabel);
			this.filePrintGroupBox.Controls.Add(this.stopIfPrintCancelledCheckBox);
			this.filePrintGroupBox.Controls.Add(this.autoRotateCheckBox);
			this.filePrintGroupBox.Controls.Add(this.printTriggerComboBox);
			this.filePrintGroupBox.Controls.Add(this.printersComboBox);
			this.filePrintGroupBox.Controls.Add(this.printersLabel);
			this.filePrintGroupBox.Controls.Add(this.cancelPrintIfInvalidCheckBox);
			this.filePrintGroupBox.Controls.Add(this.printPreviewCheckBox);
			this.filePrintGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filePrintGroupBox.Location = new System.Drawing.Point(0, 0);
			this.filePrintGroupBox.Name = "filePrintGroupBox";
			this.filePrintGroupBox.Size = new System.Drawing.Size(586, 443);
			this.filePrintGroupBox.TabIndex = 45;
			this.filePrintGroupBox.TabStop = false;
			// 
			// dynamicPrinterNameTextBox
			// 
			this.dynamicPrinterNameTextBox.AcceptReturns = false;
			this.dynamicPrinterNameTextBox.AcceptTabs = false;
			this.dynamicPrinterNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.dynamicPrinterNameTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.dynamicPrinterNameTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
			this.dynamicPrinterNameTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.dynamicPrinterNameTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.dynamicPrinterNameTextBox.Location = new System.Drawing.Point(218, 84);
			this.dynamicPrinterNameTextBox.Name = "dynamicPrinterNameTextBox";
			this.dynamicPrinterNameTextBox.SearchGlobal = false;
			this.dynamicPrinterNameTextBox.SingleLineMode = true;
			this.dynamicPrinterNameTextBox.Size = new System.Drawing.Size(358, 20);
			this.dynamicPrinterNameTextBox.TabIndex = 2;
			this.dynamicPrinterNameTextBox.Text = "";
			// 
			// dynamicPrinterNameLabel
			// 
			this.dynamicPrinterNameLabel.Location = new System.Drawing.Point(8, 83);
			this.dynamicPrinterNameLabel.Name = "dynamicPrinterNameLabel";
			this.dynamicPrinterNameLabel.Size = new System.Drawing.Size(200, 21);
			this.dynamicPrinterNameLabel.TabIndex = 22;
			this.dynamicPrinterNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// showPrinterSelectionDialogCheckBox
			// 
			this.showPrinterSelectionDialogCheckBox.Location = new System.Drawing.Point(11, 19);
			this.showPrinterSelectionDialogCheckBox.Name = "showPrinterSelectionDialogCheckBox";
			this.showPrinterSelectionDialogCheckBox.Size = new System.Drawing.Size(503, 24);
			this.showPrinterSelectionDialogCheckBox.TabIndex = 0;
			this.showPrinterSelectionDialogCheckBox.UseVisualStyleBackColor = true;
			this.showPrinterSelectionDialogCheckBox.CheckedChanged += new System.EventHandler(this.showPrinterSelectionDialogCheckBox_CheckedChanged);
			// 
			// printOnlySaveButtonIsDefaultCheckBox
			// 
			this.printOnlySaveButtonIsDefaultCheckBox.Location = new System.Drawing.Point(11, 353);
			this.printOnlySaveButtonIsDefaultCheckBox.Name = "printOnlySaveButtonIsDefaultCheckBox";
			this.printOnlySaveButtonIsDefaultCheckBox.Size = new System.Drawing.Size(512, 24);
			this.printOnlySaveButtonIsDefaultCheckBox.TabIndex = 10;
			// 
			// showPrintOnlySaveButtonCheckBox
			// 
			this.showPrintOnlySaveButtonCheckBox.Location = new System.Drawing.Point(11, 323);
			this.showPrintOnlySaveButtonCheckBox.Name = "showPrintOnlySaveButtonCheckBox";
			this.showPrintOnlySaveButtonCheckBox.Size = new System.Drawing.Size(512, 24);
			this.showPrintOnlySaveButtonCheckBox.TabIndex = 9;
			// 
			// autoPrintVisibleOnUICheckBox
			// 
			this.autoPrintVisibleOnUICheckBox.Location = new System.Drawing.Point(11, 290);
			this.autoPrintVisibleOnUICheckBox.Name = "autoPrintVisibleOnUICheckBox";
			this.autoPrintVisibleOnUICheckBox.Size = new System.Drawing.Size(512, 24);
			this.autoPrintVisibleOnUICheckBox.TabIndex = 8;
			// 
			// printTriggerLabel
			// 
			this.printTriggerLabel.Location = new System.Drawing.Point(11, 231);
			this.printTriggerLabel.Name = "printTriggerLabel";
			this.printTriggerLabel.Size = new System.Drawing.Size(194, 23);
			this.printTriggerLabel.TabIndex = 5;
			this.printTriggerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// stopIfPrintCancelledCheckBox
			// 
			this.stopIfPrintCancelledCheckBox.Location = new System.Drawing.Point(11, 260);
			this.stopIfPrintCancelledCheckBox.Name = "stopIfPrintCancelledCheckBox";
			this.stopIfPrintCancelledCheckBox.Size = new System.Drawing.Size(503, 24);
			this.stopIfPrintCancelledCheckBox.TabIndex = 7;
			this.stopIfPrintCancelledCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoRotateCheckBox
			// 
			this.autoRotateCheckBox.Location = new System.Drawing.Point(11, 181);
			this.autoRotateCheckBox.Name = "autoRotateCheckBox";
			this.autoRotateCheckBox.Size = new System.Drawing.Size(503, 24);
			this.autoRotateCheckBox.TabIndex = 5;
			this.autoRotateCheckBox.UseVisualStyleBackColor = true;
			// 
			// printTriggerComboBox
			// 
			this.printTriggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printTriggerComboBox.FormattingEnabled = true;
			this.printTriggerComboBox.Location = new System.Drawing.Point(218, 231);
			this.printTriggerComboBox.Name = "printTriggerComboBox";
			this.printTriggerComboBox.Size = new System.Drawing.Size(201, 32);
			this.printTriggerComboBox.TabIndex = 6;
			// 
			// printersComboBox
			// 
			this.printersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printersComboBox.FormattingEnabled = true;
			this.printersComboBox.Location = new System.Drawing.Point(218, 48);
			this.printersComboBox.Name = "printersComboBox";
			this.printersComboBox.Size = new System.Drawing.Size(343, 32);
			this.printersComboBox.TabIndex = 1;
			this.printersComboBox.SelectedIndexChanged += new System.EventHandler(this.printersComboBox_SelectedIndexChanged);
			// 
			// printersLabel
			// 
			this.printersLabel.Location = new System.Drawing.Point(8, 48);
			this.printersLabel.Name = "printersLabel";
			this.printersLabel.Size = new System.Drawing.Size(200, 21);
			this.printersLabel.TabIndex = 1;
			this.printersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cancelPrintIfInvalidCheckBox
			// 
			this.cancelPrintIfInvalidCheckBox.Location = new System.Drawing.Point(11, 124);
			this.cancelPrintIfInvalidCheckBox.Name = "cancelPrintIfInvalidCheckBox";
			this.cancelPrintIfInvalidCheckBox.Size = new System.Drawing.Size(503, 24);
			this.cancelPrintIfInvalidCheckBox.TabIndex = 3;
			this.cancelPrintIfInvalidCheckBox.UseVisualStyleBackColor = true;
			// 
			// printPreviewCheckBox
			// 
			this.printPreviewCheckBox.Location = new System.Drawing.Point(11, 151);
			this.printPreviewCheckBox.Name = "printPreviewCheckBox";
			this.printPreviewCheckBox.Size = new System.Drawing.Size(503, 24);
			this.printPreviewCheckBox.TabIndex = 4;
			this.printPreviewCheckBox.UseVisualStyleBackColor = true;
			// 
			// FilePrintSettingsPage
			// 
			this.Controls.Add(this.filePrintGroupBox);
			this.Name = "FilePrintSettingsPage";
			this.Size = new System.Drawing.Size(586, 443);
			this.filePrintGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox filePrintGroupBox;
		private System.Windows.Forms.CheckBox autoPrintVisibleOnUICheckBox;
		private System.Windows.Forms.Label printTriggerLabel;
		private System.Windows.Forms.CheckBox stopIfPrintCancelledCheckBox;
		private System.Windows.Forms.CheckBox autoRotateCheckBox;
		private System.Windows.Forms.ComboBox printTriggerComboBox;
		private System.Windows.Forms.ComboBox printersComboBox;
		private System.Windows.Forms.Label printersLabel;
		private System.Windows.Forms.CheckBox printPreviewCheckBox;
		private System.Windows.Forms.CheckBox showPrinterSelectionDialogCheckBox;
		private System.Windows.Forms.Label dynamicPrinterNameLabel;
		private ScanToPDFUI.WinForms.Controls.ExpressionEditBox dynamicPrinterNameTextBox;
		private System.Windows.Forms.CheckBox cancelPrintIfInvalidCheckBox;
		private System.Windows.Forms.CheckBox showPrintOnlySaveButtonCheckBox;
		private System.Windows.Forms.CheckBox printOnlySaveButtonIsDefaultCheckBox;
	}
}
