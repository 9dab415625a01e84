namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
	partial class BarcodePassSettingsUserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.barcodeSettingsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.labelOnOff = new System.Windows.Forms.Label();
            this.passToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.barcodePassTabControl = new ScanToPDFUI.WinForms.Controls.VerticalTabControl();
            this.bcParamsTabPage = new System.Windows.Forms.TabPage();
            this.regexSinequanonLabel = new System.Windows.Forms.Label();
            this.barcodeDirectionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.directionTopToBottomCheckBox = new System.Windows.Forms.CheckBox();
            this.directionLeftToRightCheckBox = new System.Windows.Forms.CheckBox();
            this.directionRightToLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.directionBottomToTopCheckBox = new System.Windows.Forms.CheckBox();
            this.positioningTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bottomRightCheckBox = new System.Windows.Forms.CheckBox();
            this.bottomCenterCheckBox = new System.Windows.Forms.CheckBox();
            this.bottomLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.middleRightCheckBox = new System.Windows.Forms.CheckBox();
            this.middleCenterCheckBox = new System.Windows.Forms.CheckBox();
            this.middleLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.topRightCheckBox = new System.Windows.Forms.CheckBox();
            this.topCenterCheckBox = new System.Windows.Forms.CheckBox();
            this.topLeftCheckBox = new System.Windows.Forms.CheckBox();
            this.engineLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.onTimeoutProceedWithLabel = new System.Windows.Forms.Label();
            this.onTimeoutProceedWithComboBox = new System.Windows.Forms.ComboBox();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeOutLabel = new System.Windows.Forms.Label();
            this.allowMissingStartStopMarkerCheckBox = new System.Windows.Forms.CheckBox();
            this.errorCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.positioningLabel = new System.Windows.Forms.Label();
            this.barcodeDirectionLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.barcodeTypesLabel = new System.Windows.Forms.Label();
            this.noRequestedLabel = new System.Windows.Forms.Label();
            this.noRequestedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.advancedTabPage = new System.Windows.Forms.TabPage();
            this.advancedOptionsPanel = new System.Windows.Forms.Panel();
            this.cbDilate = new System.Windows.Forms.CheckBox();
            this.thresholdStepLabel = new System.Windows.Forms.Label();
            this.granularityLabel = new System.Windows.Forms.Label();
            this.thresholdCountLabel = new System.Windows.Forms.Label();
            this.granularityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.thresholdLevelLabel = new System.Windows.Forms.Label();
            this.erodeSizeLabel = new System.Windows.Forms.Label();
            this.thresholdStepNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.erodeSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.thresholdCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dilateSizeLabel = new System.Windows.Forms.Label();
            this.thresholdLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dilateSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.thresholdAdaptiveRadioButton = new System.Windows.Forms.RadioButton();
            this.despeckleSizeLabel = new System.Windows.Forms.Label();
            this.thresholdMultipleRadioButton = new System.Windows.Forms.RadioButton();
            this.despeckleSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.thresholdFixedRadioButton = new System.Windows.Forms.RadioButton();
            this.cbDespeckle = new System.Windows.Forms.CheckBox();
            this.thresholdAutomaticRadioButton = new System.Windows.Forms.RadioButton();
            this.quietZoneSizeComboBox = new System.Windows.Forms.ComboBox();
            this.cbSharp = new System.Windows.Forms.CheckBox();
            this.cbErode = new System.Windows.Forms.CheckBox();
            this.quietZoneSizeLabel = new System.Windows.Forms.Label();
            this.cbProcessOnlyFile = new System.Windows.Forms.CheckBox();
            this.advancedToggleSwitchFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.advancedToggleSwitchLabel = new System.Windows.Forms.Label();
            this.regexCaptureTabPage = new System.Windows.Forms.TabPage();
            this.regexCaptureTextBox = new ScanToPDFUI.WinForms.Controls.RegularExpressionEditBox(this.components);
            this.tbrCodeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tbrCodeLabel = new System.Windows.Forms.Label();
            this.barcodeTypeComboBox = new System.Windows.Forms.CheckedListBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSettingsSplitContainer)).BeginInit();
            this.barcodeSettingsSplitContainer.Panel1.SuspendLayout();
            this.barcodeSettingsSplitContainer.Panel2.SuspendLayout();
            this.barcodeSettingsSplitContainer.SuspendLayout();
            this.barcodePassTabControl.SuspendLayout();
            this.bcParamsTabPage.SuspendLayout();
            this.barcodeDirectionTableLayoutPanel.SuspendLayout();
            this.positioningTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noRequestedNumericUpDown)).BeginInit();
            this.advancedTabPage.SuspendLayout();
            this.advancedOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.granularityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdStepNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.erodeSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdLevelNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dilateSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.despeckleSizeNumericUpDown)).BeginInit();
            this.advancedToggleSwitchFlowLayoutPanel.SuspendLayout();
            this.regexCaptureTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbrCodeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // barcodeSettingsSplitContainer
            // 
            this.barcodeSettingsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodeSettingsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.barcodeSettingsSplitContainer.IsSplitterFixed = true;
            this.barcodeSettingsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.barcodeSettingsSplitContainer.Margin = new System.Windows.Forms.Padding(4);
            this.barcodeSettingsSplitContainer.Name = "barcodeSettingsSplitContainer";
            this.barcodeSettingsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // barcodeSettingsSplitContainer.Panel1
            // 
            this.barcodeSettingsSplitContainer.Panel1.Controls.Add(this.labelOnOff);
            this.barcodeSettingsSplitContainer.Panel1.Controls.Add(this.passToggleSwitch);
            // 
            // barcodeSettingsSplitContainer.Panel2
            // 
            this.barcodeSettingsSplitContainer.Panel2.Controls.Add(this.barcodePassTabControl);
            this.barcodeSettingsSplitContainer.Size = new System.Drawing.Size(1327, 1220);
            this.barcodeSettingsSplitContainer.SplitterWidth = 5;
            this.barcodeSettingsSplitContainer.TabIndex = 1;
            // 
            // labelOnOff
            // 
            this.labelOnOff.Location = new System.Drawing.Point(18, 4);
            this.labelOnOff.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOnOff.Name = "labelOnOff";
            this.labelOnOff.Size = new System.Drawing.Size(113, 54);
            this.labelOnOff.TabIndex = 13;
            this.labelOnOff.Text = "Pass: {0}";
            this.labelOnOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passToggleSwitch
            // 
            this.passToggleSwitch.Location = new System.Drawing.Point(131, 4);
            this.passToggleSwitch.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.passToggleSwitch.MinimumSize = new System.Drawing.Size(61, 24);
            this.passToggleSwitch.Name = "passToggleSwitch";
            this.passToggleSwitch.Size = new System.Drawing.Size(132, 54);
            this.passToggleSwitch.TabIndex = 12;
            this.passToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // barcodePassTabControl
            // 
            this.barcodePassTabControl.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.barcodePassTabControl.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.barcodePassTabControl.Controls.Add(this.bcParamsTabPage);
            this.barcodePassTabControl.Controls.Add(this.advancedTabPage);
            this.barcodePassTabControl.Controls.Add(this.regexCaptureTabPage);
            this.barcodePassTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodePassTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.barcodePassTabControl.ItemSize = new System.Drawing.Size(30, 100);
            this.barcodePassTabControl.Location = new System.Drawing.Point(0, 0);
            this.barcodePassTabControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.barcodePassTabControl.Multiline = true;
            this.barcodePassTabControl.Name = "barcodePassTabControl";
            this.barcodePassTabControl.SelectedIndex = 0;
            this.barcodePassTabControl.Size = new System.Drawing.Size(1327, 1165);
            this.barcodePassTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.barcodePassTabControl.TabIndex = 0;
            // 
            // bcParamsTabPage
            // 
            this.bcParamsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.bcParamsTabPage.Controls.Add(this.regexSinequanonLabel);
            this.bcParamsTabPage.Controls.Add(this.barcodeDirectionTableLayoutPanel);
            this.bcParamsTabPage.Controls.Add(this.positioningTableLayoutPanel);
            this.bcParamsTabPage.Controls.Add(this.engineLabel);
            this.bcParamsTabPage.Controls.Add(this.descriptionTextBox);
            this.bcParamsTabPage.Controls.Add(this.onTimeoutProceedWithLabel);
            this.bcParamsTabPage.Controls.Add(this.onTimeoutProceedWithComboBox);
            this.bcParamsTabPage.Controls.Add(this.timeoutNumericUpDown);
            this.bcParamsTabPage.Controls.Add(this.timeOutLabel);
            this.bcParamsTabPage.Controls.Add(this.allowMissingStartStopMarkerCheckBox);
            this.bcParamsTabPage.Controls.Add(this.errorCheckCheckBox);
            this.bcParamsTabPage.Controls.Add(this.positioningLabel);
            this.bcParamsTabPage.Controls.Add(this.barcodeDirectionLabel);
            this.bcParamsTabPage.Controls.Add(this.barcodeTypeComboBox);
            this.bcParamsTabPage.Controls.Add(this.descriptionLabel);
            this.bcParamsTabPage.Controls.Add(this.barcodeTypesLabel);
            this.bcParamsTabPage.Controls.Add(this.noRequestedLabel);
            this.bcParamsTabPage.Controls.Add(this.noRequestedNumericUpDown);
            this.bcParamsTabPage.Location = new System.Drawing.Point(4, 4);
            this.bcParamsTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.bcParamsTabPage.Name = "bcParamsTabPage";
            this.bcParamsTabPage.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.bcParamsTabPage.Size = new System.Drawing.Size(1223, 1157);
            this.bcParamsTabPage.TabIndex = 2;
            // 
            // regexSinequanonLabel
            // 
            this.regexSinequanonLabel.Location = new System.Drawing.Point(14, 838);
            this.regexSinequanonLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.regexSinequanonLabel.Name = "regexSinequanonLabel";
            this.regexSinequanonLabel.Size = new System.Drawing.Size(287, 42);
            this.regexSinequanonLabel.TabIndex = 64;
            // 
            // barcodeDirectionTableLayoutPanel
            // 
            this.barcodeDirectionTableLayoutPanel.ColumnCount = 3;
            this.barcodeDirectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.Controls.Add(this.directionTopToBottomCheckBox, 1, 2);
            this.barcodeDirectionTableLayoutPanel.Controls.Add(this.directionLeftToRightCheckBox, 2, 1);
            this.barcodeDirectionTableLayoutPanel.Controls.Add(this.directionRightToLeftCheckBox, 0, 1);
            this.barcodeDirectionTableLayoutPanel.Controls.Add(this.directionBottomToTopCheckBox, 1, 0);
            this.barcodeDirectionTableLayoutPanel.Location = new System.Drawing.Point(316, 577);
            this.barcodeDirectionTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this.barcodeDirectionTableLayoutPanel.Name = "barcodeDirectionTableLayoutPanel";
            this.barcodeDirectionTableLayoutPanel.RowCount = 3;
            this.barcodeDirectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.barcodeDirectionTableLayoutPanel.Size = new System.Drawing.Size(174, 182);
            this.barcodeDirectionTableLayoutPanel.TabIndex = 62;
            // 
            // directionTopToBottomCheckBox
            // 
            this.directionTopToBottomCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.directionTopToBottomCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionTopToBottomCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.directionTopToBottomCheckBox.Location = new System.Drawing.Point(61, 123);
            this.directionTopToBottomCheckBox.Name = "directionTopToBottomCheckBox";
            this.directionTopToBottomCheckBox.Size = new System.Drawing.Size(52, 56);
            this.directionTopToBottomCheckBox.TabIndex = 67;
            this.directionTopToBottomCheckBox.UseVisualStyleBackColor = true;
            // 
            // directionLeftToRightCheckBox
            // 
            this.directionLeftToRightCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.directionLeftToRightCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionLeftToRightCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.directionLeftToRightCheckBox.Location = new System.Drawing.Point(119, 63);
            this.directionLeftToRightCheckBox.Name = "directionLeftToRightCheckBox";
            this.directionLeftToRightCheckBox.Size = new System.Drawing.Size(52, 54);
            this.directionLeftToRightCheckBox.TabIndex = 65;
            this.directionLeftToRightCheckBox.UseVisualStyleBackColor = true;
            // 
            // directionRightToLeftCheckBox
            // 
            this.directionRightToLeftCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.directionRightToLeftCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionRightToLeftCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.directionRightToLeftCheckBox.Location = new System.Drawing.Point(3, 63);
            this.directionRightToLeftCheckBox.Name = "directionRightToLeftCheckBox";
            this.directionRightToLeftCheckBox.Size = new System.Drawing.Size(52, 54);
            this.directionRightToLeftCheckBox.TabIndex = 63;
            this.directionRightToLeftCheckBox.UseVisualStyleBackColor = true;
            // 
            // directionBottomToTopCheckBox
            // 
            this.directionBottomToTopCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.directionBottomToTopCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionBottomToTopCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.directionBottomToTopCheckBox.Location = new System.Drawing.Point(61, 3);
            this.directionBottomToTopCheckBox.Name = "directionBottomToTopCheckBox";
            this.directionBottomToTopCheckBox.Size = new System.Drawing.Size(52, 54);
            this.directionBottomToTopCheckBox.TabIndex = 61;
            this.directionBottomToTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // positioningTableLayoutPanel
            // 
            this.positioningTableLayoutPanel.ColumnCount = 3;
            this.positioningTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.Controls.Add(this.bottomRightCheckBox, 2, 2);
            this.positioningTableLayoutPanel.Controls.Add(this.bottomCenterCheckBox, 1, 2);
            this.positioningTableLayoutPanel.Controls.Add(this.bottomLeftCheckBox, 0, 2);
            this.positioningTableLayoutPanel.Controls.Add(this.middleRightCheckBox, 2, 1);
            this.positioningTableLayoutPanel.Controls.Add(this.middleCenterCheckBox, 1, 1);
            this.positioningTableLayoutPanel.Controls.Add(this.middleLeftCheckBox, 0, 1);
            this.positioningTableLayoutPanel.Controls.Add(this.topRightCheckBox, 2, 0);
            this.positioningTableLayoutPanel.Controls.Add(this.topCenterCheckBox, 1, 0);
            this.positioningTableLayoutPanel.Controls.Add(this.topLeftCheckBox, 0, 0);
            this.positioningTableLayoutPanel.Location = new System.Drawing.Point(829, 516);
            this.positioningTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this.positioningTableLayoutPanel.Name = "positioningTableLayoutPanel";
            this.positioningTableLayoutPanel.RowCount = 3;
            this.positioningTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.positioningTableLayoutPanel.Size = new System.Drawing.Size(217, 305);
            this.positioningTableLayoutPanel.TabIndex = 61;
            // 
            // bottomRightCheckBox
            // 
            this.bottomRightCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.bottomRightCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomRightCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bottomRightCheckBox.Location = new System.Drawing.Point(147, 205);
            this.bottomRightCheckBox.Name = "bottomRightCheckBox";
            this.bottomRightCheckBox.Size = new System.Drawing.Size(67, 97);
            this.bottomRightCheckBox.TabIndex = 68;
            this.bottomRightCheckBox.UseVisualStyleBackColor = true;
            // 
            // bottomCenterCheckBox
            // 
            this.bottomCenterCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.bottomCenterCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomCenterCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bottomCenterCheckBox.Location = new System.Drawing.Point(75, 205);
            this.bottomCenterCheckBox.Name = "bottomCenterCheckBox";
            this.bottomCenterCheckBox.Size = new System.Drawing.Size(66, 97);
            this.bottomCenterCheckBox.TabIndex = 67;
            this.bottomCenterCheckBox.UseVisualStyleBackColor = true;
            // 
            // bottomLeftCheckBox
            // 
            this.bottomLeftCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.bottomLeftCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomLeftCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bottomLeftCheckBox.Location = new System.Drawing.Point(3, 205);
            this.bottomLeftCheckBox.Name = "bottomLeftCheckBox";
            this.bottomLeftCheckBox.Size = new System.Drawing.Size(66, 97);
            this.bottomLeftCheckBox.TabIndex = 66;
            this.bottomLeftCheckBox.UseVisualStyleBackColor = true;
            // 
            // middleRightCheckBox
            // 
            this.middleRightCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.middleRightCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middleRightCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.middleRightCheckBox.Location = new System.Drawing.Point(147, 104);
            this.middleRightCheckBox.Name = "middleRightCheckBox";
            this.middleRightCheckBox.Size = new System.Drawing.Size(67, 95);
            this.middleRightCheckBox.TabIndex = 65;
            this.middleRightCheckBox.UseVisualStyleBackColor = true;
            // 
            // middleCenterCheckBox
            // 
            this.middleCenterCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.middleCenterCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middleCenterCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.middleCenterCheckBox.Location = new System.Drawing.Point(75, 104);
            this.middleCenterCheckBox.Name = "middleCenterCheckBox";
            this.middleCenterCheckBox.Size = new System.Drawing.Size(66, 95);
            this.middleCenterCheckBox.TabIndex = 64;
            this.middleCenterCheckBox.UseVisualStyleBackColor = true;
            // 
            // middleLeftCheckBox
            // 
            this.middleLeftCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.middleLeftCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middleLeftCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.middleLeftCheckBox.Location = new System.Drawing.Point(3, 104);
            this.middleLeftCheckBox.Name = "middleLeftCheckBox";
            this.middleLeftCheckBox.Size = new System.Drawing.Size(66, 95);
            this.middleLeftCheckBox.TabIndex = 63;
            this.middleLeftCheckBox.UseVisualStyleBackColor = true;
            // 
            // topRightCheckBox
            // 
            this.topRightCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.topRightCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topRightCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.topRightCheckBox.Location = new System.Drawing.Point(147, 3);
            this.topRightCheckBox.Name = "topRightCheckBox";
            this.topRightCheckBox.Size = new System.Drawing.Size(67, 95);
            this.topRightCheckBox.TabIndex = 62;
            this.topRightCheckBox.UseVisualStyleBackColor = true;
            // 
            // topCenterCheckBox
            // 
            this.topCenterCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.topCenterCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topCenterCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.topCenterCheckBox.Location = new System.Drawing.Point(75, 3);
            this.topCenterCheckBox.Name = "topCenterCheckBox";
            this.topCenterCheckBox.Size = new System.Drawing.Size(66, 95);
            this.topCenterCheckBox.TabIndex = 61;
            this.topCenterCheckBox.UseVisualStyleBackColor = true;
            // 
            // topLeftCheckBox
            // 
            this.topLeftCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.topLeftCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topLeftCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.topLeftCheckBox.Location = new System.Drawing.Point(3, 3);
            this.topLeftCheckBox.Name = "topLeftCheckBox";
            this.topLeftCheckBox.Size = new System.Drawing.Size(66, 95);
            this.topLeftCheckBox.TabIndex = 60;
            this.topLeftCheckBox.UseVisualStyleBackColor = true;
            // 
            // engineLabel
            // 
            this.engineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.engineLabel.Location = new System.Drawing.Point(879, 1072);
            this.engineLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.engineLabel.Name = "engineLabel";
            this.engineLabel.Size = new System.Drawing.Size(313, 78);
            this.engineLabel.TabIndex = 59;
            this.engineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionTextBox.Location = new System.Drawing.Point(316, 18);
            this.descriptionTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(804, 29);
            this.descriptionTextBox.TabIndex = 55;
            // 
            // onTimeoutProceedWithLabel
            // 
            this.onTimeoutProceedWithLabel.Location = new System.Drawing.Point(11, 1031);
            this.onTimeoutProceedWithLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.onTimeoutProceedWithLabel.Name = "onTimeoutProceedWithLabel";
            this.onTimeoutProceedWithLabel.Size = new System.Drawing.Size(290, 97);
            this.onTimeoutProceedWithLabel.TabIndex = 54;
            // 
            // onTimeoutProceedWithComboBox
            // 
            this.onTimeoutProceedWithComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.onTimeoutProceedWithComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.onTimeoutProceedWithComboBox.Location = new System.Drawing.Point(316, 1031);
            this.onTimeoutProceedWithComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.onTimeoutProceedWithComboBox.Name = "onTimeoutProceedWithComboBox";
            this.onTimeoutProceedWithComboBox.Size = new System.Drawing.Size(427, 32);
            this.onTimeoutProceedWithComboBox.TabIndex = 7;
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.Location = new System.Drawing.Point(316, 904);
            this.timeoutNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            this.timeoutNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.timeoutNumericUpDown.TabIndex = 6;
            this.timeoutNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // timeOutLabel
            // 
            this.timeOutLabel.Location = new System.Drawing.Point(11, 910);
            this.timeOutLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.timeOutLabel.Name = "timeOutLabel";
            this.timeOutLabel.Size = new System.Drawing.Size(296, 103);
            this.timeOutLabel.TabIndex = 51;
            // 
            // allowMissingStartStopMarkerCheckBox
            // 
            this.allowMissingStartStopMarkerCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.allowMissingStartStopMarkerCheckBox.Location = new System.Drawing.Point(316, 471);
            this.allowMissingStartStopMarkerCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.allowMissingStartStopMarkerCheckBox.Name = "allowMissingStartStopMarkerCheckBox";
            this.allowMissingStartStopMarkerCheckBox.Size = new System.Drawing.Size(804, 38);
            this.allowMissingStartStopMarkerCheckBox.TabIndex = 3;
            // 
            // errorCheckCheckBox
            // 
            this.errorCheckCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorCheckCheckBox.Location = new System.Drawing.Point(316, 422);
            this.errorCheckCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.errorCheckCheckBox.Name = "errorCheckCheckBox";
            this.errorCheckCheckBox.Size = new System.Drawing.Size(804, 38);
            this.errorCheckCheckBox.TabIndex = 2;
            // 
            // positioningLabel
            // 
            this.positioningLabel.Location = new System.Drawing.Point(500, 650);
            this.positioningLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.positioningLabel.Name = "positioningLabel";
            this.positioningLabel.Size = new System.Drawing.Size(309, 37);
            this.positioningLabel.TabIndex = 47;
            this.positioningLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // barcodeDirectionLabel
            // 
            this.barcodeDirectionLabel.Location = new System.Drawing.Point(5, 650);
            this.barcodeDirectionLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.barcodeDirectionLabel.Name = "barcodeDirectionLabel";
            this.barcodeDirectionLabel.Size = new System.Drawing.Size(303, 37);
            this.barcodeDirectionLabel.TabIndex = 47;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(5, 11);
            this.descriptionLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(296, 37);
            this.descriptionLabel.TabIndex = 45;
            // 
            // barcodeTypesLabel
            // 
            this.barcodeTypesLabel.Location = new System.Drawing.Point(5, 76);
            this.barcodeTypesLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.barcodeTypesLabel.Name = "barcodeTypesLabel";
            this.barcodeTypesLabel.Size = new System.Drawing.Size(303, 37);
            this.barcodeTypesLabel.TabIndex = 45;
            // 
            // noRequestedLabel
            // 
            this.noRequestedLabel.Location = new System.Drawing.Point(11, 519);
            this.noRequestedLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.noRequestedLabel.Name = "noRequestedLabel";
            this.noRequestedLabel.Size = new System.Drawing.Size(296, 37);
            this.noRequestedLabel.TabIndex = 48;
            this.noRequestedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // noRequestedNumericUpDown
            // 
            this.noRequestedNumericUpDown.Location = new System.Drawing.Point(316, 521);
            this.noRequestedNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.noRequestedNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.noRequestedNumericUpDown.Name = "noRequestedNumericUpDown";
            this.noRequestedNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.noRequestedNumericUpDown.TabIndex = 5;
            this.noRequestedNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // advancedTabPage
            // 
            this.advancedTabPage.AutoScroll = true;
            this.advancedTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.advancedTabPage.Controls.Add(this.advancedOptionsPanel);
            this.advancedTabPage.Controls.Add(this.advancedToggleSwitchFlowLayoutPanel);
            this.advancedTabPage.Location = new System.Drawing.Point(4, 4);
            this.advancedTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.advancedTabPage.Name = "advancedTabPage";
            this.advancedTabPage.Size = new System.Drawing.Size(1223, 1157);
            this.advancedTabPage.TabIndex = 4;
            // 
            // advancedOptionsPanel
            // 
            this.advancedOptionsPanel.AutoScroll = true;
            this.advancedOptionsPanel.Controls.Add(this.cbDilate);
            this.advancedOptionsPanel.Controls.Add(this.thresholdStepLabel);
            this.advancedOptionsPanel.Controls.Add(this.tbrCodeLabel);
            this.advancedOptionsPanel.Controls.Add(this.granularityLabel);
            this.advancedOptionsPanel.Controls.Add(this.thresholdCountLabel);
            this.advancedOptionsPanel.Controls.Add(this.tbrCodeNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.granularityNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.thresholdLevelLabel);
            this.advancedOptionsPanel.Controls.Add(this.erodeSizeLabel);
            this.advancedOptionsPanel.Controls.Add(this.thresholdStepNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.erodeSizeNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.thresholdCountNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.dilateSizeLabel);
            this.advancedOptionsPanel.Controls.Add(this.thresholdLevelNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.dilateSizeNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.thresholdAdaptiveRadioButton);
            this.advancedOptionsPanel.Controls.Add(this.despeckleSizeLabel);
            this.advancedOptionsPanel.Controls.Add(this.thresholdMultipleRadioButton);
            this.advancedOptionsPanel.Controls.Add(this.despeckleSizeNumericUpDown);
            this.advancedOptionsPanel.Controls.Add(this.thresholdFixedRadioButton);
            this.advancedOptionsPanel.Controls.Add(this.cbDespeckle);
            this.advancedOptionsPanel.Controls.Add(this.thresholdAutomaticRadioButton);
            this.advancedOptionsPanel.Controls.Add(this.quietZoneSizeComboBox);
            this.advancedOptionsPanel.Controls.Add(this.cbSharp);
            this.advancedOptionsPanel.Controls.Add(this.cbErode);
            this.advancedOptionsPanel.Controls.Add(this.quietZoneSizeLabel);
            this.advancedOptionsPanel.Controls.Add(this.cbProcessOnlyFile);
            this.advancedOptionsPanel.Location = new System.Drawing.Point(7, 101);
            this.advancedOptionsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.advancedOptionsPanel.Name = "advancedOptionsPanel";
            this.advancedOptionsPanel.Size = new System.Drawing.Size(1079, 1094);
            this.advancedOptionsPanel.TabIndex = 57;
            // 
            // cbDilate
            // 
            this.cbDilate.Location = new System.Drawing.Point(19, 20);
            this.cbDilate.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbDilate.Name = "cbDilate";
            this.cbDilate.Size = new System.Drawing.Size(367, 35);
            this.cbDilate.TabIndex = 10;
            this.cbDilate.UseVisualStyleBackColor = true;
            // 
            // thresholdStepLabel
            // 
            this.thresholdStepLabel.Location = new System.Drawing.Point(16, 683);
            this.thresholdStepLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.thresholdStepLabel.Name = "thresholdStepLabel";
            this.thresholdStepLabel.Size = new System.Drawing.Size(297, 42);
            this.thresholdStepLabel.TabIndex = 59;
            // 
            // granularityLabel
            // 
            this.granularityLabel.Location = new System.Drawing.Point(16, 215);
            this.granularityLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.granularityLabel.Name = "granularityLabel";
            this.granularityLabel.Size = new System.Drawing.Size(296, 37);
            this.granularityLabel.TabIndex = 46;
            this.granularityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thresholdCountLabel
            // 
            this.thresholdCountLabel.Location = new System.Drawing.Point(16, 635);
            this.thresholdCountLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.thresholdCountLabel.Name = "thresholdCountLabel";
            this.thresholdCountLabel.Size = new System.Drawing.Size(297, 42);
            this.thresholdCountLabel.TabIndex = 60;
            // 
            // granularityNumericUpDown
            // 
            this.granularityNumericUpDown.Location = new System.Drawing.Point(320, 215);
            this.granularityNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.granularityNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.granularityNumericUpDown.Name = "granularityNumericUpDown";
            this.granularityNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.granularityNumericUpDown.TabIndex = 17;
            this.granularityNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // thresholdLevelLabel
            // 
            this.thresholdLevelLabel.Location = new System.Drawing.Point(16, 587);
            this.thresholdLevelLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.thresholdLevelLabel.Name = "thresholdLevelLabel";
            this.thresholdLevelLabel.Size = new System.Drawing.Size(297, 42);
            this.thresholdLevelLabel.TabIndex = 61;
            // 
            // erodeSizeLabel
            // 
            this.erodeSizeLabel.Location = new System.Drawing.Point(392, 158);
            this.erodeSizeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.erodeSizeLabel.Name = "erodeSizeLabel";
            this.erodeSizeLabel.Size = new System.Drawing.Size(165, 37);
            this.erodeSizeLabel.TabIndex = 46;
            this.erodeSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thresholdStepNumericUpDown
            // 
            this.thresholdStepNumericUpDown.Location = new System.Drawing.Point(322, 683);
            this.thresholdStepNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdStepNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.thresholdStepNumericUpDown.Name = "thresholdStepNumericUpDown";
            this.thresholdStepNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.thresholdStepNumericUpDown.TabIndex = 56;
            this.thresholdStepNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // erodeSizeNumericUpDown
            // 
            this.erodeSizeNumericUpDown.Location = new System.Drawing.Point(568, 158);
            this.erodeSizeNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.erodeSizeNumericUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.erodeSizeNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.erodeSizeNumericUpDown.Name = "erodeSizeNumericUpDown";
            this.erodeSizeNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.erodeSizeNumericUpDown.TabIndex = 16;
            this.erodeSizeNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.erodeSizeNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // thresholdCountNumericUpDown
            // 
            this.thresholdCountNumericUpDown.Location = new System.Drawing.Point(322, 635);
            this.thresholdCountNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdCountNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.thresholdCountNumericUpDown.Name = "thresholdCountNumericUpDown";
            this.thresholdCountNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.thresholdCountNumericUpDown.TabIndex = 57;
            this.thresholdCountNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dilateSizeLabel
            // 
            this.dilateSizeLabel.Location = new System.Drawing.Point(392, 19);
            this.dilateSizeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.dilateSizeLabel.Name = "dilateSizeLabel";
            this.dilateSizeLabel.Size = new System.Drawing.Size(165, 37);
            this.dilateSizeLabel.TabIndex = 46;
            this.dilateSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thresholdLevelNumericUpDown
            // 
            this.thresholdLevelNumericUpDown.Location = new System.Drawing.Point(322, 587);
            this.thresholdLevelNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdLevelNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.thresholdLevelNumericUpDown.Name = "thresholdLevelNumericUpDown";
            this.thresholdLevelNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.thresholdLevelNumericUpDown.TabIndex = 58;
            this.thresholdLevelNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dilateSizeNumericUpDown
            // 
            this.dilateSizeNumericUpDown.Location = new System.Drawing.Point(568, 19);
            this.dilateSizeNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.dilateSizeNumericUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.dilateSizeNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.dilateSizeNumericUpDown.Name = "dilateSizeNumericUpDown";
            this.dilateSizeNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.dilateSizeNumericUpDown.TabIndex = 11;
            this.dilateSizeNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dilateSizeNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // thresholdAdaptiveRadioButton
            // 
            this.thresholdAdaptiveRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdAdaptiveRadioButton.Location = new System.Drawing.Point(19, 397);
            this.thresholdAdaptiveRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdAdaptiveRadioButton.Name = "thresholdAdaptiveRadioButton";
            this.thresholdAdaptiveRadioButton.Size = new System.Drawing.Size(1055, 44);
            this.thresholdAdaptiveRadioButton.TabIndex = 20;
            this.thresholdAdaptiveRadioButton.TabStop = true;
            this.thresholdAdaptiveRadioButton.UseVisualStyleBackColor = true;
            // 
            // despeckleSizeLabel
            // 
            this.despeckleSizeLabel.Location = new System.Drawing.Point(392, 62);
            this.despeckleSizeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.despeckleSizeLabel.Name = "despeckleSizeLabel";
            this.despeckleSizeLabel.Size = new System.Drawing.Size(165, 37);
            this.despeckleSizeLabel.TabIndex = 46;
            this.despeckleSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thresholdMultipleRadioButton
            // 
            this.thresholdMultipleRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdMultipleRadioButton.Location = new System.Drawing.Point(19, 518);
            this.thresholdMultipleRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdMultipleRadioButton.Name = "thresholdMultipleRadioButton";
            this.thresholdMultipleRadioButton.Size = new System.Drawing.Size(907, 44);
            this.thresholdMultipleRadioButton.TabIndex = 23;
            this.thresholdMultipleRadioButton.TabStop = true;
            this.thresholdMultipleRadioButton.UseVisualStyleBackColor = true;
            // 
            // despeckleSizeNumericUpDown
            // 
            this.despeckleSizeNumericUpDown.Location = new System.Drawing.Point(568, 62);
            this.despeckleSizeNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.despeckleSizeNumericUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.despeckleSizeNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.despeckleSizeNumericUpDown.Name = "despeckleSizeNumericUpDown";
            this.despeckleSizeNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.despeckleSizeNumericUpDown.TabIndex = 13;
            this.despeckleSizeNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.despeckleSizeNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // thresholdFixedRadioButton
            // 
            this.thresholdFixedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdFixedRadioButton.Location = new System.Drawing.Point(19, 456);
            this.thresholdFixedRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdFixedRadioButton.Name = "thresholdFixedRadioButton";
            this.thresholdFixedRadioButton.Size = new System.Drawing.Size(907, 44);
            this.thresholdFixedRadioButton.TabIndex = 21;
            this.thresholdFixedRadioButton.TabStop = true;
            this.thresholdFixedRadioButton.UseVisualStyleBackColor = true;
            // 
            // cbDespeckle
            // 
            this.cbDespeckle.Location = new System.Drawing.Point(19, 65);
            this.cbDespeckle.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbDespeckle.Name = "cbDespeckle";
            this.cbDespeckle.Size = new System.Drawing.Size(367, 35);
            this.cbDespeckle.TabIndex = 12;
            this.cbDespeckle.UseVisualStyleBackColor = true;
            // 
            // thresholdAutomaticRadioButton
            // 
            this.thresholdAutomaticRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thresholdAutomaticRadioButton.Location = new System.Drawing.Point(19, 338);
            this.thresholdAutomaticRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.thresholdAutomaticRadioButton.Name = "thresholdAutomaticRadioButton";
            this.thresholdAutomaticRadioButton.Size = new System.Drawing.Size(1055, 44);
            this.thresholdAutomaticRadioButton.TabIndex = 19;
            this.thresholdAutomaticRadioButton.TabStop = true;
            this.thresholdAutomaticRadioButton.UseVisualStyleBackColor = true;
            // 
            // quietZoneSizeComboBox
            // 
            this.quietZoneSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.quietZoneSizeComboBox.ItemHeight = 24;
            this.quietZoneSizeComboBox.Location = new System.Drawing.Point(320, 277);
            this.quietZoneSizeComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.quietZoneSizeComboBox.Name = "quietZoneSizeComboBox";
            this.quietZoneSizeComboBox.Size = new System.Drawing.Size(355, 32);
            this.quietZoneSizeComboBox.TabIndex = 18;
            // 
            // cbSharp
            // 
            this.cbSharp.Location = new System.Drawing.Point(19, 110);
            this.cbSharp.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbSharp.Name = "cbSharp";
            this.cbSharp.Size = new System.Drawing.Size(697, 35);
            this.cbSharp.TabIndex = 14;
            this.cbSharp.UseVisualStyleBackColor = true;
            // 
            // cbErode
            // 
            this.cbErode.Location = new System.Drawing.Point(19, 161);
            this.cbErode.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbErode.Name = "cbErode";
            this.cbErode.Size = new System.Drawing.Size(367, 35);
            this.cbErode.TabIndex = 15;
            this.cbErode.UseVisualStyleBackColor = true;
            // 
            // quietZoneSizeLabel
            // 
            this.quietZoneSizeLabel.Location = new System.Drawing.Point(14, 277);
            this.quietZoneSizeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.quietZoneSizeLabel.Name = "quietZoneSizeLabel";
            this.quietZoneSizeLabel.Size = new System.Drawing.Size(293, 38);
            this.quietZoneSizeLabel.TabIndex = 54;
            this.quietZoneSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProcessOnlyFile
            // 
            this.cbProcessOnlyFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProcessOnlyFile.Location = new System.Drawing.Point(21, 756);
            this.cbProcessOnlyFile.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbProcessOnlyFile.Name = "cbProcessOnlyFile";
            this.cbProcessOnlyFile.Size = new System.Drawing.Size(1053, 35);
            this.cbProcessOnlyFile.TabIndex = 24;
            this.cbProcessOnlyFile.UseVisualStyleBackColor = true;
            // 
            // advancedToggleSwitchFlowLayoutPanel
            // 
            this.advancedToggleSwitchFlowLayoutPanel.Controls.Add(this.advancedToggleSwitchLabel);
            this.advancedToggleSwitchFlowLayoutPanel.Location = new System.Drawing.Point(7, 5);
            this.advancedToggleSwitchFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this.advancedToggleSwitchFlowLayoutPanel.Name = "advancedToggleSwitchFlowLayoutPanel";
            this.advancedToggleSwitchFlowLayoutPanel.Size = new System.Drawing.Size(470, 88);
            this.advancedToggleSwitchFlowLayoutPanel.TabIndex = 56;
            // 
            // advancedToggleSwitchLabel
            // 
            this.advancedToggleSwitchLabel.AutoSize = true;
            this.advancedToggleSwitchLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.advancedToggleSwitchLabel.Location = new System.Drawing.Point(4, 0);
            this.advancedToggleSwitchLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.advancedToggleSwitchLabel.Name = "advancedToggleSwitchLabel";
            this.advancedToggleSwitchLabel.Size = new System.Drawing.Size(64, 25);
            this.advancedToggleSwitchLabel.TabIndex = 0;
            this.advancedToggleSwitchLabel.Text = "label1";
            this.advancedToggleSwitchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // regexCaptureTabPage
            // 
            this.regexCaptureTabPage.Controls.Add(this.regexCaptureTextBox);
            this.regexCaptureTabPage.Location = new System.Drawing.Point(4, 4);
            this.regexCaptureTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.regexCaptureTabPage.Name = "regexCaptureTabPage";
            this.regexCaptureTabPage.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.regexCaptureTabPage.Size = new System.Drawing.Size(1223, 1157);
            this.regexCaptureTabPage.TabIndex = 3;
            // 
            // regexCaptureTextBox
            // 
            this.regexCaptureTextBox.AcceptReturns = false;
            this.regexCaptureTextBox.AcceptTabs = false;
            this.regexCaptureTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.regexCaptureTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedPane;
            this.regexCaptureTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.regexCaptureTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regexCaptureTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.regexCaptureTextBox.Location = new System.Drawing.Point(5, 6);
            this.regexCaptureTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.regexCaptureTextBox.Name = "regexCaptureTextBox";
            this.regexCaptureTextBox.SearchGlobal = false;
            this.regexCaptureTextBox.SingleLineMode = true;
            this.regexCaptureTextBox.Size = new System.Drawing.Size(1213, 1145);
            this.regexCaptureTextBox.TabIndex = 1;
            this.regexCaptureTextBox.Text = "";
            // 
            // tbrCodeNumericUpDown
            // 
            this.tbrCodeNumericUpDown.Location = new System.Drawing.Point(320, 841);
            this.tbrCodeNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.tbrCodeNumericUpDown.Maximum = new decimal(new int[] {
            499,
            0,
            0,
            0});
            this.tbrCodeNumericUpDown.Name = "tbrCodeNumericUpDown";
            this.tbrCodeNumericUpDown.Size = new System.Drawing.Size(107, 29);
            this.tbrCodeNumericUpDown.TabIndex = 17;
            this.tbrCodeNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbrCodeLabel
            // 
            this.tbrCodeLabel.Location = new System.Drawing.Point(16, 841);
            this.tbrCodeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.tbrCodeLabel.Name = "tbrCodeLabel";
            this.tbrCodeLabel.Size = new System.Drawing.Size(296, 37);
            this.tbrCodeLabel.TabIndex = 46;
            this.tbrCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // barcodeTypeComboBox
            // 
            this.barcodeTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.barcodeTypeComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.barcodeTypeComboBox.CheckOnClick = true;
            this.barcodeTypeComboBox.ColumnWidth = 200;
            this.barcodeTypeComboBox.Location = new System.Drawing.Point(316, 72);
            this.barcodeTypeComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.barcodeTypeComboBox.MultiColumn = true;
            this.barcodeTypeComboBox.Name = "barcodeTypeComboBox";
            this.barcodeTypeComboBox.ReadOnly = false;
            this.barcodeTypeComboBox.Size = new System.Drawing.Size(804, 316);
            this.barcodeTypeComboBox.TabIndex = 1;
            // 
            // BarcodePassSettingsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barcodeSettingsSplitContainer);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "BarcodePassSettingsUserControl";
            this.Size = new System.Drawing.Size(1327, 1220);
            this.barcodeSettingsSplitContainer.Panel1.ResumeLayout(false);
            this.barcodeSettingsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSettingsSplitContainer)).EndInit();
            this.barcodeSettingsSplitContainer.ResumeLayout(false);
            this.barcodePassTabControl.ResumeLayout(false);
            this.bcParamsTabPage.ResumeLayout(false);
            this.bcParamsTabPage.PerformLayout();
            this.barcodeDirectionTableLayoutPanel.ResumeLayout(false);
            this.positioningTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noRequestedNumericUpDown)).EndInit();
            this.advancedTabPage.ResumeLayout(false);
            this.advancedOptionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.granularityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdStepNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.erodeSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thresholdLevelNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dilateSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.despeckleSizeNumericUpDown)).EndInit();
            this.advancedToggleSwitchFlowLayoutPanel.ResumeLayout(false);
            this.advancedToggleSwitchFlowLayoutPanel.PerformLayout();
            this.regexCaptureTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbrCodeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private ScanToPDFUI.WinForms.Controls.VerticalTabControl barcodePassTabControl;
		private ScanToPDFUI.WinForms.Controls.RegularExpressionEditBox regexCaptureTextBox;
		private System.Windows.Forms.TabPage regexCaptureTabPage;
		private System.Windows.Forms.TabPage advancedTabPage;
		private System.Windows.Forms.TabPage bcParamsTabPage;
		private System.Windows.Forms.Label onTimeoutProceedWithLabel;
		private System.Windows.Forms.ComboBox onTimeoutProceedWithComboBox;
		private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
		private System.Windows.Forms.Label timeOutLabel;
		private System.Windows.Forms.CheckBox allowMissingStartStopMarkerCheckBox;
		private System.Windows.Forms.CheckBox errorCheckCheckBox;
		private System.Windows.Forms.Label barcodeDirectionLabel;
		private System.Windows.Forms.CheckedListBoxEx barcodeTypeComboBox;
		private System.Windows.Forms.Label barcodeTypesLabel;
		private System.Windows.Forms.Label noRequestedLabel;
		private System.Windows.Forms.NumericUpDown noRequestedNumericUpDown;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.FlowLayoutPanel advancedToggleSwitchFlowLayoutPanel;
		private System.Windows.Forms.Label advancedToggleSwitchLabel;
		private System.Windows.Forms.Panel advancedOptionsPanel;
		private System.Windows.Forms.CheckBox cbDilate;
		private System.Windows.Forms.Label thresholdStepLabel;
		private System.Windows.Forms.Label granularityLabel;
		private System.Windows.Forms.Label thresholdCountLabel;
		private System.Windows.Forms.NumericUpDown granularityNumericUpDown;
		private System.Windows.Forms.Label thresholdLevelLabel;
		private System.Windows.Forms.Label erodeSizeLabel;
		private System.Windows.Forms.NumericUpDown thresholdStepNumericUpDown;
		private System.Windows.Forms.NumericUpDown erodeSizeNumericUpDown;
		private System.Windows.Forms.NumericUpDown thresholdCountNumericUpDown;
		private System.Windows.Forms.Label dilateSizeLabel;
		private System.Windows.Forms.NumericUpDown thresholdLevelNumericUpDown;
		private System.Windows.Forms.NumericUpDown dilateSizeNumericUpDown;
		private System.Windows.Forms.RadioButton thresholdAdaptiveRadioButton;
		private System.Windows.Forms.Label despeckleSizeLabel;
		private System.Windows.Forms.RadioButton thresholdMultipleRadioButton;
		private System.Windows.Forms.NumericUpDown despeckleSizeNumericUpDown;
		private System.Windows.Forms.RadioButton thresholdFixedRadioButton;
		private System.Windows.Forms.CheckBox cbDespeckle;
		private System.Windows.Forms.RadioButton thresholdAutomaticRadioButton;
		private System.Windows.Forms.ComboBox quietZoneSizeComboBox;
		private System.Windows.Forms.CheckBox cbSharp;
		private System.Windows.Forms.CheckBox cbErode;
		private System.Windows.Forms.Label quietZoneSizeLabel;
		private System.Windows.Forms.CheckBox cbProcessOnlyFile;
		private System.Windows.Forms.Label engineLabel;
		private System.Windows.Forms.SplitContainer barcodeSettingsSplitContainer;
		private ScanToPDFUI.WinForms.Controls.ToggleSwitch passToggleSwitch;
		private System.Windows.Forms.Label labelOnOff;
        private System.Windows.Forms.Label positioningLabel;
        private System.Windows.Forms.TableLayoutPanel positioningTableLayoutPanel;
        private System.Windows.Forms.CheckBox topCenterCheckBox;
        private System.Windows.Forms.CheckBox topLeftCheckBox;
        private System.Windows.Forms.CheckBox topRightCheckBox;
        private System.Windows.Forms.CheckBox middleLeftCheckBox;
        private System.Windows.Forms.CheckBox middleCenterCheckBox;
        private System.Windows.Forms.CheckBox middleRightCheckBox;
        private System.Windows.Forms.CheckBox bottomRightCheckBox;
        private System.Windows.Forms.CheckBox bottomCenterCheckBox;
        private System.Windows.Forms.CheckBox bottomLeftCheckBox;
        private System.Windows.Forms.TableLayoutPanel barcodeDirectionTableLayoutPanel;
        private System.Windows.Forms.CheckBox directionTopToBottomCheckBox;
        private System.Windows.Forms.CheckBox directionLeftToRightCheckBox;
        private System.Windows.Forms.CheckBox directionRightToLeftCheckBox;
        private System.Windows.Forms.CheckBox directionBottomToTopCheckBox;
        private System.Windows.Forms.Label regexSinequanonLabel;
        private System.Windows.Forms.Label tbrCodeLabel;
        private System.Windows.Forms.NumericUpDown tbrCodeNumericUpDown;
	}
}
