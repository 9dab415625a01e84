namespace ScanToPDF.UI
{
    internal partial class CaptureSourceSelectionDialog
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox twainListBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ListBox wiaListBox;
        private ScanToPDFUI.WinForms.Controls.FolderSelectionUserControl folderSelectionUserControl;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdAvancedTwain;
        private System.Windows.Forms.Button cmdAdvancedFolder;
        private System.Windows.Forms.TableLayoutPanel advancedTableLayout;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Panel pagePanel;
        private System.Windows.Forms.TableLayoutPanel twainSTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel folderSTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton wiaSelector;
        private System.Windows.Forms.RadioButton twainSelector;
        private System.Windows.Forms.Button cmdRefresh;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label importFolderLabel;
        private System.Windows.Forms.RichTextBox deviceCommentLabel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.twainListBox = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.folderSTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cmdAdvancedFolder = new System.Windows.Forms.Button();
            this.importFolderLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.twainSTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cmdAvancedTwain = new System.Windows.Forms.Button();
            this.twainSelector = new System.Windows.Forms.RadioButton();
            this.wiaListBox = new System.Windows.Forms.ListBox();
            this.folderSelectionUserControl = new ScanToPDFUI.WinForms.Controls.FolderSelectionUserControl();
            this.wiaSelector = new System.Windows.Forms.RadioButton();
            this.deviceCommentLabel = new System.Windows.Forms.RichTextBox();
            this.advancedTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.cmdBack = new System.Windows.Forms.Button();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel.SuspendLayout();
            this.folderSTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.twainSTableLayoutPanel.SuspendLayout();
            this.advancedTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // twainListBox
            // 
            this.twainListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.twainListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.twainListBox.ItemHeight = 31;
            this.twainListBox.Location = new System.Drawing.Point(3, 63);
            this.twainListBox.Name = "twainListBox";
            this.twainListBox.Size = new System.Drawing.Size(418, 479);
            this.twainListBox.TabIndex = 1;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel.Controls.Add(this.folderSTableLayoutPanel, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.twainSTableLayoutPanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.twainListBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.wiaListBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.folderSelectionUserControl, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.wiaSelector, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.deviceCommentLabel, 0, 2);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1274, 929);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // folderSTableLayoutPanel
            // 
            this.folderSTableLayoutPanel.ColumnCount = 2;
            this.folderSTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.folderSTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.folderSTableLayoutPanel.Controls.Add(this.cmdAdvancedFolder, 1, 0);
            this.folderSTableLayoutPanel.Controls.Add(this.importFolderLabel, 0, 0);
            this.folderSTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderSTableLayoutPanel.Location = new System.Drawing.Point(851, 3);
            this.folderSTableLayoutPanel.Name = "folderSTableLayoutPanel";
            this.folderSTableLayoutPanel.RowCount = 1;
            this.folderSTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.folderSTableLayoutPanel.Size = new System.Drawing.Size(420, 54);
            this.folderSTableLayoutPanel.TabIndex = 9;
            // 
            // cmdAdvancedFolder
            // 
            this.cmdAdvancedFolder.Location = new System.Drawing.Point(267, 3);
            this.cmdAdvancedFolder.Name = "cmdAdvancedFolder";
            this.cmdAdvancedFolder.Size = new System.Drawing.Size(150, 40);
            this.cmdAdvancedFolder.TabIndex = 5;
            this.cmdAdvancedFolder.UseVisualStyleBackColor = true;
            // 
            // importFolderLabel
            // 
            this.importFolderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importFolderLabel.Location = new System.Drawing.Point(3, 0);
            this.importFolderLabel.Name = "importFolderLabel";
            this.importFolderLabel.Size = new System.Drawing.Size(258, 54);
            this.importFolderLabel.TabIndex = 6;
            this.importFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Controls.Add(this.cmdOK);
            this.flowLayoutPanel1.Controls.Add(this.cmdCancel);
            this.flowLayoutPanel1.Controls.Add(this.cmdRefresh);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 875);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1268, 51);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Location = new System.Drawing.Point(1124, 3);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(141, 43);
            this.cmdOK.TabIndex = 7;
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(977, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(141, 43);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Location = new System.Drawing.Point(830, 3);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(141, 43);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.UseVisualStyleBackColor = true;
            // 
            // twainSTableLayoutPanel
            // 
            this.twainSTableLayoutPanel.ColumnCount = 2;
            this.twainSTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.twainSTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.twainSTableLayoutPanel.Controls.Add(this.cmdAvancedTwain, 1, 0);
            this.twainSTableLayoutPanel.Controls.Add(this.twainSelector, 0, 0);
            this.twainSTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.twainSTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.twainSTableLayoutPanel.Name = "twainSTableLayoutPanel";
            this.twainSTableLayoutPanel.RowCount = 1;
            this.twainSTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.twainSTableLayoutPanel.Size = new System.Drawing.Size(418, 54);
            this.twainSTableLayoutPanel.TabIndex = 9;
            // 
            // cmdAvancedTwain
            // 
            this.cmdAvancedTwain.Location = new System.Drawing.Point(265, 3);
            this.cmdAvancedTwain.Name = "cmdAvancedTwain";
            this.cmdAvancedTwain.Size = new System.Drawing.Size(150, 40);
            this.cmdAvancedTwain.TabIndex = 4;
            this.cmdAvancedTwain.UseVisualStyleBackColor = true;
            // 
            // twainSelector
            // 
            this.twainSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.twainSelector.Location = new System.Drawing.Point(3, 3);
            this.twainSelector.Name = "twainSelector";
            this.twainSelector.Size = new System.Drawing.Size(256, 48);
            this.twainSelector.TabIndex = 1;
            this.twainSelector.UseVisualStyleBackColor = true;
            // 
            // wiaListBox
            // 
            this.wiaListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wiaListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wiaListBox.ItemHeight = 31;
            this.wiaListBox.Location = new System.Drawing.Point(427, 63);
            this.wiaListBox.Name = "wiaListBox";
            this.wiaListBox.Size = new System.Drawing.Size(418, 479);
            this.wiaListBox.TabIndex = 2;
            // 
            // folderSelectionUserControl
            // 
            this.folderSelectionUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderSelectionUserControl.Location = new System.Drawing.Point(851, 63);
            this.folderSelectionUserControl.Name = "folderSelectionUserControl";
            this.tableLayoutPanel.SetRowSpan(this.folderSelectionUserControl, 2);
            this.folderSelectionUserControl.SelectedPath = "C:\\Program Files (x86)\\Microsoft Visual Studio 14.0\\Common7\\IDE";
            this.folderSelectionUserControl.ShowMyDocuments = true;
            this.folderSelectionUserControl.ShowMyFavorites = true;
            this.folderSelectionUserControl.ShowMyNetwork = true;
            this.folderSelectionUserControl.Size = new System.Drawing.Size(420, 802);
            this.folderSelectionUserControl.TabIndex = 3;
            // 
            // wiaSelector
            // 
            this.wiaSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wiaSelector.Location = new System.Drawing.Point(427, 3);
            this.wiaSelector.Name = "wiaSelector";
            this.wiaSelector.Size = new System.Drawing.Size(418, 54);
            this.wiaSelector.TabIndex = 11;
            this.wiaSelector.UseVisualStyleBackColor = true;
            // 
            // deviceCommentLabel
            // 
            this.tableLayoutPanel.SetColumnSpan(this.deviceCommentLabel, 2);
            this.deviceCommentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceCommentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceCommentLabel.Location = new System.Drawing.Point(3, 548);
            this.deviceCommentLabel.Name = "deviceCommentLabel";
            this.deviceCommentLabel.Size = new System.Drawing.Size(842, 317);
            this.deviceCommentLabel.TabIndex = 12;
            this.deviceCommentLabel.Text = "";
            // 
            // advancedTableLayout
            // 
            this.advancedTableLayout.ColumnCount = 1;
            this.advancedTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedTableLayout.Controls.Add(this.cmdBack, 0, 1);
            this.advancedTableLayout.Controls.Add(this.pagePanel, 0, 0);
            this.advancedTableLayout.Location = new System.Drawing.Point(140, 648);
            this.advancedTableLayout.Name = "advancedTableLayout";
            this.advancedTableLayout.RowCount = 2;
            this.advancedTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.advancedTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.advancedTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.advancedTableLayout.Size = new System.Drawing.Size(458, 277);
            this.advancedTableLayout.TabIndex = 8;
            this.advancedTableLayout.Visible = false;
            // 
            // cmdBack
            // 
            this.cmdBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdBack.Location = new System.Drawing.Point(300, 230);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(155, 44);
            this.cmdBack.TabIndex = 0;
            this.cmdBack.UseVisualStyleBackColor = true;
            // 
            // pagePanel
            // 
            this.pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedTableLayout.SetColumnSpan(this.pagePanel, 7);
            this.pagePanel.Location = new System.Drawing.Point(5, 6);
            this.pagePanel.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(448, 215);
            this.pagePanel.TabIndex = 8;
            // 
            // CaptureSourceSelectionDialog
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(1274, 929);
            this.Controls.Add(this.advancedTableLayout);
            this.Controls.Add(this.tableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(1000, 600);
            this.Name = "CaptureSourceSelectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tableLayoutPanel.ResumeLayout(false);
            this.folderSTableLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.twainSTableLayoutPanel.ResumeLayout(false);
            this.advancedTableLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
