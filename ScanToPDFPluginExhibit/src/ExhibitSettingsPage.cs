/*
 * Shows an ExhibitSettings object as six check boxes and a two-column name/syntax grid, and writes
 * the edited values back. LoadData copies editedSettings into the controls, and FlushData rebuilds
 * editedSettings from them, replacing the syntax list with a new dictionary. The grid refuses a
 * name already used by another row, and clears the row's error text once an edit is accepted. User
 * changes to the prompt check box are passed to PlugInMain, while SetPromptForEachDocument turns
 * off the feedback flag so that a value pushed in from PlugInMain is not sent back.
 */
using Vallator.Core.Localisation;
using ScanToPDF.UI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.Exhibit {
    /// <summary>
    /// Configuration for the Exhibit plugin
    /// </summary>
    public class ExhibitSettingsPage : PluginPropertyPageBase<ExhibitSettings, PlugInMain> {
        /// <summary>
        /// constructor.
        /// </summary>
        public ExhibitSettingsPage(PlugInMain plugInMain) : base(plugInMain) {
            try {
                InitializeComponent();
            } catch { }

            // Only the name column is checked, and blank names are let through. String.Compare is
            // case-sensitive, so "Tab" and "tab" count as different names. Setting e.Cancel keeps
            // the cell in edit mode until the user enters a name that no other row shows.
            fileFormatsDataGridView.CellValidating += new DataGridViewCellValidatingEventHandler((sender, e) => {
                if (e.ColumnIndex == 0) {
                    string newValue = e.FormattedValue.ToString();
                    if ( !String.IsNullOrWhiteSpace(newValue) ) {
                        for ( int i = 0; i < fileFormatsDataGridView.Rows.Count; i++ ) {
                            if ( i != e.RowIndex ) {
                                string otherValue = fileFormatsDataGridView.Rows[i].Cells[0].FormattedValue.ToString();
                                if ( String.Compare(newValue, otherValue) == 0 ) {
                                    string msg = plugInMain.ScanToPDFInstance.Localiser.ResourceString(@"Exhibit.SyntaxList.Error", e.FormattedValue.ToString());
                                    fileFormatsDataGridView.Rows[e.RowIndex].ErrorText = msg;
                                    e.Cancel = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            });
            // This runs only after validation has passed, so it removes any duplicate-name error
            // left on the row.
            fileFormatsDataGridView.CellEndEdit += new DataGridViewCellEventHandler((sender, e) => {
                fileFormatsDataGridView.Rows[e.RowIndex].ErrorText = String.Empty;
            });
            promptForEachDocumentCheckBox.CheckedChanged += new EventHandler((sender, e) => {
                // The flag is false only while SetPromptForEachDocument is setting the box, so
                // only changes the user makes reach PlugInMain.
                if ( feedback ) {
                    plugInMain.SetPromptOptionActive(promptForEachDocumentCheckBox.Checked, false);
                }
            });
        }

        /// <summary>
        /// Set the Caption to a localized Caption if possible
        /// </summary>
        /// <param name="localiser"></param>
        public override void LoadLanguageDependentResources(ILocaliser localiser) {
            base.LoadLanguageDependentResources(localiser);
            // With a null localiser the captions and headers keep their designer texts.
            if ( localiser != null ) {
                promptForEachDocumentCheckBox.Text = localiser.ResourceString("Exhibit.PromptCheckBox.Text");
                previewVisibleOnUICheckBox.Text = localiser.ResourceString("Exhibit.PreviewVisible.Text");
                previewInBoldCheckBox.Text = localiser.ResourceString("Exhibit.PreviewInBold.Text");
                secondCounterVisibleCheckBox.Text = localiser.ResourceString("Exhibit.Counter2Visible.Text");
                resetCountersCheckBox.Text = localiser.ResourceString("Exhibit.AutoResetCountersCheckBox.Text");
                saveDocumentIntoJobArchiveCheckBox.Text = localiser.ResourceString("Exhibit.SaveDocumentIntoJobArchiveCheckBox.Text");
                colName.HeaderText = localiser.ResourceString("Exhibit.ColName.Text");
                colSyntax.HeaderText = localiser.ResourceString("Exhibit.ColSyntax.Text");
            }
        }

        /// <summary>
        /// Copying all data from native classes into the UI
        /// </summary>
        public override void LoadData() {
            base.LoadData();

            promptForEachDocumentCheckBox.Checked = editedSettings.PromptForEachDocument;
            previewVisibleOnUICheckBox.Checked = editedSettings.PreviewVisibleOnUI;
            previewInBoldCheckBox.Checked = editedSettings.PreviewInBold;
            secondCounterVisibleCheckBox.Checked = editedSettings.SecondCounterVisible;
            resetCountersCheckBox.Checked = editedSettings.AutoCounterReset;
            saveDocumentIntoJobArchiveCheckBox.Checked = editedSettings.SaveDocumentIntoJobArchive;
            // A null or empty list leaves the grid's current rows in place instead of clearing
            // them.
            if ( editedSettings.SyntaxFormatList != null && editedSettings.SyntaxFormatList.Count > 0 ) {
                fileFormatsDataGridView.Rows.Clear();
                foreach ( var item in editedSettings.SyntaxFormatList ) {
                    fileFormatsDataGridView.Rows.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Copies the controls back into editedSettings, the reverse of LoadData.
        /// </summary>
        public override void FlushData() {
            base.FlushData();

            editedSettings.PromptForEachDocument = promptForEachDocumentCheckBox.Checked;
            editedSettings.PreviewVisibleOnUI = previewVisibleOnUICheckBox.Checked;
            editedSettings.PreviewInBold = previewInBoldCheckBox.Checked;
            editedSettings.SecondCounterVisible = secondCounterVisibleCheckBox.Checked;
            editedSettings.AutoCounterReset = resetCountersCheckBox.Checked;
            editedSettings.SaveDocumentIntoJobArchive = saveDocumentIntoJobArchiveCheckBox.Checked;
            // A new dictionary is built on every flush, so rows deleted from the grid drop out of
            // the settings.
            editedSettings.SyntaxFormatList = new Dictionary<string, string>();
            if ( fileFormatsDataGridView.Rows.Count > 0 ) {
                string key = null;
                string value = null;
                foreach ( DataGridViewRow row in fileFormatsDataGridView.Rows ) {
                    // The grid's empty new-entry row has a null name and is skipped by the blank
                    // check below, and a row with an empty syntax cell is stored with a null
                    // value.
                    key = (string)row.Cells[0].Value;
                    value = (string)row.Cells[1].Value;
                    if ( !String.IsNullOrWhiteSpace(key) ) {
                        // The first row with a given name wins. For rows ("A","x") and ("A","y"),
                        // the list ends up with A mapped to x, and one error message names "A".
                        // This dictionary compares keys case-sensitively, as the grid's check
                        // does.
                        if ( !editedSettings.SyntaxFormatList.ContainsKey(key) )
                            editedSettings.SyntaxFormatList.Add(key, value);
                        else {
                            string msg = plugInMain.ScanToPDFInstance.Localiser.ResourceString(@"Exhibit.SyntaxList.Error", key);
                            plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, msg, plugInMain.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the check box without reporting back to PlugInMain. The flag is raised again at the
        /// end, so later user clicks are reported as usual.
        /// </summary>
        internal void SetPromptForEachDocument(bool value) {
            feedback = false;
            promptForEachDocumentCheckBox.Checked = value;
            feedback = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only when called from Dispose and not from a
            // finaliser.
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// The check boxes are stacked at x = 12, 33 pixels apart. The grid is anchored on all four
        /// sides, so it grows with the page.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.saveDocumentIntoJobArchiveCheckBox = new System.Windows.Forms.CheckBox();
            this.previewInBoldCheckBox = new System.Windows.Forms.CheckBox();
            this.fileFormatsDataGridView = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSyntax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secondCounterVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.previewVisibleOnUICheckBox = new System.Windows.Forms.CheckBox();
            this.resetCountersCheckBox = new System.Windows.Forms.CheckBox();
            this.promptForEachDocumentCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.fileFormatsDataGridView)).BeginInit();
            this.SuspendLayout();
            //
            // saveDocumentIntoJobArchiveCheckBox
            //
            this.saveDocumentIntoJobArchiveCheckBox.AutoSize = true;
            this.saveDocumentIntoJobArchiveCheckBox.Location = new System.Drawing.Point(12, 86);
            this.saveDocumentIntoJobArchiveCheckBox.Name = "saveDocumentIntoJobArchiveCheckBox";
            this.saveDocumentIntoJobArchiveCheckBox.Size = new System.Drawing.Size(28, 27);
            this.saveDocumentIntoJobArchiveCheckBox.TabIndex = 2;
            this.saveDocumentIntoJobArchiveCheckBox.UseVisualStyleBackColor = true;
            //
            // previewInBoldCheckBox
            //
            this.previewInBoldCheckBox.AutoSize = true;
            this.previewInBoldCheckBox.Location = new System.Drawing.Point(12, 53);
            this.previewInBoldCheckBox.Name = "previewInBoldCheckBox";
            this.previewInBoldCheckBox.Size = new System.Drawing.Size(28, 27);
            this.previewInBoldCheckBox.TabIndex = 1;
            this.previewInBoldCheckBox.UseVisualStyleBackColor = true;
            //
            // fileFormatsDataGridView
            //
            this.fileFormatsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileFormatsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.fileFormatsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.fileFormatsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(@"Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.fileFormatsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.fileFormatsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.fileFormatsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                        this.colName,
                        this.colSyntax});
            this.fileFormatsDataGridView.Location = new System.Drawing.Point(12, 242);
            this.fileFormatsDataGridView.Name = "fileFormatsDataGridView";
            this.fileFormatsDataGridView.Size = new System.Drawing.Size(566, 305);
            this.fileFormatsDataGridView.TabIndex = 1;
            //
            // colName
            //
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 122;
            //
            // colSyntax
            //
            this.colSyntax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSyntax.HeaderText = @"Syntax";
            this.colSyntax.Name = "colSyntax";
            //
            // secondCounterVisibleCheckBox
            //
            this.secondCounterVisibleCheckBox.AutoSize = true;
            this.secondCounterVisibleCheckBox.Location = new System.Drawing.Point(12, 152);
            this.secondCounterVisibleCheckBox.Name = "secondCounterVisibleCheckBox";
            this.secondCounterVisibleCheckBox.Size = new System.Drawing.Size(28, 27);
            this.secondCounterVisibleCheckBox.TabIndex = 4;
            this.secondCounterVisibleCheckBox.UseVisualStyleBackColor = true;
            //
            // previewVisibleOnUICheckBox
            //
            this.previewVisibleOnUICheckBox.AutoSize = true;
            this.previewVisibleOnUICheckBox.Location = new System.Drawing.Point(12, 119);
            this.previewVisibleOnUICheckBox.Name = "previewVisibleOnUICheckBox";
            this.previewVisibleOnUICheckBox.Size = new System.Drawing.Size(28, 27);
            this.previewVisibleOnUICheckBox.TabIndex = 3;
            this.previewVisibleOnUICheckBox.UseVisualStyleBackColor = true;
            //
            // resetCountersCheckBox
            //
            this.resetCountersCheckBox.AutoSize = true;
            this.resetCountersCheckBox.Location = new System.Drawing.Point(12, 185);
            this.resetCountersCheckBox.Name = "resetCountersCheckBox";
            this.resetCountersCheckBox.Size = new System.Drawing.Size(28, 27);
            this.resetCountersCheckBox.TabIndex = 5;
            this.resetCountersCheckBox.UseVisualStyleBackColor = true;
            //
            // promptForEachDocumentCheckBox
            //
            this.promptForEachDocumentCheckBox.AutoSize = true;
            this.promptForEachDocumentCheckBox.Location = new System.Drawing.Point(12, 20);
            this.promptForEachDocumentCheckBox.Name = "promptForEachDocumentCheckBox";
            this.promptForEachDocumentCheckBox.Size = new System.Drawing.Size(28, 27);
            this.promptForEachDocumentCheckBox.TabIndex = 0;
            this.promptForEachDocumentCheckBox.UseVisualStyleBackColor = true;
            //
            // ExhibitSettingsPage
            //
            this.Controls.Add(this.fileFormatsDataGridView);
            this.Controls.Add(this.previewInBoldCheckBox);
            this.Controls.Add(this.previewVisibleOnUICheckBox);
            this.Controls.Add(this.promptForEachDocumentCheckBox);
            this.Controls.Add(this.resetCountersCheckBox);
            this.Controls.Add(this.secondCounterVisibleCheckBox);
            this.Controls.Add(this.saveDocumentIntoJobArchiveCheckBox);
            this.Name = @"ExhibitSettingsPage";
            this.Size = new System.Drawing.Size(591, 563);
            ((System.ComponentModel.ISupportInitialize)(this.fileFormatsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox saveDocumentIntoJobArchiveCheckBox;
        private System.Windows.Forms.CheckBox previewInBoldCheckBox;
        /// <summary>
        /// Column 0 holds the name used as the dictionary key, and column 1 holds its syntax.
        /// </summary>
        private System.Windows.Forms.DataGridView fileFormatsDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSyntax;
        private System.Windows.Forms.CheckBox secondCounterVisibleCheckBox;
        private System.Windows.Forms.CheckBox previewVisibleOnUICheckBox;
        private System.Windows.Forms.CheckBox resetCountersCheckBox;
        private System.Windows.Forms.CheckBox promptForEachDocumentCheckBox;

        /// <summary>
        /// True except while SetPromptForEachDocument is changing the prompt check box.
        /// </summary>
        private bool feedback = true;
    }
}
