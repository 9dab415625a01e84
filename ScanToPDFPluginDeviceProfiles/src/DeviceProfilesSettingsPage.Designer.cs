namespace ScanToPDF.Plugin.DeviceProfiles
{
	using ScanToPDF.Plugin.DeviceProfiles.Forms;

    /// <summary>
    /// Designer part of the options page of the device profiles plugin.
    /// </summary>
    public partial class DeviceProfilesSettingsPage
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
			if(disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.profileSelectorVisibleOnUICheckBox = new System.Windows.Forms.CheckBox();
            this.profileSelector = new ScanToPDF.Plugin.DeviceProfiles.Forms.Selector();
            this.SuspendLayout();
            // 
            // profileSelectorVisibleOnUICheckBox
            // 
            this.profileSelectorVisibleOnUICheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.profileSelectorVisibleOnUICheckBox.Location = new System.Drawing.Point(8, 3);
            this.profileSelectorVisibleOnUICheckBox.Name = "profileSelectorVisibleOnUICheckBox";
            this.profileSelectorVisibleOnUICheckBox.Size = new System.Drawing.Size(392, 19);
            this.profileSelectorVisibleOnUICheckBox.TabIndex = 84;
            // 
            // profileSelector
            // 
            this.profileSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.profileSelector.Location = new System.Drawing.Point(3, 28);
            this.profileSelector.Name = "profileSelector";
            this.profileSelector.ScanToPDFInstance = null;
            this.profileSelector.Size = new System.Drawing.Size(397, 550);
            this.profileSelector.TabIndex = 85;
            // 
            // DeviceProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.profileSelector);
            this.Controls.Add(this.profileSelectorVisibleOnUICheckBox);
            this.Name = "DeviceProfiles";
            this.Size = new System.Drawing.Size(403, 581);
            this.ResumeLayout(false);

		}

        internal Selector profileSelector;
        private System.Windows.Forms.CheckBox profileSelectorVisibleOnUICheckBox;
    }
}
