namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
    using System;

    public partial class DiscoveryResults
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        this.processTimeLabel = new System.Windows.Forms.Label();
        this.xmlSettingsTextBox = new System.Windows.Forms.TextBox();
        this.resultTreeView = new System.Windows.Forms.TreeView();
        this.cmdApplySettings = new System.Windows.Forms.Button();
        this.barcodeTypeComboBox = new System.Windows.Forms.CheckedListBoxEx();
        this.SuspendLayout();
        // 
        // processTimeLabel
        // 
        this.processTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.processTimeLabel.Location = new System.Drawing.Point(8, 18);
        this.processTimeLabel.Name = "processTimeLabel";
        this.processTimeLabel.Size = new System.Drawing.Size(459, 32);
        this.processTimeLabel.TabIndex = 0;
        // 
        // xmlSettingsTextBox
        // 
        this.xmlSettingsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.xmlSettingsTextBox.Location = new System.Drawing.Point(8, 842);
        this.xmlSettingsTextBox.Multiline = true;
        this.xmlSettingsTextBox.Name = "xmlSettingsTextBox";
        this.xmlSettingsTextBox.ReadOnly = true;
        this.xmlSettingsTextBox.Size = new System.Drawing.Size(766, 187);
        this.xmlSettingsTextBox.TabIndex = 2;
        // 
        // resultTreeView
        // 
        this.resultTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.resultTreeView.Location = new System.Drawing.Point(8, 66);
        this.resultTreeView.Name = "resultTreeView";
        this.resultTreeView.Size = new System.Drawing.Size(766, 538);
        this.resultTreeView.TabIndex = 3;
        // 
        // cmdApplySettings
        // 
        this.cmdApplySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cmdApplySettings.Location = new System.Drawing.Point(473, 10);
        this.cmdApplySettings.Name = "cmdApplySettings";
        this.cmdApplySettings.Size = new System.Drawing.Size(301, 40);
        this.cmdApplySettings.TabIndex = 4;
        this.cmdApplySettings.UseVisualStyleBackColor = true;
        this.cmdApplySettings.Click += new System.EventHandler(this.cmdApplySettings_Click);
        // 
        // barcodeTypeComboBox
        // 
        this.barcodeTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.barcodeTypeComboBox.BackColor = System.Drawing.SystemColors.Control;
        this.barcodeTypeComboBox.ColumnWidth = 200;
        this.barcodeTypeComboBox.Location = new System.Drawing.Point(8, 613);
        this.barcodeTypeComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
        this.barcodeTypeComboBox.MultiColumn = true;
        this.barcodeTypeComboBox.Name = "barcodeTypeComboBox";
        this.barcodeTypeComboBox.ReadOnly = false;
        this.barcodeTypeComboBox.Size = new System.Drawing.Size(766, 220);
        this.barcodeTypeComboBox.TabIndex = 46;
        // 
        // DiscoveryResults
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.barcodeTypeComboBox);
        this.Controls.Add(this.cmdApplySettings);
        this.Controls.Add(this.resultTreeView);
        this.Controls.Add(this.xmlSettingsTextBox);
        this.Controls.Add(this.processTimeLabel);
        this.Name = "DiscoveryResults";
        this.Size = new System.Drawing.Size(781, 1043);
        this.ResumeLayout(false);
        this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label processTimeLabel;
        private System.Windows.Forms.TextBox xmlSettingsTextBox;
        private System.Windows.Forms.TreeView resultTreeView;
        private System.Windows.Forms.Button cmdApplySettings;
        private System.Windows.Forms.CheckedListBoxEx barcodeTypeComboBox;
    }
}
