namespace ScanToPDF.UI
{
	partial class ActivationWarningForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Label warningLabel;
		private System.Windows.Forms.TextBox activationTextBox;
		private System.Windows.Forms.Label activationKeyLabel;
		private System.Windows.Forms.Label errorMessageLabel;
		private System.Windows.Forms.PictureBox statusPictureBox;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.cmdOK = new System.Windows.Forms.Button();
			this.warningLabel = new System.Windows.Forms.Label();
			this.activationTextBox = new System.Windows.Forms.TextBox();
			this.activationKeyLabel = new System.Windows.Forms.Label();
			this.errorMessageLabel = new System.Windows.Forms.Label();
			this.statusPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(712, 462);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(158, 44);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// warningLabel
			// 
			this.warningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.warningLabel.Location = new System.Drawing.Point(12, 136);
			this.warningLabel.Name = "warningLabel";
			this.warningLabel.Size = new System.Drawing.Size(858, 220);
			this.warningLabel.TabIndex = 4;
			// 
			// activationTextBox
			// 
			this.activationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.activationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.activationTextBox.Location = new System.Drawing.Point(12, 419);
			this.activationTextBox.Name = "activationTextBox";
			this.activationTextBox.Size = new System.Drawing.Size(858, 29);
			this.activationTextBox.TabIndex = 0;
			// 
			// activationKeyLabel
			// 
			this.activationKeyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.activationKeyLabel.Location = new System.Drawing.Point(12, 382);
			this.activationKeyLabel.Name = "activationKeyLabel";
			this.activationKeyLabel.Size = new System.Drawing.Size(858, 25);
			this.activationKeyLabel.TabIndex = 6;
			// 
			// errorMessageLabel
			// 
			this.errorMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.errorMessageLabel.Location = new System.Drawing.Point(53, 462);
			this.errorMessageLabel.Name = "errorMessageLabel";
			this.errorMessageLabel.Size = new System.Drawing.Size(655, 44);
			this.errorMessageLabel.TabIndex = 6;
			this.errorMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// statusPictureBox
			// 
			this.statusPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.statusPictureBox.Location = new System.Drawing.Point(11, 468);
			this.statusPictureBox.Name = "statusPictureBox";
			this.statusPictureBox.Size = new System.Drawing.Size(36, 37);
			this.statusPictureBox.TabIndex = 7;
			this.statusPictureBox.TabStop = false;
			// 
			// ActivationWarningForm
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(881, 521);
			this.Controls.Add(this.statusPictureBox);
			this.Controls.Add(this.errorMessageLabel);
			this.Controls.Add(this.activationKeyLabel);
			this.Controls.Add(this.activationTextBox);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivationWarningForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
