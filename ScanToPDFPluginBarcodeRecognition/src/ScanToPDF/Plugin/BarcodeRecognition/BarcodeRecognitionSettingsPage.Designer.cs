namespace ScanToPDF.Plugin.BarcodeRecognition
{
    partial class BarcodeRecognitionSettingsPage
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
            this.components = new System.ComponentModel.Container();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.freeModeToggleLabel = new System.Windows.Forms.Label();
            this.freeModeToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.freeModeLabel = new System.Windows.Forms.Label();
            this.bcOptionsTabControl = new System.Windows.Forms.TabControl();
            this.recognitionTabPage = new System.Windows.Forms.TabPage();
            this.multiPassSwitchPanel = new System.Windows.Forms.Panel();
            this.multiPassToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.multiPassLabel = new System.Windows.Forms.Label();
            this.multiPassSplitContainer = new System.Windows.Forms.SplitContainer();
            this.multiPassUserControl = new ScanToPDF.Plugin.BarcodeRecognition.Forms.MultiPassUserControl();
            this.barcodePassSettingsCtrl = new ScanToPDF.Plugin.BarcodeRecognition.Forms.BarcodePassSettingsUserControl();
            this.actionScriptTabPage = new System.Windows.Forms.TabPage();
            this.actionScriptTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionMultilineEditBox(this.components);
            this.autoOrientationTabPage = new System.Windows.Forms.TabPage();
            this.autoOrientationOnBarcodePageLabel = new System.Windows.Forms.Label();
            this.autoOrientationOnBarcodePageToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.autoOrientationRegexTextBox = new ScanToPDFUI.WinForms.Controls.RegularExpressionMultilineEditBox(this.components);
            this.autoOrientationBarcodeTypeComboBox = new System.Windows.Forms.CheckedListBoxEx();
            this.autoOrientationRegexLabel = new System.Windows.Forms.Label();
            this.autoOrientationBarcodeTypesLabel = new System.Windows.Forms.Label();
            this.autoOrientationOnSubsequentPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.repeaterTabPage = new System.Windows.Forms.TabPage();
            this.repeatBarcodeMaxCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.repeatBarcodeMaxCountLabel = new System.Windows.Forms.Label();
            this.repeatBarcodeLabel = new System.Windows.Forms.Label();
            this.repeatBarcodeToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.uiTabPage = new System.Windows.Forms.TabPage();
            this.allowBarcodeEditingCheckBox = new System.Windows.Forms.CheckBox();
            this.showBarcodeZoneCheckBox = new System.Windows.Forms.CheckBox();
            this.showEditBarcodesOnViewMenu = new System.Windows.Forms.CheckBox();
            this.buttonPanel.SuspendLayout();
            this.bcOptionsTabControl.SuspendLayout();
            this.recognitionTabPage.SuspendLayout();
            this.multiPassSwitchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiPassSplitContainer)).BeginInit();
            this.multiPassSplitContainer.Panel1.SuspendLayout();
            this.multiPassSplitContainer.Panel2.SuspendLayout();
            this.multiPassSplitContainer.SuspendLayout();
            this.actionScriptTabPage.SuspendLayout();
            this.autoOrientationTabPage.SuspendLayout();
            this.repeaterTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repeatBarcodeMaxCountNumericUpDown)).BeginInit();
            this.uiTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.freeModeToggleLabel);
            this.buttonPanel.Controls.Add(this.freeModeToggleSwitch);
            this.buttonPanel.Controls.Add(this.freeModeLabel);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonPanel.Location = new System.Drawing.Point(0, 0);
            this.buttonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(1697, 80);
            this.buttonPanel.TabIndex = 9;
            // 
            // freeModeToggleLabel
            // 
            this.freeModeToggleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.freeModeToggleLabel.Location = new System.Drawing.Point(1372, 8);
            this.freeModeToggleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.freeModeToggleLabel.Name = "freeModeToggleLabel";
            this.freeModeToggleLabel.Size = new System.Drawing.Size(169, 66);
            this.freeModeToggleLabel.TabIndex = 11;
            this.freeModeToggleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // freeModeToggleSwitch
            // 
            this.freeModeToggleSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.freeModeToggleSwitch.Location = new System.Drawing.Point(1529, 8);
            this.freeModeToggleSwitch.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.freeModeToggleSwitch.MinimumSize = new System.Drawing.Size(67, 25);
            this.freeModeToggleSwitch.Name = "freeModeToggleSwitch";
            this.freeModeToggleSwitch.Size = new System.Drawing.Size(163, 66);
            this.freeModeToggleSwitch.TabIndex = 9;
            this.freeModeToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // freeModeLabel
            // 
            this.freeModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.freeModeLabel.Location = new System.Drawing.Point(361, 6);
            this.freeModeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.freeModeLabel.Name = "freeModeLabel";
            this.freeModeLabel.Size = new System.Drawing.Size(992, 66);
            this.freeModeLabel.TabIndex = 10;
            this.freeModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bcOptionsTabControl
            // 
            this.bcOptionsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bcOptionsTabControl.Controls.Add(this.recognitionTabPage);
            this.bcOptionsTabControl.Controls.Add(this.actionScriptTabPage);
            this.bcOptionsTabControl.Controls.Add(this.autoOrientationTabPage);
            this.bcOptionsTabControl.Controls.Add(this.repeaterTabPage);
            this.bcOptionsTabControl.Controls.Add(this.uiTabPage);
            this.bcOptionsTabControl.Location = new System.Drawing.Point(0, 86);
            this.bcOptionsTabControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.bcOptionsTabControl.Name = "bcOptionsTabControl";
            this.bcOptionsTabControl.SelectedIndex = 0;
            this.bcOptionsTabControl.Size = new System.Drawing.Size(1619, 1348);
            this.bcOptionsTabControl.TabIndex = 8;
            this.bcOptionsTabControl.SelectedIndexChanged += new System.EventHandler(this.bcOptionsTabControl_SelectedIndexChanged);
            // 
            // recognitionTabPage
            // 
            this.recognitionTabPage.AutoScroll = true;
            this.recognitionTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.recognitionTabPage.Controls.Add(this.multiPassSwitchPanel);
            this.recognitionTabPage.Controls.Add(this.multiPassSplitContainer);
            this.recognitionTabPage.Location = new System.Drawing.Point(8, 39);
            this.recognitionTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.recognitionTabPage.Name = "recognitionTabPage";
            this.recognitionTabPage.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.recognitionTabPage.Size = new System.Drawing.Size(1603, 1301);
            this.recognitionTabPage.TabIndex = 0;
            // 
            // multiPassSwitchPanel
            // 
            this.multiPassSwitchPanel.Controls.Add(this.multiPassToggleSwitch);
            this.multiPassSwitchPanel.Controls.Add(this.multiPassLabel);
            this.multiPassSwitchPanel.Location = new System.Drawing.Point(9, 10);
            this.multiPassSwitchPanel.Margin = new System.Windows.Forms.Padding(4);
            this.multiPassSwitchPanel.Name = "multiPassSwitchPanel";
            this.multiPassSwitchPanel.Size = new System.Drawing.Size(415, 75);
            this.multiPassSwitchPanel.TabIndex = 1;
            // 
            // multiPassToggleSwitch
            // 
            this.multiPassToggleSwitch.Location = new System.Drawing.Point(264, 8);
            this.multiPassToggleSwitch.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.multiPassToggleSwitch.MinimumSize = new System.Drawing.Size(67, 25);
            this.multiPassToggleSwitch.Name = "multiPassToggleSwitch";
            this.multiPassToggleSwitch.Size = new System.Drawing.Size(144, 66);
            this.multiPassToggleSwitch.TabIndex = 9;
            this.multiPassToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // multiPassLabel
            // 
            this.multiPassLabel.Location = new System.Drawing.Point(3, 8);
            this.multiPassLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.multiPassLabel.Name = "multiPassLabel";
            this.multiPassLabel.Size = new System.Drawing.Size(241, 66);
            this.multiPassLabel.TabIndex = 11;
            this.multiPassLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // multiPassSplitContainer
            // 
            this.multiPassSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multiPassSplitContainer.Location = new System.Drawing.Point(4, 92);
            this.multiPassSplitContainer.Margin = new System.Windows.Forms.Padding(4);
            this.multiPassSplitContainer.Name = "multiPassSplitContainer";
            this.multiPassSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // multiPassSplitContainer.Panel1
            // 
            this.multiPassSplitContainer.Panel1.Controls.Add(this.multiPassUserControl);
            // 
            // multiPassSplitContainer.Panel2
            // 
            this.multiPassSplitContainer.Panel2.Controls.Add(this.barcodePassSettingsCtrl);
            this.multiPassSplitContainer.Size = new System.Drawing.Size(1599, 1208);
            this.multiPassSplitContainer.SplitterDistance = 90;
            this.multiPassSplitContainer.SplitterWidth = 5;
            this.multiPassSplitContainer.TabIndex = 1;
            // 
            // multiPassUserControl
            // 
            this.multiPassUserControl.CurrentIndex = -1;
            this.multiPassUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiPassUserControl.Location = new System.Drawing.Point(0, 0);
            this.multiPassUserControl.Margin = new System.Windows.Forms.Padding(5);
            this.multiPassUserControl.Name = "multiPassUserControl";
            this.multiPassUserControl.Size = new System.Drawing.Size(1599, 90);
            this.multiPassUserControl.TabIndex = 10;
            // 
            // barcodePassSettingsCtrl
            // 
            this.barcodePassSettingsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodePassSettingsCtrl.Location = new System.Drawing.Point(0, 0);
            this.barcodePassSettingsCtrl.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.barcodePassSettingsCtrl.MultiPass = false;
            this.barcodePassSettingsCtrl.Name = "barcodePassSettingsCtrl";
            this.barcodePassSettingsCtrl.Size = new System.Drawing.Size(1599, 1113);
            this.barcodePassSettingsCtrl.TabIndex = 0;
            // 
            // actionScriptTabPage
            // 
            this.actionScriptTabPage.Controls.Add(this.actionScriptTextBox);
            this.actionScriptTabPage.Location = new System.Drawing.Point(8, 39);
            this.actionScriptTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.actionScriptTabPage.Name = "actionScriptTabPage";
            this.actionScriptTabPage.Size = new System.Drawing.Size(1603, 1301);
            this.actionScriptTabPage.TabIndex = 2;
            this.actionScriptTabPage.UseVisualStyleBackColor = true;
            // 
            // actionScriptTextBox
            // 
            this.actionScriptTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.actionScriptTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Flat3D;
            this.actionScriptTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.actionScriptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionScriptTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.actionScriptTextBox.Location = new System.Drawing.Point(0, 0);
            this.actionScriptTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.actionScriptTextBox.Name = "actionScriptTextBox";
            this.actionScriptTextBox.SearchGlobal = false;
            this.actionScriptTextBox.Size = new System.Drawing.Size(1603, 1301);
            this.actionScriptTextBox.TabIndex = 2;
            this.actionScriptTextBox.Text = "";
            // 
            // autoOrientationTabPage
            // 
            this.autoOrientationTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationOnBarcodePageLabel);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationOnBarcodePageToggleSwitch);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationRegexTextBox);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationBarcodeTypeComboBox);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationRegexLabel);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationBarcodeTypesLabel);
            this.autoOrientationTabPage.Controls.Add(this.autoOrientationOnSubsequentPagesCheckBox);
            this.autoOrientationTabPage.Location = new System.Drawing.Point(8, 39);
            this.autoOrientationTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.autoOrientationTabPage.Name = "autoOrientationTabPage";
            this.autoOrientationTabPage.Size = new System.Drawing.Size(1603, 1301);
            this.autoOrientationTabPage.TabIndex = 5;
            // 
            // autoOrientationOnBarcodePageLabel
            // 
            this.autoOrientationOnBarcodePageLabel.Location = new System.Drawing.Point(4, 11);
            this.autoOrientationOnBarcodePageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.autoOrientationOnBarcodePageLabel.Name = "autoOrientationOnBarcodePageLabel";
            this.autoOrientationOnBarcodePageLabel.Size = new System.Drawing.Size(585, 51);
            this.autoOrientationOnBarcodePageLabel.TabIndex = 50;
            this.autoOrientationOnBarcodePageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // autoOrientationOnBarcodePageToggleSwitch
            // 
            this.autoOrientationOnBarcodePageToggleSwitch.Location = new System.Drawing.Point(599, 5);
            this.autoOrientationOnBarcodePageToggleSwitch.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.autoOrientationOnBarcodePageToggleSwitch.MinimumSize = new System.Drawing.Size(67, 25);
            this.autoOrientationOnBarcodePageToggleSwitch.Name = "autoOrientationOnBarcodePageToggleSwitch";
            this.autoOrientationOnBarcodePageToggleSwitch.Size = new System.Drawing.Size(144, 66);
            this.autoOrientationOnBarcodePageToggleSwitch.TabIndex = 49;
            this.autoOrientationOnBarcodePageToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // autoOrientationRegexTextBox
            // 
            this.autoOrientationRegexTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoOrientationRegexTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.autoOrientationRegexTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Flat3D;
            this.autoOrientationRegexTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.autoOrientationRegexTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.autoOrientationRegexTextBox.Location = new System.Drawing.Point(24, 486);
            this.autoOrientationRegexTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.autoOrientationRegexTextBox.Name = "autoOrientationRegexTextBox";
            this.autoOrientationRegexTextBox.SearchGlobal = false;
            this.autoOrientationRegexTextBox.Size = new System.Drawing.Size(1566, 803);
            this.autoOrientationRegexTextBox.TabIndex = 48;
            this.autoOrientationRegexTextBox.Text = "";
            // 
            // autoOrientationBarcodeTypeComboBox
            // 
            this.autoOrientationBarcodeTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoOrientationBarcodeTypeComboBox.CheckOnClick = true;
            this.autoOrientationBarcodeTypeComboBox.ColumnWidth = 200;
            this.autoOrientationBarcodeTypeComboBox.Location = new System.Drawing.Point(24, 172);
            this.autoOrientationBarcodeTypeComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.autoOrientationBarcodeTypeComboBox.MultiColumn = true;
            this.autoOrientationBarcodeTypeComboBox.Name = "autoOrientationBarcodeTypeComboBox";
            this.autoOrientationBarcodeTypeComboBox.Size = new System.Drawing.Size(1565, 290);
            this.autoOrientationBarcodeTypeComboBox.TabIndex = 46;
            // 
            // autoOrientationRegexLabel
            // 
            this.autoOrientationRegexLabel.Location = new System.Drawing.Point(19, 486);
            this.autoOrientationRegexLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.autoOrientationRegexLabel.Name = "autoOrientationRegexLabel";
            this.autoOrientationRegexLabel.Size = new System.Drawing.Size(323, 39);
            this.autoOrientationRegexLabel.TabIndex = 47;
            // 
            // autoOrientationBarcodeTypesLabel
            // 
            this.autoOrientationBarcodeTypesLabel.Location = new System.Drawing.Point(19, 119);
            this.autoOrientationBarcodeTypesLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.autoOrientationBarcodeTypesLabel.Name = "autoOrientationBarcodeTypesLabel";
            this.autoOrientationBarcodeTypesLabel.Size = new System.Drawing.Size(323, 39);
            this.autoOrientationBarcodeTypesLabel.TabIndex = 47;
            // 
            // autoOrientationOnSubsequentPagesCheckBox
            // 
            this.autoOrientationOnSubsequentPagesCheckBox.AutoSize = true;
            this.autoOrientationOnSubsequentPagesCheckBox.Location = new System.Drawing.Point(8, 82);
            this.autoOrientationOnSubsequentPagesCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.autoOrientationOnSubsequentPagesCheckBox.Name = "autoOrientationOnSubsequentPagesCheckBox";
            this.autoOrientationOnSubsequentPagesCheckBox.Size = new System.Drawing.Size(28, 27);
            this.autoOrientationOnSubsequentPagesCheckBox.TabIndex = 0;
            this.autoOrientationOnSubsequentPagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // repeaterTabPage
            // 
            this.repeaterTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.repeaterTabPage.Controls.Add(this.repeatBarcodeMaxCountNumericUpDown);
            this.repeaterTabPage.Controls.Add(this.repeatBarcodeMaxCountLabel);
            this.repeaterTabPage.Controls.Add(this.repeatBarcodeLabel);
            this.repeaterTabPage.Controls.Add(this.repeatBarcodeToggleSwitch);
            this.repeaterTabPage.Location = new System.Drawing.Point(8, 39);
            this.repeaterTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.repeaterTabPage.Name = "repeaterTabPage";
            this.repeaterTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.repeaterTabPage.Size = new System.Drawing.Size(1603, 1301);
            this.repeaterTabPage.TabIndex = 6;
            // 
            // repeatBarcodeMaxCountNumericUpDown
            // 
            this.repeatBarcodeMaxCountNumericUpDown.Location = new System.Drawing.Point(413, 96);
            this.repeatBarcodeMaxCountNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.repeatBarcodeMaxCountNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.repeatBarcodeMaxCountNumericUpDown.Name = "repeatBarcodeMaxCountNumericUpDown";
            this.repeatBarcodeMaxCountNumericUpDown.Size = new System.Drawing.Size(91, 31);
            this.repeatBarcodeMaxCountNumericUpDown.TabIndex = 49;
            this.repeatBarcodeMaxCountNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // repeatBarcodeMaxCountLabel
            // 
            this.repeatBarcodeMaxCountLabel.Location = new System.Drawing.Point(23, 86);
            this.repeatBarcodeMaxCountLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.repeatBarcodeMaxCountLabel.Name = "repeatBarcodeMaxCountLabel";
            this.repeatBarcodeMaxCountLabel.Size = new System.Drawing.Size(353, 51);
            this.repeatBarcodeMaxCountLabel.TabIndex = 11;
            this.repeatBarcodeMaxCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // repeatBarcodeLabel
            // 
            this.repeatBarcodeLabel.Location = new System.Drawing.Point(23, 16);
            this.repeatBarcodeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.repeatBarcodeLabel.Name = "repeatBarcodeLabel";
            this.repeatBarcodeLabel.Size = new System.Drawing.Size(353, 51);
            this.repeatBarcodeLabel.TabIndex = 11;
            this.repeatBarcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // repeatBarcodeToggleSwitch
            // 
            this.repeatBarcodeToggleSwitch.Location = new System.Drawing.Point(407, 10);
            this.repeatBarcodeToggleSwitch.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.repeatBarcodeToggleSwitch.MinimumSize = new System.Drawing.Size(67, 25);
            this.repeatBarcodeToggleSwitch.Name = "repeatBarcodeToggleSwitch";
            this.repeatBarcodeToggleSwitch.Size = new System.Drawing.Size(144, 66);
            this.repeatBarcodeToggleSwitch.TabIndex = 9;
            this.repeatBarcodeToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // uiTabPage
            // 
            this.uiTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.uiTabPage.Controls.Add(this.allowBarcodeEditingCheckBox);
            this.uiTabPage.Controls.Add(this.showBarcodeZoneCheckBox);
            this.uiTabPage.Controls.Add(this.showEditBarcodesOnViewMenu);
            this.uiTabPage.Location = new System.Drawing.Point(8, 39);
            this.uiTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.uiTabPage.Name = "uiTabPage";
            this.uiTabPage.Size = new System.Drawing.Size(1603, 1301);
            this.uiTabPage.TabIndex = 4;
            // 
            // allowBarcodeEditingCheckBox
            // 
            this.allowBarcodeEditingCheckBox.AutoSize = true;
            this.allowBarcodeEditingCheckBox.Location = new System.Drawing.Point(24, 83);
            this.allowBarcodeEditingCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.allowBarcodeEditingCheckBox.Name = "allowBarcodeEditingCheckBox";
            this.allowBarcodeEditingCheckBox.Size = new System.Drawing.Size(28, 27);
            this.allowBarcodeEditingCheckBox.TabIndex = 1;
            this.allowBarcodeEditingCheckBox.UseVisualStyleBackColor = true;
            // 
            // showBarcodeZoneCheckBox
            // 
            this.showBarcodeZoneCheckBox.AutoSize = true;
            this.showBarcodeZoneCheckBox.Location = new System.Drawing.Point(24, 132);
            this.showBarcodeZoneCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.showBarcodeZoneCheckBox.Name = "showBarcodeZoneCheckBox";
            this.showBarcodeZoneCheckBox.Size = new System.Drawing.Size(28, 27);
            this.showBarcodeZoneCheckBox.TabIndex = 1;
            this.showBarcodeZoneCheckBox.UseVisualStyleBackColor = true;
            // 
            // showEditBarcodesOnViewMenu
            // 
            this.showEditBarcodesOnViewMenu.AutoSize = true;
            this.showEditBarcodesOnViewMenu.Location = new System.Drawing.Point(24, 31);
            this.showEditBarcodesOnViewMenu.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.showEditBarcodesOnViewMenu.Name = "showEditBarcodesOnViewMenu";
            this.showEditBarcodesOnViewMenu.Size = new System.Drawing.Size(28, 27);
            this.showEditBarcodesOnViewMenu.TabIndex = 1;
            this.showEditBarcodesOnViewMenu.UseVisualStyleBackColor = true;
            // 
            // BarcodeRecognitionSettingsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.bcOptionsTabControl);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "BarcodeRecognitionSettingsPage";
            this.Size = new System.Drawing.Size(1697, 1462);
            this.buttonPanel.ResumeLayout(false);
            this.bcOptionsTabControl.ResumeLayout(false);
            this.recognitionTabPage.ResumeLayout(false);
            this.multiPassSwitchPanel.ResumeLayout(false);
            this.multiPassSplitContainer.Panel1.ResumeLayout(false);
            this.multiPassSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.multiPassSplitContainer)).EndInit();
            this.multiPassSplitContainer.ResumeLayout(false);
            this.actionScriptTabPage.ResumeLayout(false);
            this.autoOrientationTabPage.ResumeLayout(false);
            this.autoOrientationTabPage.PerformLayout();
            this.repeaterTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repeatBarcodeMaxCountNumericUpDown)).EndInit();
            this.uiTabPage.ResumeLayout(false);
            this.uiTabPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl bcOptionsTabControl;
        private System.Windows.Forms.TabPage recognitionTabPage;
        private System.Windows.Forms.TabPage actionScriptTabPage;
        private ScanToPDFUI.WinForms.Controls.ExpressionMultilineEditBox actionScriptTextBox;
        private System.Windows.Forms.TabPage uiTabPage;
        private System.Windows.Forms.CheckBox showEditBarcodesOnViewMenu;
        private System.Windows.Forms.CheckBox showBarcodeZoneCheckBox;
        private System.Windows.Forms.Label freeModeLabel;
        private System.Windows.Forms.TabPage autoOrientationTabPage;
        private System.Windows.Forms.CheckBox autoOrientationOnSubsequentPagesCheckBox;
        private System.Windows.Forms.CheckedListBoxEx autoOrientationBarcodeTypeComboBox;
        private System.Windows.Forms.Label autoOrientationBarcodeTypesLabel;
        private System.Windows.Forms.Label autoOrientationRegexLabel;
        private ScanToPDFUI.WinForms.Controls.RegularExpressionMultilineEditBox autoOrientationRegexTextBox;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch multiPassToggleSwitch;
        private ScanToPDF.Plugin.BarcodeRecognition.Forms.BarcodePassSettingsUserControl barcodePassSettingsCtrl;
        private System.Windows.Forms.Panel buttonPanel;
        private ScanToPDF.Plugin.BarcodeRecognition.Forms.MultiPassUserControl multiPassUserControl;
        private System.Windows.Forms.SplitContainer multiPassSplitContainer;
        private System.Windows.Forms.Label multiPassLabel;
        private System.Windows.Forms.Label freeModeToggleLabel;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch freeModeToggleSwitch;
        private System.Windows.Forms.Panel multiPassSwitchPanel;
        private System.Windows.Forms.TabPage repeaterTabPage;
        private System.Windows.Forms.Label repeatBarcodeLabel;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch repeatBarcodeToggleSwitch;
        private System.Windows.Forms.Label repeatBarcodeMaxCountLabel;
        private System.Windows.Forms.NumericUpDown repeatBarcodeMaxCountNumericUpDown;
        private System.Windows.Forms.Label autoOrientationOnBarcodePageLabel;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch autoOrientationOnBarcodePageToggleSwitch;
        private System.Windows.Forms.CheckBox allowBarcodeEditingCheckBox;
    }
}
