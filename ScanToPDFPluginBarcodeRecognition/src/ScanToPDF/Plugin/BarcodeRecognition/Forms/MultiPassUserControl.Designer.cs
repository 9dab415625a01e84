namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
    public partial class MultiPassUserControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pass1RB = new System.Windows.Forms.RadioButton();
            this.pass2RB = new System.Windows.Forms.RadioButton();
            this.pass3RB = new System.Windows.Forms.RadioButton();
            this.pass4RB = new System.Windows.Forms.RadioButton();
            this.pass5RB = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // pass1RB
            // 
            this.pass1RB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pass1RB.Location = new System.Drawing.Point(0, 0);
            this.pass1RB.Name = "pass1RB";
            this.pass1RB.Size = new System.Drawing.Size(126, 68);
            this.pass1RB.TabIndex = 0;
            this.pass1RB.TabStop = true;
            this.pass1RB.UseVisualStyleBackColor = true;
            // 
            // pass2RB
            // 
            this.pass2RB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pass2RB.Location = new System.Drawing.Point(126, 0);
            this.pass2RB.Name = "pass2RB";
            this.pass2RB.Size = new System.Drawing.Size(126, 68);
            this.pass2RB.TabIndex = 0;
            this.pass2RB.TabStop = true;
            this.pass2RB.UseVisualStyleBackColor = true;
            // 
            // pass3RB
            // 
            this.pass3RB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pass3RB.Location = new System.Drawing.Point(252, 0);
            this.pass3RB.Name = "pass3RB";
            this.pass3RB.Size = new System.Drawing.Size(126, 68);
            this.pass3RB.TabIndex = 0;
            this.pass3RB.TabStop = true;
            this.pass3RB.UseVisualStyleBackColor = true;
            // 
            // pass4RB
            // 
            this.pass4RB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pass4RB.Location = new System.Drawing.Point(378, 0);
            this.pass4RB.Name = "pass4RB";
            this.pass4RB.Size = new System.Drawing.Size(126, 68);
            this.pass4RB.TabIndex = 0;
            this.pass4RB.TabStop = true;
            this.pass4RB.UseVisualStyleBackColor = true;
            // 
            // pass5RB
            // 
            this.pass5RB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pass5RB.Location = new System.Drawing.Point(504, 0);
            this.pass5RB.Name = "pass5RB";
            this.pass5RB.Size = new System.Drawing.Size(126, 68);
            this.pass5RB.TabIndex = 0;
            this.pass5RB.TabStop = true;
            this.pass5RB.UseVisualStyleBackColor = true;
            // 
            // MultiPassUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pass5RB);
            this.Controls.Add(this.pass4RB);
            this.Controls.Add(this.pass3RB);
            this.Controls.Add(this.pass2RB);
            this.Controls.Add(this.pass1RB);
            this.Name = "MultiPassUserControl";
            this.Size = new System.Drawing.Size(978, 68);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton pass1RB;
        private System.Windows.Forms.RadioButton pass2RB;
        private System.Windows.Forms.RadioButton pass3RB;
        private System.Windows.Forms.RadioButton pass4RB;
        private System.Windows.Forms.RadioButton pass5RB;
    }
}
