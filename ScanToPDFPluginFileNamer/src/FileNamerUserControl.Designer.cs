using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.FileNamer
{
    partial class FileNamerUserControl
    {
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.Label labelFileFormat;
        System.Windows.Forms.CheckBox autoCreateFolderCheckBox;
        System.Windows.Forms.Button cmdBrowseForFolderButton;
        ExpressionEditBox fileFormatTextBox;
        System.Windows.Forms.CheckBox showFileSaveDialogCheckBox;

        System.Windows.Forms.CheckBox showAppendChoiceDialogCheckBox;
        System.Windows.Forms.Label labelAppendChoice;
        System.Windows.Forms.ComboBox appendChoiceComboBox;
        System.Collections.Generic.IDictionary<AppendChoice, string> appendChoiceKeyValueDictionary;
        System.Windows.Forms.Label postFormatLabel;
        ExpressionEditBox postFormatExpressionEditBox;
        System.Windows.Forms.CheckBox postFormattingCheckBox;

        System.Windows.Forms.ComboBox onErrorProceedWithComboBox;
        System.Windows.Forms.Label onErrorProceedWithLabel;
        System.Collections.Generic.IDictionary<ProceedWithAction, string> onErrorProceedWithActionValueDictionary;
        System.Collections.Generic.IDictionary<ProceedWithAction, string> onErrorProceedWithAction2ValueDictionary;
        System.Windows.Forms.CheckBox forceErrorOnFilenameExistsCheckBox;
        System.Windows.Forms.Panel panelOtherOptions;
        System.Windows.Forms.SplitContainer splitContainer;
        System.Windows.Forms.Panel pathPanel;
        System.Windows.Forms.Button expandButton;

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        #region Component Designer generated code
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.showFileSaveDialogCheckBox = new System.Windows.Forms.CheckBox();
            this.cmdBrowseForFolderButton = new System.Windows.Forms.Button();
            this.autoCreateFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.labelFileFormat = new System.Windows.Forms.Label();
            this.showAppendChoiceDialogCheckBox = new System.Windows.Forms.CheckBox();
            this.labelAppendChoice = new System.Windows.Forms.Label();
            this.appendChoiceComboBox = new System.Windows.Forms.ComboBox();
            this.postFormatLabel = new System.Windows.Forms.Label();
            this.postFormattingCheckBox = new System.Windows.Forms.CheckBox();
            this.onErrorProceedWithComboBox = new System.Windows.Forms.ComboBox();
            this.onErrorProceedWithLabel = new System.Windows.Forms.Label();
            this.postFormatExpressionEditBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.fileFormatTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.forceErrorOnFilenameExistsCheckBox = new System.Windows.Forms.CheckBox();
            this.panelOtherOptions = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.pathPanel = new System.Windows.Forms.Panel();
            this.expandButton = new System.Windows.Forms.Button();
            this.panelOtherOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pathPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // showFileSaveDialogCheckBox
            // 
            this.showFileSaveDialogCheckBox.Location = new System.Drawing.Point(168, 58);
            this.showFileSaveDialogCheckBox.Name = "showFileSaveDialogCheckBox";
            this.showFileSaveDialogCheckBox.Size = new System.Drawing.Size(470, 38);
            this.showFileSaveDialogCheckBox.TabIndex = 3;
            // 
            // cmdBrowseForFolderButton
            // 
            this.cmdBrowseForFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdBrowseForFolderButton.Location = new System.Drawing.Point(704, 0);
            this.cmdBrowseForFolderButton.Name = "cmdBrowseForFolderButton";
            this.cmdBrowseForFolderButton.Size = new System.Drawing.Size(201, 49);
            this.cmdBrowseForFolderButton.TabIndex = 3;
            this.cmdBrowseForFolderButton.Click += new System.EventHandler(this.CmdBrowseForFolderButtonClick);
            // 
            // autoCreateFolderCheckBox
            // 
            this.autoCreateFolderCheckBox.Location = new System.Drawing.Point(168, 12);
            this.autoCreateFolderCheckBox.Name = "autoCreateFolderCheckBox";
            this.autoCreateFolderCheckBox.Size = new System.Drawing.Size(470, 38);
            this.autoCreateFolderCheckBox.TabIndex = 2;
            // 
            // labelFileFormat
            // 
            this.labelFileFormat.Location = new System.Drawing.Point(5, 4);
            this.labelFileFormat.Name = "labelFileFormat";
            this.labelFileFormat.Size = new System.Drawing.Size(159, 60);
            this.labelFileFormat.TabIndex = 20;
            // 
            // showAppendChoiceDialogCheckBox
            // 
            this.showAppendChoiceDialogCheckBox.Location = new System.Drawing.Point(168, 157);
            this.showAppendChoiceDialogCheckBox.Name = "showAppendChoiceDialogCheckBox";
            this.showAppendChoiceDialogCheckBox.Size = new System.Drawing.Size(470, 38);
            this.showAppendChoiceDialogCheckBox.TabIndex = 6;
            // 
            // labelAppendChoice
            // 
            this.labelAppendChoice.Location = new System.Drawing.Point(3, 108);
            this.labelAppendChoice.Name = "labelAppendChoice";
            this.labelAppendChoice.Size = new System.Drawing.Size(159, 71);
            this.labelAppendChoice.TabIndex = 23;
            // 
            // appendChoiceComboBox
            // 
            this.appendChoiceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.appendChoiceComboBox.Location = new System.Drawing.Point(168, 116);
            this.appendChoiceComboBox.Name = "appendChoiceComboBox";
            this.appendChoiceComboBox.Size = new System.Drawing.Size(299, 33);
            this.appendChoiceComboBox.TabIndex = 5;
            // 
            // postFormatLabel
            // 
            this.postFormatLabel.Location = new System.Drawing.Point(3, 250);
            this.postFormatLabel.Name = "postFormatLabel";
            this.postFormatLabel.Size = new System.Drawing.Size(159, 29);
            this.postFormatLabel.TabIndex = 20;
            this.postFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // postFormattingCheckBox
            // 
            this.postFormattingCheckBox.Location = new System.Drawing.Point(169, 203);
            this.postFormattingCheckBox.Name = "postFormattingCheckBox";
            this.postFormattingCheckBox.Size = new System.Drawing.Size(470, 38);
            this.postFormattingCheckBox.TabIndex = 7;
            this.postFormattingCheckBox.CheckedChanged += new System.EventHandler(this.postFormattingCheckBox_CheckedChanged);
            // 
            // onErrorProceedWithComboBox
            // 
            this.onErrorProceedWithComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.onErrorProceedWithComboBox.Location = new System.Drawing.Point(168, 301);
            this.onErrorProceedWithComboBox.Name = "onErrorProceedWithComboBox";
            this.onErrorProceedWithComboBox.Size = new System.Drawing.Size(299, 33);
            this.onErrorProceedWithComboBox.TabIndex = 5;
            this.onErrorProceedWithComboBox.SelectedIndexChanged += new System.EventHandler(this.onErrorProceedWithComboBox_SelectedIndexChanged);
            // 
            // onErrorProceedWithLabel
            // 
            this.onErrorProceedWithLabel.Location = new System.Drawing.Point(3, 310);
            this.onErrorProceedWithLabel.Name = "onErrorProceedWithLabel";
            this.onErrorProceedWithLabel.Size = new System.Drawing.Size(159, 68);
            this.onErrorProceedWithLabel.TabIndex = 23;
            // 
            // postFormatExpressionEditBox
            // 
            this.postFormatExpressionEditBox.AcceptReturns = false;
            this.postFormatExpressionEditBox.AcceptTabs = false;
            this.postFormatExpressionEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.postFormatExpressionEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.postFormatExpressionEditBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
            this.postFormatExpressionEditBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.postFormatExpressionEditBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.postFormatExpressionEditBox.Location = new System.Drawing.Point(168, 258);
            this.postFormatExpressionEditBox.Name = "postFormatExpressionEditBox";
            this.postFormatExpressionEditBox.SearchGlobal = false;
            this.postFormatExpressionEditBox.SingleLineMode = true;
            this.postFormatExpressionEditBox.Size = new System.Drawing.Size(737, 29);
            this.postFormatExpressionEditBox.TabIndex = 3;
            this.postFormatExpressionEditBox.Text = "";
            // 
            // fileFormatTextBox
            // 
            this.fileFormatTextBox.AcceptReturns = false;
            this.fileFormatTextBox.AcceptTabs = false;
            this.fileFormatTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileFormatTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.fileFormatTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
            this.fileFormatTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fileFormatTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.fileFormatTextBox.Location = new System.Drawing.Point(170, 3);
            this.fileFormatTextBox.Name = "fileFormatTextBox";
            this.fileFormatTextBox.SearchGlobal = false;
            this.fileFormatTextBox.SingleLineMode = true;
            this.fileFormatTextBox.Size = new System.Drawing.Size(492, 40);
            this.fileFormatTextBox.TabIndex = 1;
            this.fileFormatTextBox.Text = "";
            this.fileFormatTextBox.TextChanged += new System.EventHandler(this.fileFormatTextBox_TextChanged);
            // 
            // forceErrorOnFilenameExistsCheckBox
            // 
            this.forceErrorOnFilenameExistsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.forceErrorOnFilenameExistsCheckBox.Location = new System.Drawing.Point(169, 351);
            this.forceErrorOnFilenameExistsCheckBox.Name = "forceErrorOnFilenameExistsCheckBox";
            this.forceErrorOnFilenameExistsCheckBox.Size = new System.Drawing.Size(577, 35);
            this.forceErrorOnFilenameExistsCheckBox.TabIndex = 7;
            // 
            // panelOtherOptions
            // 
            this.panelOtherOptions.Controls.Add(this.autoCreateFolderCheckBox);
            this.panelOtherOptions.Controls.Add(this.forceErrorOnFilenameExistsCheckBox);
            this.panelOtherOptions.Controls.Add(this.onErrorProceedWithComboBox);
            this.panelOtherOptions.Controls.Add(this.postFormatLabel);
            this.panelOtherOptions.Controls.Add(this.labelAppendChoice);
            this.panelOtherOptions.Controls.Add(this.postFormattingCheckBox);
            this.panelOtherOptions.Controls.Add(this.appendChoiceComboBox);
            this.panelOtherOptions.Controls.Add(this.postFormatExpressionEditBox);
            this.panelOtherOptions.Controls.Add(this.onErrorProceedWithLabel);
            this.panelOtherOptions.Controls.Add(this.showAppendChoiceDialogCheckBox);
            this.panelOtherOptions.Controls.Add(this.showFileSaveDialogCheckBox);
            this.panelOtherOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOtherOptions.Location = new System.Drawing.Point(0, 0);
            this.panelOtherOptions.Name = "panelOtherOptions";
            this.panelOtherOptions.Size = new System.Drawing.Size(908, 719);
            this.panelOtherOptions.TabIndex = 25;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.pathPanel);
            this.splitContainer.Panel1MinSize = 35;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelOtherOptions);
            this.splitContainer.Size = new System.Drawing.Size(908, 797);
            this.splitContainer.SplitterDistance = 70;
            this.splitContainer.SplitterWidth = 8;
            this.splitContainer.TabIndex = 26;
            this.splitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer_SplitterMoving);
            this.splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer_SplitterMoved);
            // 
            // pathPanel
            // 
            this.pathPanel.Controls.Add(this.expandButton);
            this.pathPanel.Controls.Add(this.fileFormatTextBox);
            this.pathPanel.Controls.Add(this.cmdBrowseForFolderButton);
            this.pathPanel.Controls.Add(this.labelFileFormat);
            this.pathPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pathPanel.Location = new System.Drawing.Point(0, 0);
            this.pathPanel.Name = "pathPanel";
            this.pathPanel.Size = new System.Drawing.Size(908, 70);
            this.pathPanel.TabIndex = 21;
            // 
            // expandButton
            // 
            this.expandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.expandButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expandButton.Location = new System.Drawing.Point(666, 1);
            this.expandButton.Name = "expandButton";
            this.expandButton.Size = new System.Drawing.Size(37, 48);
            this.expandButton.TabIndex = 21;
            this.expandButton.Text = "+";
            this.expandButton.UseVisualStyleBackColor = true;
            this.expandButton.Click += new System.EventHandler(this.expandButton_Click);
            // 
            // FileNamerUserControl
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "FileNamerUserControl";
            this.Size = new System.Drawing.Size(908, 797);
            this.panelOtherOptions.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.pathPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
