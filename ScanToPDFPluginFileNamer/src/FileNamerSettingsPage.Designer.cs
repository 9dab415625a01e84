namespace ScanToPDF.Plugin.FileNamer
{
    partial class FileNamerSettingsPage
    {
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl settingsTabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage alternateNamingTabPage;
        private FileNamerUserControl fileNamerUserControl;
        private System.Windows.Forms.CheckBox automaticResetCheckBox;
        private System.Windows.Forms.NumericUpDown automaticResetMinNumericUpDown;
        private System.Windows.Forms.NumericUpDown automaticResetMaxNumericUpDown;
        private System.Windows.Forms.Label counterMaxLabel;
        private System.Windows.Forms.Label counterMinLabel;
        private FileNamerUserControl fileNamerErrorUserControl;
        private System.Windows.Forms.TabPage backupCopyTabPage;
        private FileNamerUserControl fileNamerBackupUserControl;
        private ScanToPDFUI.WinForms.Controls.ValueEditBox conditionScript;
        private System.Windows.Forms.Label conditionScriptLabel;
        private System.Windows.Forms.TabPage counterTabPage;
        private CounterResetUserControl counterResetUserControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code générateur de composants

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.fileNamerUserControl = new ScanToPDF.Plugin.FileNamer.FileNamerUserControl();
            this.alternateNamingTabPage = new System.Windows.Forms.TabPage();
            this.fileNamerErrorUserControl = new ScanToPDF.Plugin.FileNamer.FileNamerUserControl();
            this.backupCopyTabPage = new System.Windows.Forms.TabPage();
            this.conditionScript = new ScanToPDFUI.WinForms.Controls.ValueEditBox(this.components);
            this.conditionScriptLabel = new System.Windows.Forms.Label();
            this.fileNamerBackupUserControl = new ScanToPDF.Plugin.FileNamer.FileNamerUserControl();
            this.counterTabPage = new System.Windows.Forms.TabPage();
            this.counterResetUserControl = new ScanToPDF.Plugin.FileNamer.CounterResetUserControl();
            this.automaticResetMaxNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.automaticResetMinNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counterMaxLabel = new System.Windows.Forms.Label();
            this.automaticResetCheckBox = new System.Windows.Forms.CheckBox();
            this.counterMinLabel = new System.Windows.Forms.Label();
            this.settingsTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.alternateNamingTabPage.SuspendLayout();
            this.backupCopyTabPage.SuspendLayout();
            this.counterTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticResetMaxNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.automaticResetMinNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Controls.Add(this.generalTabPage);
            this.settingsTabControl.Controls.Add(this.alternateNamingTabPage);
            this.settingsTabControl.Controls.Add(this.backupCopyTabPage);
            this.settingsTabControl.Controls.Add(this.counterTabPage);
            this.settingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsTabControl.Location = new System.Drawing.Point(0, 0);
            this.settingsTabControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.Size = new System.Drawing.Size(1356, 752);
            this.settingsTabControl.TabIndex = 35;
            // 
            // generalTabPage
            // 
            this.generalTabPage.AutoScroll = true;
            this.generalTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.generalTabPage.Controls.Add(this.fileNamerUserControl);
            this.generalTabPage.Location = new System.Drawing.Point(8, 39);
            this.generalTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Size = new System.Drawing.Size(1340, 705);
            this.generalTabPage.TabIndex = 0;
            // 
            // fileNamerUserControl
            // 
            this.fileNamerUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNamerUserControl.Location = new System.Drawing.Point(0, 0);
            this.fileNamerUserControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fileNamerUserControl.Name = "fileNamerUserControl";
            this.fileNamerUserControl.plugInMain = null;
            this.fileNamerUserControl.Size = new System.Drawing.Size(1340, 688);
            this.fileNamerUserControl.TabIndex = 2;
            // 
            // alternateNamingTabPage
            // 
            this.alternateNamingTabPage.AutoScroll = true;
            this.alternateNamingTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.alternateNamingTabPage.Controls.Add(this.fileNamerErrorUserControl);
            this.alternateNamingTabPage.Location = new System.Drawing.Point(8, 39);
            this.alternateNamingTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.alternateNamingTabPage.Name = "alternateNamingTabPage";
            this.alternateNamingTabPage.Size = new System.Drawing.Size(1340, 705);
            this.alternateNamingTabPage.TabIndex = 1;
            // 
            // fileNamerErrorUserControl
            // 
            this.fileNamerErrorUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNamerErrorUserControl.Location = new System.Drawing.Point(0, 0);
            this.fileNamerErrorUserControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fileNamerErrorUserControl.Name = "fileNamerErrorUserControl";
            this.fileNamerErrorUserControl.plugInMain = null;
            this.fileNamerErrorUserControl.Size = new System.Drawing.Size(1340, 594);
            this.fileNamerErrorUserControl.TabIndex = 2;
            // 
            // backupCopyTabPage
            // 
            this.backupCopyTabPage.AutoScroll = true;
            this.backupCopyTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.backupCopyTabPage.Controls.Add(this.conditionScript);
            this.backupCopyTabPage.Controls.Add(this.conditionScriptLabel);
            this.backupCopyTabPage.Controls.Add(this.fileNamerBackupUserControl);
            this.backupCopyTabPage.Location = new System.Drawing.Point(8, 39);
            this.backupCopyTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.backupCopyTabPage.Name = "backupCopyTabPage";
            this.backupCopyTabPage.Size = new System.Drawing.Size(1340, 705);
            this.backupCopyTabPage.TabIndex = 2;
            // 
            // conditionScript
            // 
            this.conditionScript.AcceptReturns = false;
            this.conditionScript.AcceptTabs = false;
            this.conditionScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionScript.BackColor = System.Drawing.SystemColors.Window;
            this.conditionScript.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
            this.conditionScript.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.conditionScript.Font = new System.Drawing.Font("Courier New", 10F);
            this.conditionScript.Location = new System.Drawing.Point(221, 25);
            this.conditionScript.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.conditionScript.Name = "conditionScript";
            this.conditionScript.SearchGlobal = false;
            this.conditionScript.SingleLineMode = true;
            this.conditionScript.Size = new System.Drawing.Size(933, 37);
            this.conditionScript.TabIndex = 21;
            this.conditionScript.Text = "";
            // 
            // conditionScriptLabel
            // 
            this.conditionScriptLabel.Location = new System.Drawing.Point(8, 28);
            this.conditionScriptLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.conditionScriptLabel.Name = "conditionScriptLabel";
            this.conditionScriptLabel.Size = new System.Drawing.Size(203, 35);
            this.conditionScriptLabel.TabIndex = 22;
            this.conditionScriptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fileNamerBackupUserControl
            // 
            this.fileNamerBackupUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNamerBackupUserControl.Location = new System.Drawing.Point(0, 75);
            this.fileNamerBackupUserControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fileNamerBackupUserControl.Name = "fileNamerBackupUserControl";
            this.fileNamerBackupUserControl.plugInMain = null;
            this.fileNamerBackupUserControl.Size = new System.Drawing.Size(1165, 547);
            this.fileNamerBackupUserControl.TabIndex = 3;
            // 
            // counterTabPage
            // 
            this.counterTabPage.AutoScroll = true;
            this.counterTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.counterTabPage.Controls.Add(this.counterResetUserControl);
            this.counterTabPage.Controls.Add(this.automaticResetMaxNumericUpDown);
            this.counterTabPage.Controls.Add(this.automaticResetMinNumericUpDown);
            this.counterTabPage.Controls.Add(this.counterMaxLabel);
            this.counterTabPage.Controls.Add(this.automaticResetCheckBox);
            this.counterTabPage.Controls.Add(this.counterMinLabel);
            this.counterTabPage.Location = new System.Drawing.Point(8, 39);
            this.counterTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.counterTabPage.Name = "counterTabPage";
            this.counterTabPage.Size = new System.Drawing.Size(1340, 705);
            this.counterTabPage.TabIndex = 3;
            // 
            // counterResetUserControl
            // 
            this.counterResetUserControl.AssociatedId = null;
            this.counterResetUserControl.Counter = ((long)(-1));
            this.counterResetUserControl.GetStoredIncrement = null;
            this.counterResetUserControl.HasValueOffset = true;
            this.counterResetUserControl.IsAlpha = false;
            this.counterResetUserControl.IsUIButton = false;
            this.counterResetUserControl.Localiser = null;
            this.counterResetUserControl.Location = new System.Drawing.Point(27, 10);
            this.counterResetUserControl.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.counterResetUserControl.Name = "counterResetUserControl";
            this.counterResetUserControl.SetStoredIncrement = null;
            this.counterResetUserControl.Size = new System.Drawing.Size(793, 50);
            this.counterResetUserControl.TabIndex = 15;
            this.counterResetUserControl.Value = ((long)(-1));
            // 
            // automaticResetMaxNumericUpDown
            // 
            this.automaticResetMaxNumericUpDown.Location = new System.Drawing.Point(208, 171);
            this.automaticResetMaxNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.automaticResetMaxNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.automaticResetMaxNumericUpDown.Name = "automaticResetMaxNumericUpDown";
            this.automaticResetMaxNumericUpDown.Size = new System.Drawing.Size(259, 31);
            this.automaticResetMaxNumericUpDown.TabIndex = 14;
            this.automaticResetMaxNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // automaticResetMinNumericUpDown
            // 
            this.automaticResetMinNumericUpDown.Location = new System.Drawing.Point(208, 121);
            this.automaticResetMinNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.automaticResetMinNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.automaticResetMinNumericUpDown.Name = "automaticResetMinNumericUpDown";
            this.automaticResetMinNumericUpDown.Size = new System.Drawing.Size(259, 31);
            this.automaticResetMinNumericUpDown.TabIndex = 7;
            this.automaticResetMinNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // counterMaxLabel
            // 
            this.counterMaxLabel.Location = new System.Drawing.Point(21, 171);
            this.counterMaxLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.counterMaxLabel.Name = "counterMaxLabel";
            this.counterMaxLabel.Size = new System.Drawing.Size(173, 32);
            this.counterMaxLabel.TabIndex = 13;
            this.counterMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // automaticResetCheckBox
            // 
            this.automaticResetCheckBox.Location = new System.Drawing.Point(19, 64);
            this.automaticResetCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.automaticResetCheckBox.Name = "automaticResetCheckBox";
            this.automaticResetCheckBox.Size = new System.Drawing.Size(1056, 46);
            this.automaticResetCheckBox.TabIndex = 12;
            this.automaticResetCheckBox.UseVisualStyleBackColor = true;
            // 
            // counterMinLabel
            // 
            this.counterMinLabel.Location = new System.Drawing.Point(21, 121);
            this.counterMinLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.counterMinLabel.Name = "counterMinLabel";
            this.counterMinLabel.Size = new System.Drawing.Size(173, 32);
            this.counterMinLabel.TabIndex = 6;
            this.counterMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileNamerSettingsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.settingsTabControl);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "FileNamerSettingsPage";
            this.Size = new System.Drawing.Size(1356, 752);
            this.settingsTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.alternateNamingTabPage.ResumeLayout(false);
            this.backupCopyTabPage.ResumeLayout(false);
            this.counterTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.automaticResetMaxNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.automaticResetMinNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion


    }
}
