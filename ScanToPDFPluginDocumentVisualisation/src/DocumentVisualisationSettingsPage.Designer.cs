namespace ScanToPDF.Plugin.DocumentVisualisation
{
    using ScanToPDFUI.WinForms.Controls;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DocumentVisualisationSettingsPage
    {
            private System.ComponentModel.IContainer components;
            private CheckBox previewOutputFileNameCheckBox;
            private GroupBox statusBarGroupBox;
            private ExpressionEditBox captureCompleteStatusBarMessageTextBox;
            private Label captureCompleteStatusBarMessageLabel;
            private ExpressionEditBox endOfSaveBatchStatusBarMessageTextBox;
            private Label endOfSaveBatchStatusBarMessageLabel;
            private Label bracketsColorLabel;
            private Button getBracketsColorButton;
            private Label bracketsColorEntryLabel;
            private GroupBox bracketsGroupBox;
            private GroupBox pageCaptionGroupBox;
            private ExpressionEditBox pageCaptionTextBox;
            private Label pageCaptionColorEntryLabel;
            private Button getPageCaptionColorButton;
            private Label pageCaptionColorLabel;
            private Label labelPageCaption;
            private GroupBox documentFooterGroupBox;
            private ExpressionEditBox documentFooterTextBox;
            private Button getDocFooterColorButton;
            private Label docFooterColorEntryLabel;
            private Label labelDocumentFooter;
            private Label docFooterColorLabel;
            private GroupBox documentHeaderGroupBox;
            private Label labelDocumentHeader;
            private ExpressionEditBox documentHeaderTextBox;
            private Button getDocHeaderColorButton;
            private Label docHeaderColorEntryLabel;
            private Label docHeaderColorLabel;
            private Button cmdResetToDefaults;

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
                this.previewOutputFileNameCheckBox = new CheckBox();
                this.statusBarGroupBox = new GroupBox();
                this.captureCompleteStatusBarMessageTextBox = new ExpressionEditBox();
                this.captureCompleteStatusBarMessageLabel = new Label();
                this.endOfSaveBatchStatusBarMessageTextBox = new ExpressionEditBox();
                this.endOfSaveBatchStatusBarMessageLabel = new Label();
                this.bracketsColorLabel = new Label();
                this.getBracketsColorButton = new Button();
                this.bracketsColorEntryLabel = new Label();
                this.bracketsGroupBox = new GroupBox();
                this.pageCaptionGroupBox = new GroupBox();
                this.pageCaptionTextBox = new ExpressionEditBox();
                this.pageCaptionColorEntryLabel = new Label();
                this.getPageCaptionColorButton = new Button();
                this.pageCaptionColorLabel = new Label();
                this.labelPageCaption = new Label();
                this.documentFooterGroupBox = new GroupBox();
                this.documentFooterTextBox = new ExpressionEditBox();
                this.getDocFooterColorButton = new Button();
                this.docFooterColorEntryLabel = new Label();
                this.labelDocumentFooter = new Label();
                this.docFooterColorLabel = new Label();
                this.documentHeaderGroupBox = new GroupBox();
                this.labelDocumentHeader = new Label();
                this.documentHeaderTextBox = new ExpressionEditBox();
                this.getDocHeaderColorButton = new Button();
                this.docHeaderColorEntryLabel = new Label();
                this.docHeaderColorLabel = new Label();
                this.cmdResetToDefaults = new Button();
                this.statusBarGroupBox.SuspendLayout();
                this.bracketsGroupBox.SuspendLayout();
                this.pageCaptionGroupBox.SuspendLayout();
                this.documentFooterGroupBox.SuspendLayout();
                this.documentHeaderGroupBox.SuspendLayout();
                this.SuspendLayout();

                //
                // previewOutputFileNameCheckBox
                //
                this.previewOutputFileNameCheckBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.previewOutputFileNameCheckBox.Location = new Point(3, 430);
                this.previewOutputFileNameCheckBox.Name = "previewOutputFileNameCheckBox";
                this.previewOutputFileNameCheckBox.Size = new Size(668, 24);
                this.previewOutputFileNameCheckBox.TabIndex = 51;
                this.previewOutputFileNameCheckBox.UseVisualStyleBackColor = true;

                //
                // statusBarGroupBox
                //
                this.statusBarGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.statusBarGroupBox.Controls.Add(this.captureCompleteStatusBarMessageTextBox);
                this.statusBarGroupBox.Controls.Add(this.captureCompleteStatusBarMessageLabel);
                this.statusBarGroupBox.Controls.Add(this.endOfSaveBatchStatusBarMessageTextBox);
                this.statusBarGroupBox.Controls.Add(this.endOfSaveBatchStatusBarMessageLabel);
                this.statusBarGroupBox.Location = new Point(3, 330);
                this.statusBarGroupBox.Name = "statusBarGroupBox";
                this.statusBarGroupBox.Size = new Size(668, 86);
                this.statusBarGroupBox.TabIndex = 50;
                this.statusBarGroupBox.TabStop = false;

                //
                // captureCompleteStatusBarMessageTextBox
                //
                this.captureCompleteStatusBarMessageTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.captureCompleteStatusBarMessageTextBox.Location = new Point(233, 19);
                this.captureCompleteStatusBarMessageTextBox.Name = "captureCompleteStatusBarMessageTextBox";
                this.captureCompleteStatusBarMessageTextBox.Size = new Size(428, 20);
                this.captureCompleteStatusBarMessageTextBox.TabIndex = 8;

                //
                // captureCompleteStatusBarMessageLabel
                //
                this.captureCompleteStatusBarMessageLabel.Location = new Point(5, 21);
                this.captureCompleteStatusBarMessageLabel.Name = "captureCompleteStatusBarMessageLabel";
                this.captureCompleteStatusBarMessageLabel.Size = new Size(222, 20);
                this.captureCompleteStatusBarMessageLabel.TabIndex = 43;
                this.captureCompleteStatusBarMessageLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // endOfSaveBatchStatusBarMessageTextBox
                //
                this.endOfSaveBatchStatusBarMessageTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.endOfSaveBatchStatusBarMessageTextBox.Location = new Point(233, 51);
                this.endOfSaveBatchStatusBarMessageTextBox.Name = "endOfSaveBatchStatusBarMessageTextBox";
                this.endOfSaveBatchStatusBarMessageTextBox.Size = new Size(428, 20);
                this.endOfSaveBatchStatusBarMessageTextBox.TabIndex = 8;
                
                //
                // endOfSaveBatchStatusBarMessageLabel
                //
                this.endOfSaveBatchStatusBarMessageLabel.Location = new Point(5, 53);
                this.endOfSaveBatchStatusBarMessageLabel.Name = "endOfSaveBatchStatusBarMessageLabel";
                this.endOfSaveBatchStatusBarMessageLabel.Size = new Size(222, 20);
                this.endOfSaveBatchStatusBarMessageLabel.TabIndex = 43;
                this.endOfSaveBatchStatusBarMessageLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // bracketsColorLabel
                //
                this.bracketsColorLabel.Location = new Point(11, 19);
                this.bracketsColorLabel.Name = "bracketsColorLabel";
                this.bracketsColorLabel.Size = new Size(216, 23);
                this.bracketsColorLabel.TabIndex = 40;
                this.bracketsColorLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // getBracketsColorButton
                //
                this.getBracketsColorButton.Location = new Point(279, 19);
                this.getBracketsColorButton.Name = "getBracketsColorButton";
                this.getBracketsColorButton.Size = new Size(75, 23);
                this.getBracketsColorButton.TabIndex = 1;
                this.getBracketsColorButton.UseVisualStyleBackColor = true;
                this.getBracketsColorButton.Click += this.getColorButton_Click;

                //
                // bracketsColorEntryLabel
                //
                this.bracketsColorEntryLabel.BackColor = Color.SeaGreen;
                this.bracketsColorEntryLabel.BorderStyle = BorderStyle.FixedSingle;
                this.bracketsColorEntryLabel.Location = new Point(235, 19);
                this.bracketsColorEntryLabel.Name = "bracketsColorEntryLabel";
                this.bracketsColorEntryLabel.Size = new Size(37, 23);
                this.bracketsColorEntryLabel.TabIndex = 41;

                //
                // bracketsGroupBox
                //
                this.bracketsGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.bracketsGroupBox.Controls.Add(this.getBracketsColorButton);
                this.bracketsGroupBox.Controls.Add(this.bracketsColorEntryLabel);
                this.bracketsGroupBox.Controls.Add(this.bracketsColorLabel);
                this.bracketsGroupBox.Location = new Point(3, 3);
                this.bracketsGroupBox.Name = "bracketsGroupBox";
                this.bracketsGroupBox.Size = new Size(668, 52);
                this.bracketsGroupBox.TabIndex = 49;
                this.bracketsGroupBox.TabStop = false;

                //
                // pageCaptionGroupBox
                //
                this.pageCaptionGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.pageCaptionGroupBox.Controls.Add(this.pageCaptionTextBox);
                this.pageCaptionGroupBox.Controls.Add(this.pageCaptionColorEntryLabel);
                this.pageCaptionGroupBox.Controls.Add(this.getPageCaptionColorButton);
                this.pageCaptionGroupBox.Controls.Add(this.pageCaptionColorLabel);
                this.pageCaptionGroupBox.Controls.Add(this.labelPageCaption);
                this.pageCaptionGroupBox.Location = new Point(3, 240);
                this.pageCaptionGroupBox.Name = "pageCaptionGroupBox";
                this.pageCaptionGroupBox.Size = new Size(668, 84);
                this.pageCaptionGroupBox.TabIndex = 48;
                this.pageCaptionGroupBox.TabStop = false;

                //
                // pageCaptionTextBox
                //
                this.pageCaptionTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.pageCaptionTextBox.Location = new Point(235, 19);
                this.pageCaptionTextBox.Name = "pageCaptionTextBox";
                this.pageCaptionTextBox.Size = new Size(427, 20);
                this.pageCaptionTextBox.TabIndex = 6;

                //
                // pageCaptionColorEntryLabel
                //
                this.pageCaptionColorEntryLabel.BackColor = Color.RoyalBlue;
                this.pageCaptionColorEntryLabel.BorderStyle = BorderStyle.FixedSingle;
                this.pageCaptionColorEntryLabel.Location = new Point(235, 45);
                this.pageCaptionColorEntryLabel.Name = "pageCaptionColorEntryLabel";
                this.pageCaptionColorEntryLabel.Size = new Size(37, 23);
                this.pageCaptionColorEntryLabel.TabIndex = 41;

                //
                // getPageCaptionColorButton
                //
                this.getPageCaptionColorButton.Location = new Point(279, 45);
                this.getPageCaptionColorButton.Name = "getPageCaptionColorButton";
                this.getPageCaptionColorButton.Size = new Size(75, 23);
                this.getPageCaptionColorButton.TabIndex = 7;
                this.getPageCaptionColorButton.UseVisualStyleBackColor = true;
                this.getPageCaptionColorButton.Click += this.getColorButton_Click;

                //
                // pageCaptionColorLabel
                //
                this.pageCaptionColorLabel.Location = new Point(7, 45);
                this.pageCaptionColorLabel.Name = "pageCaptionColorLabel";
                this.pageCaptionColorLabel.Size = new Size(220, 23);
                this.pageCaptionColorLabel.TabIndex = 40;
                this.pageCaptionColorLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // labelPageCaption
                //
                this.labelPageCaption.Location = new Point(7, 19);
                this.labelPageCaption.Name = "labelPageCaption";
                this.labelPageCaption.Size = new Size(220, 20);
                this.labelPageCaption.TabIndex = 43;
                this.labelPageCaption.TextAlign = ContentAlignment.MiddleLeft;

                //
                // documentFooterGroupBox
                //
                this.documentFooterGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.documentFooterGroupBox.Controls.Add(this.documentFooterTextBox);
                this.documentFooterGroupBox.Controls.Add(this.getDocFooterColorButton);
                this.documentFooterGroupBox.Controls.Add(this.docFooterColorEntryLabel);
                this.documentFooterGroupBox.Controls.Add(this.labelDocumentFooter);
                this.documentFooterGroupBox.Controls.Add(this.docFooterColorLabel);
                this.documentFooterGroupBox.Location = new Point(3, 150);
                this.documentFooterGroupBox.Name = "documentFooterGroupBox";
                this.documentFooterGroupBox.Size = new Size(668, 84);
                this.documentFooterGroupBox.TabIndex = 47;
                this.documentFooterGroupBox.TabStop = false;

                //
                // documentFooterTextBox
                //
                this.documentFooterTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.documentFooterTextBox.Location = new Point(233, 19);
                this.documentFooterTextBox.Name = "documentFooterTextBox";
                this.documentFooterTextBox.Size = new Size(429, 20);
                this.documentFooterTextBox.TabIndex = 4;

                //
                // getDocFooterColorButton
                //
                this.getDocFooterColorButton.Location = new Point(279, 50);
                this.getDocFooterColorButton.Name = "getDocFooterColorButton";
                this.getDocFooterColorButton.Size = new Size(75, 23);
                this.getDocFooterColorButton.TabIndex = 5;
                this.getDocFooterColorButton.UseVisualStyleBackColor = true;
                this.getDocFooterColorButton.Click += this.getColorButton_Click;

                //
                // docFooterColorEntryLabel
                //
                this.docFooterColorEntryLabel.BackColor = Color.SeaGreen;
                this.docFooterColorEntryLabel.BorderStyle = BorderStyle.FixedSingle;
                this.docFooterColorEntryLabel.Location = new Point(235, 50);
                this.docFooterColorEntryLabel.Name = "docFooterColorEntryLabel";
                this.docFooterColorEntryLabel.Size = new Size(37, 23);
                this.docFooterColorEntryLabel.TabIndex = 41;

                //
                // labelDocumentFooter
                //
                this.labelDocumentFooter.Location = new Point(5, 19);
                this.labelDocumentFooter.Name = "labelDocumentFooter";
                this.labelDocumentFooter.Size = new Size(222, 20);
                this.labelDocumentFooter.TabIndex = 43;
                this.labelDocumentFooter.TextAlign = ContentAlignment.MiddleLeft;

                //
                // docFooterColorLabel
                //
                this.docFooterColorLabel.Location = new Point(5, 50);
                this.docFooterColorLabel.Name = "docFooterColorLabel";
                this.docFooterColorLabel.Size = new Size(222, 23);
                this.docFooterColorLabel.TabIndex = 40;
                this.docFooterColorLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // documentHeaderGroupBox
                //
                this.documentHeaderGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.documentHeaderGroupBox.Controls.Add(this.labelDocumentHeader);
                this.documentHeaderGroupBox.Controls.Add(this.documentHeaderTextBox);
                this.documentHeaderGroupBox.Controls.Add(this.getDocHeaderColorButton);
                this.documentHeaderGroupBox.Controls.Add(this.docHeaderColorEntryLabel);
                this.documentHeaderGroupBox.Controls.Add(this.docHeaderColorLabel);
                this.documentHeaderGroupBox.Location = new Point(3, 61);
                this.documentHeaderGroupBox.Name = "documentHeaderGroupBox";
                this.documentHeaderGroupBox.Size = new Size(668, 83);
                this.documentHeaderGroupBox.TabIndex = 46;
                this.documentHeaderGroupBox.TabStop = false;

                //
                // labelDocumentHeader
                //
                this.labelDocumentHeader.Location = new Point(5, 19);
                this.labelDocumentHeader.Name = "labelDocumentHeader";
                this.labelDocumentHeader.Size = new Size(222, 20);
                this.labelDocumentHeader.TabIndex = 43;
                this.labelDocumentHeader.TextAlign = ContentAlignment.MiddleLeft;

                //
                // documentHeaderTextBox
                //
                this.documentHeaderTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                this.documentHeaderTextBox.Location = new Point(233, 19);
                this.documentHeaderTextBox.Name = "documentHeaderTextBox";
                this.documentHeaderTextBox.Size = new Size(428, 20);
                this.documentHeaderTextBox.TabIndex = 2;

                //
                // getDocHeaderColorButton
                //
                this.getDocHeaderColorButton.Location = new Point(279, 47);
                this.getDocHeaderColorButton.Name = "getDocHeaderColorButton";
                this.getDocHeaderColorButton.Size = new Size(75, 23);
                this.getDocHeaderColorButton.TabIndex = 3;
                this.getDocHeaderColorButton.UseVisualStyleBackColor = true;
                this.getDocHeaderColorButton.Click += this.getColorButton_Click;

                //
                // docHeaderColorEntryLabel
                //
                this.docHeaderColorEntryLabel.BackColor = Color.SeaGreen;
                this.docHeaderColorEntryLabel.BorderStyle = BorderStyle.FixedSingle;
                this.docHeaderColorEntryLabel.Location = new Point(235, 47);
                this.docHeaderColorEntryLabel.Name = "docHeaderColorEntryLabel";
                this.docHeaderColorEntryLabel.Size = new Size(37, 23);
                this.docHeaderColorEntryLabel.TabIndex = 41;

                //
                // docHeaderColorLabel
                //
                this.docHeaderColorLabel.Location = new Point(8, 47);
                this.docHeaderColorLabel.Name = "docHeaderColorLabel";
                this.docHeaderColorLabel.Size = new Size(219, 23);
                this.docHeaderColorLabel.TabIndex = 40;
                this.docHeaderColorLabel.TextAlign = ContentAlignment.MiddleLeft;

                //
                // cmdResetToDefaults
                //
                this.cmdResetToDefaults.Anchor = AnchorStyles.Right | AnchorStyles.Top;
                this.cmdResetToDefaults.Location = new Point(457, 460);
                this.cmdResetToDefaults.Name = "cmdResetToDefaults";
                this.cmdResetToDefaults.Size = new Size(214, 23);
                this.cmdResetToDefaults.TabIndex = 9;
                this.cmdResetToDefaults.UseVisualStyleBackColor = true;
                this.cmdResetToDefaults.Click += this.cmdResetToDefaults_Click;

                //
                // DocumentVisualisationSettingsPage
                //
                this.AutoScaleDimensions = new SizeF(6F, 13F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Controls.Add(this.previewOutputFileNameCheckBox);
                this.Controls.Add(this.cmdResetToDefaults);
                this.Controls.Add(this.statusBarGroupBox);
                this.Controls.Add(this.bracketsGroupBox);
                this.Controls.Add(this.pageCaptionGroupBox);
                this.Controls.Add(this.documentHeaderGroupBox);
                this.Controls.Add(this.documentFooterGroupBox);
                this.Name = "DocumentVisualisationSettingsPage";
                this.Size = new Size(689, 523);
                this.statusBarGroupBox.ResumeLayout(false);
                this.statusBarGroupBox.PerformLayout();
                this.bracketsGroupBox.ResumeLayout(false);
                this.pageCaptionGroupBox.ResumeLayout(false);
                this.pageCaptionGroupBox.PerformLayout();
                this.documentFooterGroupBox.ResumeLayout(false);
                this.documentFooterGroupBox.PerformLayout();
                this.documentHeaderGroupBox.ResumeLayout(false);
                this.documentHeaderGroupBox.PerformLayout();
                this.ResumeLayout(false);

            }
            #endregion
    }
}
