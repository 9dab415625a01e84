namespace ScanToPDF.Plugin.Exhibit
{
    partial class ExhibitEdit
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
            this.counter2numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counter1numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previewCapLabel = new System.Windows.Forms.Label();
            this.increment2RadioButton = new System.Windows.Forms.RadioButton();
            this.suffixLabel = new System.Windows.Forms.Label();
            this.suffixTextBox = new System.Windows.Forms.TextBox();
            this.prefixTextBox = new System.Windows.Forms.TextBox();
            this.prefixLabel = new System.Windows.Forms.Label();
            this.increment1RadioButton = new System.Windows.Forms.RadioButton();
            this.jobReferenceLabel = new System.Windows.Forms.Label();
            this.jobReferenceTextBox = new System.Windows.Forms.TextBox();
            this.formatLabel = new System.Windows.Forms.Label();
            this.formatListComboBox = new System.Windows.Forms.ComboBox();
            this.previewLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.counter2numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.counter1numericUpDown)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // counter2numericUpDown
            // 
            this.counter2numericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.counter2numericUpDown.Location = new System.Drawing.Point(596, 122);
            this.counter2numericUpDown.Margin = new System.Windows.Forms.Padding(6);
            this.counter2numericUpDown.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.counter2numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.counter2numericUpDown.Name = "counter2numericUpDown";
            this.counter2numericUpDown.Size = new System.Drawing.Size(283, 31);
            this.counter2numericUpDown.TabIndex = 4;
            this.counter2numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.counter2numericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // counter1numericUpDown
            // 
            this.counter1numericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.counter1numericUpDown.Location = new System.Drawing.Point(301, 122);
            this.counter1numericUpDown.Margin = new System.Windows.Forms.Padding(6);
            this.counter1numericUpDown.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.counter1numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.counter1numericUpDown.Name = "counter1numericUpDown";
            this.counter1numericUpDown.Size = new System.Drawing.Size(283, 31);
            this.counter1numericUpDown.TabIndex = 3;
            this.counter1numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.counter1numericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.Controls.Add(this.previewCapLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.increment2RadioButton, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.suffixLabel, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.counter2numericUpDown, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.counter1numericUpDown, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.suffixTextBox, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.prefixTextBox, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.prefixLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.increment1RadioButton, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.jobReferenceLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.jobReferenceTextBox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.formatLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.formatListComboBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.previewLabel, 1, 4);
            this.tableLayoutPanel.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1182, 267);
            this.tableLayoutPanel.TabIndex = 8;
            // 
            // previewCapLabel
            // 
            this.previewCapLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewCapLabel.Location = new System.Drawing.Point(6, 210);
            this.previewCapLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.previewCapLabel.Name = "previewCapLabel";
            this.previewCapLabel.Size = new System.Drawing.Size(283, 57);
            this.previewCapLabel.TabIndex = 20;
            this.previewCapLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // increment2RadioButton
            // 
            this.increment2RadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.increment2RadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.increment2RadioButton.Location = new System.Drawing.Point(596, 64);
            this.increment2RadioButton.Margin = new System.Windows.Forms.Padding(6);
            this.increment2RadioButton.Name = "increment2RadioButton";
            this.increment2RadioButton.Size = new System.Drawing.Size(283, 46);
            this.increment2RadioButton.TabIndex = 8;
            this.increment2RadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.increment2RadioButton.UseVisualStyleBackColor = true;
            // 
            // suffixLabel
            // 
            this.suffixLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.suffixLabel.Location = new System.Drawing.Point(891, 58);
            this.suffixLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.suffixLabel.Name = "suffixLabel";
            this.suffixLabel.Size = new System.Drawing.Size(285, 58);
            this.suffixLabel.TabIndex = 14;
            this.suffixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // suffixTextBox
            // 
            this.suffixTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.suffixTextBox.Location = new System.Drawing.Point(891, 122);
            this.suffixTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.suffixTextBox.Name = "suffixTextBox";
            this.suffixTextBox.Size = new System.Drawing.Size(285, 31);
            this.suffixTextBox.TabIndex = 5;
            // 
            // prefixTextBox
            // 
            this.prefixTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prefixTextBox.Location = new System.Drawing.Point(6, 122);
            this.prefixTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.prefixTextBox.Name = "prefixTextBox";
            this.prefixTextBox.Size = new System.Drawing.Size(283, 31);
            this.prefixTextBox.TabIndex = 2;
            // 
            // prefixLabel
            // 
            this.prefixLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prefixLabel.Location = new System.Drawing.Point(6, 58);
            this.prefixLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.prefixLabel.Name = "prefixLabel";
            this.prefixLabel.Size = new System.Drawing.Size(283, 58);
            this.prefixLabel.TabIndex = 11;
            this.prefixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // increment1RadioButton
            // 
            this.increment1RadioButton.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.increment1RadioButton.Checked = true;
            this.increment1RadioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.increment1RadioButton.Location = new System.Drawing.Point(301, 64);
            this.increment1RadioButton.Margin = new System.Windows.Forms.Padding(6);
            this.increment1RadioButton.Name = "increment1RadioButton";
            this.increment1RadioButton.Size = new System.Drawing.Size(283, 46);
            this.increment1RadioButton.TabIndex = 7;
            this.increment1RadioButton.TabStop = true;
            this.increment1RadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.increment1RadioButton.UseVisualStyleBackColor = true;
            // 
            // jobReferenceLabel
            // 
            this.jobReferenceLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobReferenceLabel.Location = new System.Drawing.Point(6, 0);
            this.jobReferenceLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.jobReferenceLabel.Name = "jobReferenceLabel";
            this.jobReferenceLabel.Size = new System.Drawing.Size(283, 58);
            this.jobReferenceLabel.TabIndex = 17;
            this.jobReferenceLabel.Text = "Job reference:";
            this.jobReferenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // jobReferenceTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.jobReferenceTextBox, 2);
            this.jobReferenceTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobReferenceTextBox.Location = new System.Drawing.Point(301, 6);
            this.jobReferenceTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.jobReferenceTextBox.Name = "jobReferenceTextBox";
            this.jobReferenceTextBox.Size = new System.Drawing.Size(578, 31);
            this.jobReferenceTextBox.TabIndex = 1;
            // 
            // formatLabel
            // 
            this.formatLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatLabel.Location = new System.Drawing.Point(6, 162);
            this.formatLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(283, 48);
            this.formatLabel.TabIndex = 19;
            this.formatLabel.Text = "Format:";
            this.formatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // formatListComboBox
            // 
            this.formatListComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel.SetColumnSpan(this.formatListComboBox, 3);
            this.formatListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatListComboBox.FormattingEnabled = true;
            this.formatListComboBox.ItemHeight = 25;
            this.formatListComboBox.Location = new System.Drawing.Point(301, 168);
            this.formatListComboBox.Margin = new System.Windows.Forms.Padding(6);
            this.formatListComboBox.Name = "formatListComboBox";
            this.formatListComboBox.Size = new System.Drawing.Size(875, 33);
            this.formatListComboBox.TabIndex = 6;
            // 
            // previewLabel
            // 
            this.tableLayoutPanel.SetColumnSpan(this.previewLabel, 3);
            this.previewLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewLabel.Location = new System.Drawing.Point(301, 210);
            this.previewLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(875, 57);
            this.previewLabel.TabIndex = 22;
            this.previewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExhibitEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ExhibitEdit";
            this.Size = new System.Drawing.Size(1188, 273);
            ((System.ComponentModel.ISupportInitialize)(this.counter2numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.counter1numericUpDown)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.NumericUpDown counter2numericUpDown;
        private System.Windows.Forms.NumericUpDown counter1numericUpDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox suffixTextBox;
        private System.Windows.Forms.TextBox prefixTextBox;
        private System.Windows.Forms.Label suffixLabel;
        private System.Windows.Forms.Label prefixLabel;
        private System.Windows.Forms.RadioButton increment1RadioButton;
        private System.Windows.Forms.RadioButton increment2RadioButton;
        private System.Windows.Forms.Label jobReferenceLabel;
        private System.Windows.Forms.TextBox jobReferenceTextBox;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.Label previewCapLabel;
        private System.Windows.Forms.ComboBox formatListComboBox;
        private System.Windows.Forms.Label previewLabel;


    }
}
