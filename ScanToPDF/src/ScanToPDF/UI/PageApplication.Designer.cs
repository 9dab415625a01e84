using System;
using Vallator.Gui;
namespace ScanToPDF.UI
{
    partial class PageApplication
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal PageApplication(ScanToPDF.Core.ScanToPDFCore scanToPDFCore, MainFrame mainFrame, OptionsForm optionsForm)
            {   
            this.scanToPDFCore = scanToPDFCore;
            this.mainFrame = mainFrame;
            this.OptionsForm = optionsForm;
            this.InitializeComponent();

            cmdCopyInfo.Click += (sender, e) => 
                { System.Windows.Forms.Clipboard.SetText(InfoText); };
            }

        private ScanToPDF.Core.ScanToPDFCore scanToPDFCore { get; set; }
        private MainFrame mainFrame { get; set; }
        private OptionsForm OptionsForm { get; set; }

        bool IScanToPDFPropertyPage.IsDisposed { get { return this.IsDisposed; } }
        public bool CanBeDisabled { get { return false; } }
        public bool IsDisabled { get { return false; } set { } }
        public bool CanBeDocumentProfileDependent { get { return false; } }
        public bool IsDocumentProfileDependent { get { return false; } }
        public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }
        public bool ShouldFlush { get { return false; } }

        string InfoText { get; set; }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            this.appInfoBox = new System.Windows.Forms.TextBox();
            this.cmdCopyInfo = new System.Windows.Forms.Button();
            this.labelCmdLine = new System.Windows.Forms.Label();
            this.cmdLineTextBox = new System.Windows.Forms.TextBox();
            this.coreSettingsContextLabel = new System.Windows.Forms.Label();
            this.coreSettingsUserSpecificToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch();
            this.SuspendLayout();
            // 
            // appInfoBox
            // 
            this.appInfoBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.appInfoBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.appInfoBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.appInfoBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appInfoBox.Location = new System.Drawing.Point(0, 170);
            this.appInfoBox.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.appInfoBox.Multiline = true;
            this.appInfoBox.Name = "appInfoBox";
            this.appInfoBox.ReadOnly = true;
            this.appInfoBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.appInfoBox.Size = new System.Drawing.Size(1082, 308);
            this.appInfoBox.TabIndex = 2;
            this.appInfoBox.WordWrap = false;
            // 
            // cmdCopyInfo
            // 
            this.cmdCopyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCopyInfo.Location = new System.Drawing.Point(875, 486);
            this.cmdCopyInfo.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cmdCopyInfo.Name = "cmdCopyInfo";
            this.cmdCopyInfo.Size = new System.Drawing.Size(209, 42);
            this.cmdCopyInfo.TabIndex = 3;
            this.cmdCopyInfo.UseVisualStyleBackColor = true;
            // 
            // labelCmdLine
            // 
            this.labelCmdLine.Location = new System.Drawing.Point(0, 102);
            this.labelCmdLine.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelCmdLine.Name = "labelCmdLine";
            this.labelCmdLine.Size = new System.Drawing.Size(389, 37);
            this.labelCmdLine.TabIndex = 36;
            this.labelCmdLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdLineTextBox
            // 
            this.cmdLineTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdLineTextBox.Location = new System.Drawing.Point(398, 106);
            this.cmdLineTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cmdLineTextBox.Name = "cmdLineTextBox";
            this.cmdLineTextBox.Size = new System.Drawing.Size(679, 29);
            this.cmdLineTextBox.TabIndex = 1;
            // 
            // coreSettingsContextLabel
            // 
            this.coreSettingsContextLabel.Location = new System.Drawing.Point(0, -7);
            this.coreSettingsContextLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.coreSettingsContextLabel.Name = "coreSettingsContextLabel";
            this.coreSettingsContextLabel.Size = new System.Drawing.Size(389, 84);
            this.coreSettingsContextLabel.TabIndex = 37;
            this.coreSettingsContextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // coreSettingsUserSpecificToggleSwitch
            // 
            this.coreSettingsUserSpecificToggleSwitch.Location = new System.Drawing.Point(402, 13);
            this.coreSettingsUserSpecificToggleSwitch.Margin = new System.Windows.Forms.Padding(4);
            this.coreSettingsUserSpecificToggleSwitch.MinimumSize = new System.Drawing.Size(61, 24);
            this.coreSettingsUserSpecificToggleSwitch.Name = "coreSettingsUserSpecificToggleSwitch";
            this.coreSettingsUserSpecificToggleSwitch.Size = new System.Drawing.Size(127, 44);
            this.coreSettingsUserSpecificToggleSwitch.TabIndex = 0;
            this.coreSettingsUserSpecificToggleSwitch.UseVisualStyleBackColor = true;
            // 
            // PageApplication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.coreSettingsUserSpecificToggleSwitch);
            this.Controls.Add(this.coreSettingsContextLabel);
            this.Controls.Add(this.labelCmdLine);
            this.Controls.Add(this.cmdLineTextBox);
            this.Controls.Add(this.cmdCopyInfo);
            this.Controls.Add(this.appInfoBox);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "PageApplication";
            this.Size = new System.Drawing.Size(1083, 534);
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion
        private System.Windows.Forms.TextBox appInfoBox;
        private System.Windows.Forms.Button cmdCopyInfo;
        private System.Windows.Forms.Label labelCmdLine;
        private System.Windows.Forms.TextBox cmdLineTextBox;
        private System.Windows.Forms.Label coreSettingsContextLabel;
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch coreSettingsUserSpecificToggleSwitch;
        }
    }
