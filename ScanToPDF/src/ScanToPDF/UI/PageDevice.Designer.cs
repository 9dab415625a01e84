using Vallator.Gui;

namespace ScanToPDF.UI
{
    partial class PageDevice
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
            this.deviceSettingsUserControl = new Vallator.Gui.DeviceSettingsUserControl();
            this.settingsOverrideCommentLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // deviceSettingsUserControl
            // 
            this.deviceSettingsUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceSettingsUserControl.Location = new System.Drawing.Point(6, 6);
            this.deviceSettingsUserControl.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.deviceSettingsUserControl.Name = "deviceSettingsUserControl";
            this.deviceSettingsUserControl.Size = new System.Drawing.Size(765, 742);
            this.deviceSettingsUserControl.TabIndex = 0;
            // 
            // settingsOverrideCommentLabel
            // 
            this.settingsOverrideCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsOverrideCommentLabel.ForeColor = System.Drawing.Color.Red;
            this.settingsOverrideCommentLabel.Location = new System.Drawing.Point(4, 734);
            this.settingsOverrideCommentLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.settingsOverrideCommentLabel.Name = "settingsOverrideCommentLabel";
            this.settingsOverrideCommentLabel.Size = new System.Drawing.Size(774, 103);
            this.settingsOverrideCommentLabel.TabIndex = 25;
            // 
            // PageDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.settingsOverrideCommentLabel);
            this.Controls.Add(this.deviceSettingsUserControl);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "PageDevice";
            this.Size = new System.Drawing.Size(783, 854);
            this.ResumeLayout(false);

            }

        #endregion

        private DeviceSettingsUserControl deviceSettingsUserControl;
        private System.Windows.Forms.Label settingsOverrideCommentLabel;
        }
    }
