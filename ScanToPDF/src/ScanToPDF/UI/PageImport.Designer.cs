using Vallator.Gui.OptionsDialog;

namespace ScanToPDF.UI
{
	partial class PageImport
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		#region Windows.Forms stuff
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be
		/// disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows.Forms Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.subFoldersCheckBox = new System.Windows.Forms.CheckBox();
			this.fileFilterTextBox = new System.Windows.Forms.TextBox();
			this.labelFilter = new System.Windows.Forms.Label();
			this.labelMaxNumberOfFiles = new System.Windows.Forms.Label();
			this.maxNumberOfFilesNnumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.fileSortAscendingCheckBox = new System.Windows.Forms.CheckBox();
			this.sortFileModeComboBox = new System.Windows.Forms.ComboBox();
			this.labelSortFiles = new System.Windows.Forms.Label();
			this.cmdBrowseScanFolder = new System.Windows.Forms.Button();
			this.importFolderTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
			this.settingsOverrideCommentLabel = new System.Windows.Forms.Label();
			this.fileImportPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.maxNumberOfFilesNnumericUpDown)).BeginInit();
			this.fileImportPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// subFoldersCheckBox
			// 
			this.subFoldersCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.subFoldersCheckBox.Location = new System.Drawing.Point(514, 49);
			this.subFoldersCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.subFoldersCheckBox.Name = "subFoldersCheckBox";
			this.subFoldersCheckBox.Size = new System.Drawing.Size(354, 37);
			this.subFoldersCheckBox.TabIndex = 41;
			this.subFoldersCheckBox.UseVisualStyleBackColor = true;
			// 
			// fileFilterTextBox
			// 
			this.fileFilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
			            | System.Windows.Forms.AnchorStyles.Left));
			this.fileFilterTextBox.Location = new System.Drawing.Point(216, 54);
			this.fileFilterTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fileFilterTextBox.Name = "fileFilterTextBox";
			this.fileFilterTextBox.Size = new System.Drawing.Size(286, 26);
			this.fileFilterTextBox.TabIndex = 40;
			// 
			// labelFilter
			// 
			this.labelFilter.Location = new System.Drawing.Point(9, 50);
			this.labelFilter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(206, 35);
			this.labelFilter.TabIndex = 39;
			this.labelFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMaxNumberOfFiles
			// 
			this.labelMaxNumberOfFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
			            | System.Windows.Forms.AnchorStyles.Left)));
			this.labelMaxNumberOfFiles.Location = new System.Drawing.Point(9, 151);
			this.labelMaxNumberOfFiles.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelMaxNumberOfFiles.Name = "labelMaxNumberOfFiles";
			this.labelMaxNumberOfFiles.Size = new System.Drawing.Size(493, 102);
			this.labelMaxNumberOfFiles.TabIndex = 38;
			// 
			// maxNumberOfFilesNnumericUpDown
			// 
			this.maxNumberOfFilesNnumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.maxNumberOfFilesNnumericUpDown.Location = new System.Drawing.Point(514, 148);
			this.maxNumberOfFilesNnumericUpDown.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.maxNumberOfFilesNnumericUpDown.Maximum = new decimal(new int[] {
			                                                          	10000,
			                                                          	0,
			                                                          	0,
			                                                          	0});
			this.maxNumberOfFilesNnumericUpDown.Name = "maxNumberOfFilesNnumericUpDown";
			this.maxNumberOfFilesNnumericUpDown.Size = new System.Drawing.Size(97, 26);
			this.maxNumberOfFilesNnumericUpDown.TabIndex = 16;
			this.maxNumberOfFilesNnumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.maxNumberOfFilesNnumericUpDown.Value = new decimal(new int[] {
			                                                          	999,
			                                                          	0,
			                                                          	0,
			                                                          	0});
			// 
			// fileSortAscendingCheckBox
			// 
			this.fileSortAscendingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fileSortAscendingCheckBox.Location = new System.Drawing.Point(513, 102);
			this.fileSortAscendingCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fileSortAscendingCheckBox.Name = "fileSortAscendingCheckBox";
			this.fileSortAscendingCheckBox.Size = new System.Drawing.Size(356, 31);
			this.fileSortAscendingCheckBox.TabIndex = 15;
			// 
			// sortFileModeComboBox
			// 
			this.sortFileModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
			            | System.Windows.Forms.AnchorStyles.Left)));
			this.sortFileModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sortFileModeComboBox.Location = new System.Drawing.Point(216, 103);
			this.sortFileModeComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.sortFileModeComboBox.MaxDropDownItems = 15;
			this.sortFileModeComboBox.Name = "sortFileModeComboBox";
			this.sortFileModeComboBox.Size = new System.Drawing.Size(286, 28);
			this.sortFileModeComboBox.TabIndex = 13;
			// 
			// labelSortFiles
			// 
			this.labelSortFiles.Location = new System.Drawing.Point(9, 100);
			this.labelSortFiles.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelSortFiles.Name = "labelSortFiles";
			this.labelSortFiles.Size = new System.Drawing.Size(204, 35);
			this.labelSortFiles.TabIndex = 35;
			this.labelSortFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdBrowseScanFolder
			// 
			this.cmdBrowseScanFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdBrowseScanFolder.Location = new System.Drawing.Point(645, 5);
			this.cmdBrowseScanFolder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.cmdBrowseScanFolder.Name = "cmdBrowseScanFolder";
			this.cmdBrowseScanFolder.Size = new System.Drawing.Size(224, 35);
			this.cmdBrowseScanFolder.TabIndex = 11;
			this.cmdBrowseScanFolder.Click += new System.EventHandler(this.cmdBrowseScanFolder_Click);
			// 
			// importFolderTextBox
			// 
			this.importFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
			            | System.Windows.Forms.AnchorStyles.Left)));
			this.importFolderTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.importFolderTextBox.BorderStyle = QWhale.Common.EditBorderStyle.RaisedThin;
			this.importFolderTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.importFolderTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.importFolderTextBox.Location = new System.Drawing.Point(4, 5);
			this.importFolderTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.importFolderTextBox.Name = "importFolderTextBox";
			this.importFolderTextBox.SearchGlobal = false;
			this.importFolderTextBox.SingleLineMode = true;
			this.importFolderTextBox.Size = new System.Drawing.Size(630, 34);
			this.importFolderTextBox.TabIndex = 10;
			this.importFolderTextBox.Text = "";
			// 
			// settingsOverrideCommentLabel
			// 
			this.settingsOverrideCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.settingsOverrideCommentLabel.ForeColor = System.Drawing.Color.Red;
			this.settingsOverrideCommentLabel.Location = new System.Drawing.Point(0, 274);
			this.settingsOverrideCommentLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.settingsOverrideCommentLabel.Name = "settingsOverrideCommentLabel";
			this.settingsOverrideCommentLabel.Size = new System.Drawing.Size(882, 142);
			this.settingsOverrideCommentLabel.TabIndex = 0;
			// 
			// fileImportPanel
			// 
			this.fileImportPanel.Controls.Add(this.subFoldersCheckBox);
			this.fileImportPanel.Controls.Add(this.importFolderTextBox);
			this.fileImportPanel.Controls.Add(this.fileFilterTextBox);
			this.fileImportPanel.Controls.Add(this.cmdBrowseScanFolder);
			this.fileImportPanel.Controls.Add(this.labelFilter);
			this.fileImportPanel.Controls.Add(this.labelSortFiles);
			this.fileImportPanel.Controls.Add(this.labelMaxNumberOfFiles);
			this.fileImportPanel.Controls.Add(this.sortFileModeComboBox);
			this.fileImportPanel.Controls.Add(this.maxNumberOfFilesNnumericUpDown);
			this.fileImportPanel.Controls.Add(this.fileSortAscendingCheckBox);
			this.fileImportPanel.Location = new System.Drawing.Point(0, 0);
			this.fileImportPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fileImportPanel.Name = "fileImportPanel";
			this.fileImportPanel.Size = new System.Drawing.Size(882, 269);
			this.fileImportPanel.TabIndex = 27;
			// 
			// PageImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.fileImportPanel);
			this.Controls.Add(this.settingsOverrideCommentLabel);
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "PageImport";
			this.Size = new System.Drawing.Size(886, 452);
			((System.ComponentModel.ISupportInitialize)(this.maxNumberOfFilesNnumericUpDown)).EndInit();
			this.fileImportPanel.ResumeLayout(false);
			this.fileImportPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.CheckBox subFoldersCheckBox;
		private System.Windows.Forms.TextBox fileFilterTextBox;
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.Label labelMaxNumberOfFiles;
		private System.Windows.Forms.NumericUpDown maxNumberOfFilesNnumericUpDown;
		private System.Windows.Forms.CheckBox fileSortAscendingCheckBox;
		private System.Windows.Forms.ComboBox sortFileModeComboBox;
		private System.Windows.Forms.Label labelSortFiles;
		private System.Windows.Forms.Button cmdBrowseScanFolder;
		private ScanToPDFUI.WinForms.Controls.ExpressionEditBox importFolderTextBox;
		
		#endregion
		private System.Windows.Forms.Label settingsOverrideCommentLabel;
		private System.Windows.Forms.Panel fileImportPanel;
	}
}
