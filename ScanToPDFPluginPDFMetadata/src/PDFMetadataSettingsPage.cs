/*
 * Shows the plug-in's metadata variables in a two-column grid, one row per name and expression
 * pair. LoadData copies the settings dictionary into rows, and FlushData rebuilds the dictionary
 * from the rows, so edits reach the settings only when FlushData runs. As the user leaves a row,
 * the RowValidating handler blocks a row that has an expression but no name, and clears and blocks
 * a name that another row already uses; KeyIsDulicate does that lookup.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.PDFMetadata
{
	/// <summary>
	/// Settings page for PDFMetadataSettings.
	/// </summary>
	public class PDFMetadataSettingsPage : ScanToPDF.UI.PluginPropertyPageBase<PDFMetadataSettings, PlugInMain>
	{
		private System.Windows.Forms.GroupBox metadataConfigGroupBox;
		private System.Windows.Forms.DataGridView metadataVarsGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewVariableNameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewExpressionColumn;

		/// <summary>
		/// Creates a new PDFMetadataSettingsPage and initialises it.
		/// </summary>
		public PDFMetadataSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
		{
			try
			{
				InitializeComponent();
			}
			catch
			{ }
		}

		public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);
			// With a null localiser, the designer's header texts "VariableName" and "Expression"
			// stay in place and no tooltips are set.
			if (localiser != null)
			{
				this.dataGridViewVariableNameColumn.HeaderText = localiser.ResourceString("PDFMetadata.VariableNameColumn.HeadText");
				this.dataGridViewVariableNameColumn.ToolTipText = localiser.ResourceString("PDFMetadata.VariableNameColumn.ToolTipText");
				this.dataGridViewExpressionColumn.HeaderText = localiser.ResourceString("PDFMetadata.ExpressionColumn.HeadText");
				this.dataGridViewExpressionColumn.ToolTipText = localiser.ResourceString("PDFMetadata.ExpressionColumn.ToolTipText");
			}
		}
		#region Load and Flush Data
		/// <summary>
		/// Loads the data from the settings object.
		/// </summary>
		public override void LoadData()
		{
			DataLoaded = false;
			this.metadataVarsGridView.Rows.Clear();
			foreach (KeyValuePair<string, string> var in editedSettings.MetadataVars)
			{
				this.metadataVarsGridView.Rows.Add(new object[] { var.Key, var.Value });
			}
		}

		/// <summary>
		/// Flushes the data to the settings object.
		/// </summary>
		public override void FlushData()
		{
			DataChanged = false;
			// The dictionary is emptied before it is rebuilt, so a name whose row was deleted from
			// the grid is also removed from the settings.
			editedSettings.MetadataVars.Clear();
			if ((this.metadataVarsGridView.Rows != null) && (this.metadataVarsGridView.RowCount > 0))
			{
				// The last row is skipped because, with the grid's default settings, it is the
				// uncommitted new row; a grid with RowCount 3 yields at most two entries.
				for (int i = 0; i < this.metadataVarsGridView.RowCount - 1; ++i)
				{
					DataGridViewRow row = this.metadataVarsGridView.Rows[i];
					// If a name repeats, Add throws and the empty catch drops that row, so the
					// first row with that name wins.
					try
					{
						// Rows with no name, an empty name or no expression are left out of the
						// settings.
						if ((row.Cells[0].Value != null) &&
							(row.Cells[1].Value != null) &&
							(row.Cells[0].Value.ToString() != string.Empty))
						{
							string str = string.Empty;
							if (row.Cells[1].Value != null)
								str = row.Cells[1].Value.ToString();
							this.editedSettings.MetadataVars.Add(row.Cells[0].Value.ToString(), str);
						}
					}
					catch { }
				}
			}
		}
		#endregion

		#region Event handlers
		private void metadataVarsGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				DataGridViewRow row = this.metadataVarsGridView.Rows[e.RowIndex];
				if ((row != null) && (row.Cells != null))
				{
					DataGridViewCell cell = row.Cells[0];
					if (cell != null)
					{
						// A row with neither a name nor an expression passes, so blank rows may be
						// left in the grid; only a missing name with an expression present is
						// rejected.
						if (cell.Value == null)
						{
							if (row.Cells[1].Value != null)
							{
								plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Cancel,
									plugInMain.ScanToPDFInstance.Localiser.ResourceString("PDFMetadata.Error.MetadataFieldNameEmpty"), null);
								// Setting Cancel keeps the user on the row until a name is
								// entered.
								e.Cancel = true;
								return;
							}
						}
						else
						{
							string key = cell.Value.ToString();
							if (string.IsNullOrEmpty(key))
							{
								if (row.Cells[1].Value != null)
								{
									plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Cancel,
										plugInMain.ScanToPDFInstance.Localiser.ResourceString("PDFMetadata.Error.MetadataFieldNameEmpty"), null);
									e.Cancel = true;
									return;
								}
							}
							else if (KeyIsDulicate(e.RowIndex, key))
							{
								plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Cancel,
									plugInMain.ScanToPDFInstance.Localiser.ResourceString("PDFMetadata.Error.MetadataFieldNameNotUnique", key), null);
								// The duplicate name is cleared before cancelling, so the user
								// must type a new one; for two rows both named "Title", validating
								// row 1 finds row 0 and empties row 1's name.
								cell.Value = string.Empty;
								e.Cancel = true;
							}
						}
					}
				}
			}
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Scans every row except the given one and the trailing new row, comparing names with
		/// ordinal, case-sensitive equality, so "Title" and "title" count as different.
		/// </summary>
		private bool KeyIsDulicate(int index, string key)
		{
			if ((this.metadataVarsGridView.Rows != null) && (this.metadataVarsGridView.RowCount > 0))
			{
				for (int i = 0; i < this.metadataVarsGridView.RowCount - 1; ++i)
				{
					if (i != index)
					{
						DataGridViewRow row = this.metadataVarsGridView.Rows[i];
						if ((row.Cells[0].Value != null) && (row.Cells[0].Value.ToString() == key))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		#endregion

		#region Windows Forms generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.metadataConfigGroupBox = new System.Windows.Forms.GroupBox();
			this.metadataVarsGridView = new System.Windows.Forms.DataGridView();
			this.dataGridViewVariableNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewExpressionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.metadataConfigGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.metadataVarsGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// metadataConfigGroupBox
			// 
			this.metadataConfigGroupBox.Controls.Add(this.metadataVarsGridView);
			this.metadataConfigGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.metadataConfigGroupBox.Location = new System.Drawing.Point(0, 0);
			this.metadataConfigGroupBox.Name = "metadataConfigGroupBox";
			this.metadataConfigGroupBox.Size = new System.Drawing.Size(493, 534);
			this.metadataConfigGroupBox.TabIndex = 0;
			this.metadataConfigGroupBox.TabStop = false;
			// 
			// metadataVarsGridView
			// 
			this.metadataVarsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.metadataVarsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewVariableNameColumn,
            this.dataGridViewExpressionColumn});
			this.metadataVarsGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.metadataVarsGridView.Location = new System.Drawing.Point(3, 16);
			this.metadataVarsGridView.Name = "metadataVarsGridView";
			this.metadataVarsGridView.Size = new System.Drawing.Size(487, 515);
			this.metadataVarsGridView.TabIndex = 4;
			this.metadataVarsGridView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.metadataVarsGridView_RowValidating);
			// 
			// dataGridViewVariableNameColumn
			// 
			this.dataGridViewVariableNameColumn.HeaderText = "VariableName";
			this.dataGridViewVariableNameColumn.MinimumWidth = 150;
			this.dataGridViewVariableNameColumn.Name = "dataGridViewVariableNameColumn";
			this.dataGridViewVariableNameColumn.Width = 150;
			// 
			// dataGridViewExpressionColumn
			// 
			this.dataGridViewExpressionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewExpressionColumn.HeaderText = "Expression";
			this.dataGridViewExpressionColumn.MinimumWidth = 100;
			this.dataGridViewExpressionColumn.Name = "dataGridViewExpressionColumn";
			// 
			// PDFMetadataSettingsPage
			// 
			this.Controls.Add(this.metadataConfigGroupBox);
			this.Name = "PDFMetadataSettingsPage";
			this.Size = new System.Drawing.Size(493, 534);
			this.metadataConfigGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.metadataVarsGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
