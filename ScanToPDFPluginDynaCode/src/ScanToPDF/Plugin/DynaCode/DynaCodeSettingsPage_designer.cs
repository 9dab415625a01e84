namespace ScanToPDF.Plugin.DynaCode
	{
	partial class DynaCodeSettingsPage
		{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
			{
			this.codeEditor = new Vallator.Gui.CodeIDE.VallatorCodeEditor();
			this.SuspendLayout();
			// 
			// codeEditor
			// 
			this.codeEditor.CodeText = "";
			this.codeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.codeEditor.Location = new System.Drawing.Point(0, 0);
			this.codeEditor.Name = "codeEditor";
			this.codeEditor.Size = new System.Drawing.Size(637, 535);
			this.codeEditor.TabIndex = 0;
			// 
			// DynaCodeSettingsPage
			// 
			this.Controls.Add(this.codeEditor);
			this.Name = "DynaCodeSettingsPage";
			this.Size = new System.Drawing.Size(637, 535);
			this.ResumeLayout(false);

			}

		#endregion
		Vallator.Gui.CodeIDE.VallatorCodeEditor codeEditor;
		}
	}
