namespace ScanToPDF.UI
{
	partial class ActivationDialog
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelSerialNumber;
		private System.Windows.Forms.TextBox serialNumberTextBox;
		private System.Windows.Forms.Label labelActivationNumber;
		private System.Windows.Forms.TextBox activationNoTextBox;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button expandButton;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelSerialNumber = new System.Windows.Forms.Label();
			this.serialNumberTextBox = new System.Windows.Forms.TextBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.labelActivationNumber = new System.Windows.Forms.Label();
			this.activationNoTextBox = new System.Windows.Forms.TextBox();
			this.expandButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Location = new System.Drawing.Point(0, 8);
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(144, 20);
			this.labelSerialNumber.TabIndex = 31;
			this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// serialNumberTextBox
			// 
			this.serialNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.serialNumberTextBox.Location = new System.Drawing.Point(144, 8);
			this.serialNumberTextBox.Name = "serialNumberTextBox";
			this.serialNumberTextBox.ReadOnly = true;
			this.serialNumberTextBox.Size = new System.Drawing.Size(425, 31);
			this.serialNumberTextBox.TabIndex = 5;
			this.serialNumberTextBox.TabStop = false;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(628, 62);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 3;
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(548, 62);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 2;
			// 
			// labelActivationNumber
			// 
			this.labelActivationNumber.Location = new System.Drawing.Point(0, 35);
			this.labelActivationNumber.Name = "labelActivationNumber";
			this.labelActivationNumber.Size = new System.Drawing.Size(144, 20);
			this.labelActivationNumber.TabIndex = 35;
			this.labelActivationNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// activationNoTextBox
			// 
			this.activationNoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.activationNoTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.activationNoTextBox.Location = new System.Drawing.Point(144, 35);
			this.activationNoTextBox.Name = "activationNoTextBox";
			this.activationNoTextBox.Size = new System.Drawing.Size(533, 31);
			this.activationNoTextBox.TabIndex = 1;
			// 
			// expandButton
			// 
			this.expandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.expandButton.Location = new System.Drawing.Point(679, 34);
			this.expandButton.Name = "expandButton";
			this.expandButton.Size = new System.Drawing.Size(27, 23);
			this.expandButton.TabIndex = 36;
			this.expandButton.Text = ">>";
			this.expandButton.UseVisualStyleBackColor = false;
			this.expandButton.Click += new System.EventHandler(this.expandButton_Click);
			// 
			// ActivationDialog
			// 
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(708, 90);
			this.Controls.Add(this.expandButton);
			this.Controls.Add(this.labelActivationNumber);
			this.Controls.Add(this.activationNoTextBox);
			this.Controls.Add(this.serialNumberTextBox);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.labelSerialNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ActivationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
