using System;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace DocumentIndexingConfig
{
	/// <summary>
	/// Sets up the database a list field is filled from, through ODBC: driver, server, database (or file), user and
	/// password; Test tries the connection; the tables and views of the database, the query (built from a table's
	/// columns or typed), the text and value columns of its result and a preview of its rows. OK hands the source
	/// on in DocumentIndexingSettingsMainForm.objOtherDataSource.
	/// </summary>
	public class OtherDataSourceForm : Form
	{
		private readonly ILocaliser localiser;
		private readonly ODBCDataSourceHelper helper = new ODBCDataSourceHelper();
		private readonly ComboBox cmbDriver = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cmbDriver" };
		private readonly TextBox txtServer = new TextBox { Name = "txtServer" };
		private readonly TextBox txtDatabase = new TextBox { Name = "txtDatabase" };
		private readonly TextBox txtFile = new TextBox { Name = "txtFile" };
		private readonly TextBox txtUser = new TextBox { Name = "txtUser" };
		private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true };
		private readonly ListBox lstTables = new ListBox { Name = "lstTables", Height = 80 };
		private readonly ComboBox cmbColumns = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cmbColumns" };
		private readonly TextBox txtQuery = new TextBox { Name = "txtQuery" };
		private readonly ComboBox cmbQueryMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cmbQueryMode" };
		private readonly ComboBox cmbTextField = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cmbTextField" };
		private readonly ComboBox cmbValueField = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cmbValueField" };
		private readonly DataGridView dgvPreview = new DataGridView { Name = "dgvPreview", ReadOnly = true, Height = 120, Dock = DockStyle.Fill };

		public OtherDataSourceForm(ILocaliser localiser)
		{
			this.localiser = localiser;
			Text = Localised("Caption");
			Width = 520;
			Height = 640;
			StartPosition = FormStartPosition.CenterParent;
			TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Row(table, "Driver", cmbDriver);
			Row(table, "Server", txtServer);
			Row(table, "Database", txtDatabase);
			Row(table, "File", txtFile);
			Row(table, "User", txtUser);
			Row(table, "Password", txtPassword);
			Row(table, null, Button("Test", TestConnection));
			Row(table, "Tables", lstTables);
			Row(table, "Columns", cmbColumns);
			Row(table, "Query", txtQuery);
			Row(table, "QueryMode", cmbQueryMode);
			Row(table, null, Button("ReadColumns", ReadColumns));
			Row(table, "TextField", cmbTextField);
			Row(table, "ValueField", cmbValueField);
			Row(table, null, Button("Preview", Preview));
			table.Controls.Add(dgvPreview, 0, table.RowCount);
			table.SetColumnSpan(dgvPreview, 2);
			table.RowCount++;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			Button cancel = new Button { Text = Localised("Cancel"), DialogResult = DialogResult.Cancel, Name = "btnCancel" };
			Button ok = Button("OK", Accept);
			ok.Name = "btnOK";
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(table);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			cmbQueryMode.Items.AddRange(new object[] { "load", "search" });
			cmbQueryMode.SelectedIndex = 0;
			lstTables.SelectedIndexChanged += (sender, e) => Try(() => helper.FillTableColumns(ConnectionString, (string)lstTables.SelectedItem, cmbColumns, txtQuery));
			Load += (sender, e) => Try(() => helper.GetODBCDriver(cmbDriver));
		}

		/// <summary>The connection string of the values entered, as the ODBC helper builds it.</summary>
		public string ConnectionString
		{
			get
			{
				return ODBCDataSourceHelper.CreateODBCConnection(cmbDriver.SelectedIndex > 0 ? (string)cmbDriver.SelectedItem : string.Empty,
					txtServer.Text, txtDatabase.Text, txtFile.Text, txtUser.Text, txtPassword.Text);
			}
		}

		private string Localised(string name)
		{
			return localiser.ResourceString("DocumentIndexingConfig.OtherDataSourceForm." + name);
		}

		private void Row(TableLayoutPanel table, string label, Control control)
		{
			if (label != null)
				table.Controls.Add(new Label { Text = Localised(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
			if (!(control is Button))
				control.Dock = DockStyle.Fill;
			table.Controls.Add(control, 1, table.RowCount);
			table.RowCount++;
		}

		private Button Button(string name, Action action)
		{
			Button button = new Button { Text = Localised(name), AutoSize = true, Name = "btn" + name };
			button.Click += (sender, e) => action();
			return button;
		}

		/// <summary>
		/// Runs a call of the helper; its error is shown.
		/// </summary>
		private bool Try(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch (Exception exception)
			{
				DocumentIndexingSettingsMainForm.MessageBoxError(exception.Message, Localised("Caption"));
				return false;
			}
		}

		/// <summary>
		/// Opens the connection; when it opens, lists the tables and views of the database.
		/// </summary>
		public void TestConnection()
		{
			if (!ODBCDataSourceHelper.TestODBCConnection(ConnectionString))
			{
				DocumentIndexingSettingsMainForm.MessageBoxError(Localised("ConnectionFailed"), Localised("Caption"));
				return;
			}
			DocumentIndexingSettingsMainForm.MessageBoxMessage(Localised("ConnectionOK"));
			Try(() => helper.FillWithDsnTable(ConnectionString, lstTables, "all"));
		}

		/// <summary>
		/// Offers the columns of the query's result as text and value columns.
		/// </summary>
		public void ReadColumns()
		{
			if (Try(() => helper.GetResultSetColumn(ConnectionString, txtQuery.Text, cmbTextField)))
				Try(() => helper.GetResultSetColumn(ConnectionString, txtQuery.Text, cmbValueField));
			if (cmbTextField.Items.Count > 0)
			{
				cmbTextField.SelectedIndex = 0;
				cmbValueField.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Shows the query's rows.
		/// </summary>
		public void Preview()
		{
			Try(() => helper.FillGrid(ConnectionString, txtQuery.Text, dgvPreview));
		}

		private void Accept()
		{
			if (cmbTextField.SelectedItem == null || cmbValueField.SelectedItem == null)
			{
				DocumentIndexingSettingsMainForm.MessageBoxError(Localised("ColumnsMissing"), Localised("Caption"));
				return;
			}
			DocumentIndexingSettingsMainForm.objOtherDataSource = new OtherDataSource
			{
				ConnectionString = ConnectionString,
				TableName = (string)lstTables.SelectedItem ?? string.Empty,
				QueryType = (string)cmbQueryMode.SelectedItem,
				SqlQuery = txtQuery.Text,
				TextField = (string)cmbTextField.SelectedItem,
				ValueField = (string)cmbValueField.SelectedItem,
			};
			DialogResult = DialogResult.OK;
		}
	}
}
