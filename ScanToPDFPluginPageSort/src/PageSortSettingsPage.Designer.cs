namespace ScanToPDF.Plugin.PageSort
{
    partial class PageSortSettingsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label sortExpressionLabel;
        private System.Windows.Forms.CheckBox ascendingCheckBox;
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox sortExpressionTextBox;
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox pageExcludeConditionTextBox;
        private System.Windows.Forms.Label pageExcludeLabel;
        private System.Windows.Forms.CheckBox showSortButtonOnUICheckBox;
        private System.Windows.Forms.CheckBox excludeOrphanPagesCheckBox;
        private System.Windows.Forms.Label childSortExpressionLabel;
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox childSortExpressionTextBox;
        private System.Windows.Forms.CheckBox autoSortAfterCaptureCheckBox;
        private System.Windows.Forms.GroupBox sortGroupBox;
        private System.Windows.Forms.GroupBox exclusionGroupBox;
        private System.Windows.Forms.GroupBox subSortGroupBox;
        private System.Windows.Forms.Label advancedModeLabel;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch advancedModeToggleSwitch;
        private System.Windows.Forms.CheckedListBox parentProfilesCheckedListBox;
        private System.Windows.Forms.Label parentProfilesLabel;

        /// <summary> 
        /// Component initialisation
        /// </summary>
        private void InitializeComponent()
        {
            this.sortExpressionLabel = new System.Windows.Forms.Label();
            this.ascendingCheckBox = new System.Windows.Forms.CheckBox();
            this.sortExpressionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.pageExcludeConditionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.pageExcludeLabel = new System.Windows.Forms.Label();
            this.showSortButtonOnUICheckBox = new System.Windows.Forms.CheckBox();
            this.childSortExpressionLabel = new System.Windows.Forms.Label();
            this.childSortExpressionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox();
            this.autoSortAfterCaptureCheckBox = new System.Windows.Forms.CheckBox();
            this.excludeOrphanPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.sortGroupBox = new System.Windows.Forms.GroupBox();
            this.exclusionGroupBox = new System.Windows.Forms.GroupBox();
            this.subSortGroupBox = new System.Windows.Forms.GroupBox();
            this.parentProfilesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.parentProfilesLabel = new System.Windows.Forms.Label();
            this.advancedModeLabel = new System.Windows.Forms.Label();
            this.advancedModeToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.sortGroupBox.SuspendLayout();
            this.exclusionGroupBox.SuspendLayout();
            this.subSortGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // sortExpressionLabel
            // 
            this.sortExpressionLabel.Location = new System.Drawing.Point(15, 27);
            this.sortExpressionLabel.Name = "sortExpressionLabel";
            this.sortExpressionLabel.Size = new System.Drawing.Size(284, 19);
            this.sortExpressionLabel.TabIndex = 38;
            this.sortExpressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ascendingCheckBox
            // 
            this.ascendingCheckBox.AutoSize = true;
            this.ascendingCheckBox.Location = new System.Drawing.Point(305, 68);
            this.ascendingCheckBox.Name = "ascendingCheckBox";
            this.ascendingCheckBox.Size = new System.Drawing.Size(22, 21);
            this.ascendingCheckBox.TabIndex = 1;
            this.ascendingCheckBox.UseVisualStyleBackColor = true;
            // 
            // sortExpressionTextBox
            // 
            this.sortExpressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sortExpressionTextBox.Location = new System.Drawing.Point(305, 25);
            this.sortExpressionTextBox.Name = "sortExpressionTextBox";
            this.sortExpressionTextBox.Size = new System.Drawing.Size(745, 26);
            this.sortExpressionTextBox.TabIndex = 0;
            // 
            // pageExcludeConditionTextBox
            // 
            this.pageExcludeConditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pageExcludeConditionTextBox.Location = new System.Drawing.Point(308, 32);
            this.pageExcludeConditionTextBox.Name = "pageExcludeConditionTextBox";
            this.pageExcludeConditionTextBox.Size = new System.Drawing.Size(745, 26);
            this.pageExcludeConditionTextBox.TabIndex = 7;
            // 
            // pageExcludeLabel
            // 
            this.pageExcludeLabel.Location = new System.Drawing.Point(18, 34);
            this.pageExcludeLabel.Name = "pageExcludeLabel";
            this.pageExcludeLabel.Size = new System.Drawing.Size(284, 19);
            this.pageExcludeLabel.TabIndex = 41;
            this.pageExcludeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // showSortButtonOnUICheckBox
            // 
            this.showSortButtonOnUICheckBox.AutoSize = true;
            this.showSortButtonOnUICheckBox.Location = new System.Drawing.Point(305, 117);
            this.showSortButtonOnUICheckBox.Name = "showSortButtonOnUICheckBox";
            this.showSortButtonOnUICheckBox.Size = new System.Drawing.Size(22, 21);
            this.showSortButtonOnUICheckBox.TabIndex = 2;
            this.showSortButtonOnUICheckBox.UseVisualStyleBackColor = true;
            // 
            // childSortExpressionLabel
            // 
            this.childSortExpressionLabel.Location = new System.Drawing.Point(14, 190);
            this.childSortExpressionLabel.Name = "childSortExpressionLabel";
            this.childSortExpressionLabel.Size = new System.Drawing.Size(284, 19);
            this.childSortExpressionLabel.TabIndex = 41;
            this.childSortExpressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // childSortExpressionTextBox
            // 
            this.childSortExpressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.childSortExpressionTextBox.Location = new System.Drawing.Point(304, 188);
            this.childSortExpressionTextBox.Name = "childSortExpressionTextBox";
            this.childSortExpressionTextBox.Size = new System.Drawing.Size(745, 26);
            this.childSortExpressionTextBox.TabIndex = 5;
            // 
            // autoSortAfterCaptureCheckBox
            // 
            this.autoSortAfterCaptureCheckBox.AutoSize = true;
            this.autoSortAfterCaptureCheckBox.Location = new System.Drawing.Point(304, 236);
            this.autoSortAfterCaptureCheckBox.Name = "autoSortAfterCaptureCheckBox";
            this.autoSortAfterCaptureCheckBox.Size = new System.Drawing.Size(22, 21);
            this.autoSortAfterCaptureCheckBox.TabIndex = 6;
            this.autoSortAfterCaptureCheckBox.UseVisualStyleBackColor = true;
            // 
            // excludeOrphanPagesCheckBox
            // 
            this.excludeOrphanPagesCheckBox.AutoSize = true;
            this.excludeOrphanPagesCheckBox.Location = new System.Drawing.Point(308, 79);
            this.excludeOrphanPagesCheckBox.Name = "excludeOrphanPagesCheckBox";
            this.excludeOrphanPagesCheckBox.Size = new System.Drawing.Size(22, 21);
            this.excludeOrphanPagesCheckBox.TabIndex = 8;
            this.excludeOrphanPagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // sortGroupBox
            // 
            this.sortGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sortGroupBox.Controls.Add(this.sortExpressionTextBox);
            this.sortGroupBox.Controls.Add(this.showSortButtonOnUICheckBox);
            this.sortGroupBox.Controls.Add(this.sortExpressionLabel);
            this.sortGroupBox.Controls.Add(this.ascendingCheckBox);
            this.sortGroupBox.Location = new System.Drawing.Point(3, 2);
            this.sortGroupBox.Name = "sortGroupBox";
            this.sortGroupBox.Size = new System.Drawing.Size(1066, 157);
            this.sortGroupBox.TabIndex = 44;
            this.sortGroupBox.TabStop = false;
            // 
            // exclusionGroupBox
            // 
            this.exclusionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exclusionGroupBox.Controls.Add(this.pageExcludeConditionTextBox);
            this.exclusionGroupBox.Controls.Add(this.pageExcludeLabel);
            this.exclusionGroupBox.Controls.Add(this.excludeOrphanPagesCheckBox);
            this.exclusionGroupBox.Location = new System.Drawing.Point(3, 526);
            this.exclusionGroupBox.Name = "exclusionGroupBox";
            this.exclusionGroupBox.Size = new System.Drawing.Size(1069, 123);
            this.exclusionGroupBox.TabIndex = 45;
            this.exclusionGroupBox.TabStop = false;
            // 
            // subSortGroupBox
            // 
            this.subSortGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subSortGroupBox.Controls.Add(this.parentProfilesCheckedListBox);
            this.subSortGroupBox.Controls.Add(this.autoSortAfterCaptureCheckBox);
            this.subSortGroupBox.Controls.Add(this.parentProfilesLabel);
            this.subSortGroupBox.Controls.Add(this.childSortExpressionLabel);
            this.subSortGroupBox.Controls.Add(this.childSortExpressionTextBox);
            this.subSortGroupBox.Location = new System.Drawing.Point(3, 235);
            this.subSortGroupBox.Name = "subSortGroupBox";
            this.subSortGroupBox.Size = new System.Drawing.Size(1065, 279);
            this.subSortGroupBox.TabIndex = 46;
            this.subSortGroupBox.TabStop = false;
            // 
            // parentProfilesCheckedListBox
            // 
            this.parentProfilesCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.parentProfilesCheckedListBox.CheckOnClick = true;
            this.parentProfilesCheckedListBox.FormattingEnabled = true;
            this.parentProfilesCheckedListBox.Location = new System.Drawing.Point(304, 36);
            this.parentProfilesCheckedListBox.Name = "parentProfilesCheckedListBox";
            this.parentProfilesCheckedListBox.Size = new System.Drawing.Size(745, 130);
            this.parentProfilesCheckedListBox.TabIndex = 4;
            // 
            // parentProfilesLabel
            // 
            this.parentProfilesLabel.Location = new System.Drawing.Point(6, 36);
            this.parentProfilesLabel.Name = "parentProfilesLabel";
            this.parentProfilesLabel.Size = new System.Drawing.Size(284, 19);
            this.parentProfilesLabel.TabIndex = 41;
            this.parentProfilesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // advancedModeLabel
            // 
            this.advancedModeLabel.Location = new System.Drawing.Point(4, 189);
            this.advancedModeLabel.Name = "advancedModeLabel";
            this.advancedModeLabel.Size = new System.Drawing.Size(285, 21);
            this.advancedModeLabel.TabIndex = 48;
            // 
            // advancedModeToggleSwitch
            // 
            this.advancedModeToggleSwitch.Location = new System.Drawing.Point(308, 174);
            this.advancedModeToggleSwitch.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.advancedModeToggleSwitch.MinimumSize = new System.Drawing.Size(50, 20);
            this.advancedModeToggleSwitch.Name = "advancedModeToggleSwitch";
            this.advancedModeToggleSwitch.Size = new System.Drawing.Size(108, 53);
            this.advancedModeToggleSwitch.TabIndex = 3;
            this.advancedModeToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // PageSortSettingsPage
            // 
            this.Controls.Add(this.advancedModeToggleSwitch);
            this.Controls.Add(this.advancedModeLabel);
            this.Controls.Add(this.subSortGroupBox);
            this.Controls.Add(this.exclusionGroupBox);
            this.Controls.Add(this.sortGroupBox);
            this.Name = "PageSortSettingsPage";
            this.Size = new System.Drawing.Size(1084, 695);
            this.sortGroupBox.ResumeLayout(false);
            this.sortGroupBox.PerformLayout();
            this.exclusionGroupBox.ResumeLayout(false);
            this.exclusionGroupBox.PerformLayout();
            this.subSortGroupBox.ResumeLayout(false);
            this.subSortGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
