/*
 * Browses ODBC data sources for a configuration screen. It lists tables and views from the
 * driver's schema, builds a select statement from a table's columns, reads the column names of a
 * query's result, and fills grids and combo boxes with query results. Static helpers build, split
 * and test connection strings. Each method opens its own connection from the string it is given.
 * Errors from the data calls are rethrown to the caller, except in the two test methods, which
 * turn any failure into false.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using DocumentIndexingConfig;
using Vallator.Win32;

namespace DocumentIndexingConfig
{
	public class ODBCDataSourceHelper
	{
		public void FillWithDsnTable(string strConnection, ListBox lstDatabaseItems, string strFilter)
		{
			try
			{
				// The list is cleared first. strFilter must be exactly table, view or all in lower
				// case; any other value leaves the list empty.
				lstDatabaseItems.Items.Clear();
				DataTable tableTab = new DataTable();
				DataTable tableView = new DataTable();
				DataTable tableColumn = new DataTable();
				DataTable tableAll=new DataTable();
				using (OdbcConnection cnODBC = new OdbcConnection(strConnection))
				{
					cnODBC.Open(); 
					// In the ODBC Tables and Views schema rows, column 2 holds the object name and
					// column 3 its type, so only rows typed exactly TABLE or VIEW are listed.
					tableTab = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Tables);
					tableView = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Views);
					tableColumn = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Columns);
				}
				//For Table Name
				if (strFilter == "table")
				{
					for (int j=0; j < tableTab.Rows.Count;j++)
					{
						if (tableTab.Rows[j][3].ToString() == "TABLE")
							lstDatabaseItems.Items.Add(tableTab.Rows[j][2].ToString());
					}
				}
				//For View Name 
				else if (strFilter == "view")
				{
					for (int v=0; v < tableView.Rows.Count;v++)
					{
						if (tableView.Rows[v][3].ToString() == "VIEW")
							lstDatabaseItems.Items.Add(tableView.Rows[v][2].ToString());
					}
				}
				//For Both
				else if (strFilter == "all")
				{
					// With all, tables are listed before views.
					for (int j=0; j < tableTab.Rows.Count;j++)
					{
						if (tableTab.Rows[j][3].ToString() == "TABLE")
							lstDatabaseItems.Items.Add(tableTab.Rows[j][2].ToString());
					}
					for (int v=0; v < tableView.Rows.Count;v++)
					{
						if (tableView.Rows[v][3].ToString() == "VIEW")
							lstDatabaseItems.Items.Add(tableView.Rows[v][2].ToString());
					}

				}
				if (tableView.Rows.Count > 0) 
				{
					tableTab.Merge(tableView);
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		// Method to Get result Columns
		public void GetResultSetColumn(string strConnection, string strSqlQuery, ComboBox cmbControl)
		{
			try 
			{
				DataSet oDataSetResult = new DataSet();
				cmbControl.Items.Clear();
				// The whole query is run just to read its result's column names, in result order.
				// A statement that returns no result set fails at Tables[0].
				oDataSetResult			= GetValuesDsn(strConnection, strSqlQuery);
				for (int i	= 0; i < oDataSetResult.Tables[0].Columns.Count ; i++) 							
				{
					cmbControl.Items.Add(oDataSetResult.Tables[0].Columns[i].ToString());
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}

		}
		public void GetResultSetColumn(string strConnection, string strSqlQuery, ListBox lstControl)
		{
			DataSet oDataSetResult = new DataSet();
			try 
			{
				lstControl.Items.Clear();
				// Same as the combo box overload, but fills a list box.
				oDataSetResult			= GetValuesDsn(strConnection, strSqlQuery);
				for (int i	= 0; i < oDataSetResult.Tables[0].Columns.Count ; i++) 							
				{
					lstControl.Items.Add(oDataSetResult.Tables[0].Columns[i].ToString());
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		// Method to Fill Comboboxes based on the selection of Table combobox
		public void FillTableColumns(string strConnection, string strTableName, ComboBox cmbTableColumn, TextBox txtQuery)
		{
			try 
			{
				DataTable tableTab	= new DataTable();
				DataTable tableView = new DataTable();
				DataTable tableColumn = new DataTable();
				DataTable tableAll = new DataTable();
				using (OdbcConnection cnODBC = new OdbcConnection(strConnection))
				{
					cnODBC.Open(); 
					tableTab = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Tables);
					tableView = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Views);
					tableColumn = cnODBC.GetSchema(OdbcMetaDataCollectionNames.Columns);
				}
				
				cmbTableColumn.Items.Clear();
				txtQuery.Text = "Select ";
				// In the Columns schema, column 2 is the table name and column 3 the column name.
				// The table name must match exactly, case included.
				for (int j=0; j <tableColumn.Rows.Count; j++)
				{
					if (tableColumn.Rows[j][2].ToString() == strTableName) 
					{
						txtQuery.Text += tableColumn.Rows[j][3].ToString() + ",";
						cmbTableColumn.Items.Add(tableColumn.Rows[j][3].ToString());
					}
				}
				cmbTableColumn.SelectedValue = strTableName;
				// Drops the trailing comma and adds the table, so columns Id and Total of Orders
				// give "Select Id,Total from Orders". If no column matches there is no comma,
				// LastIndexOf returns -1 and Substring throws, and the catch rethrows that.
				txtQuery.Text = txtQuery.Text.Substring(0, txtQuery.Text.LastIndexOf(",")) + " from " + strTableName;
			}
			catch (Exception exc) 
			{
				throw exc;
			}
		}


		// Method Used to create DSN Connection
		public void FillGrid(string strConnection,string strSqlQuery, DataGridView dgvPreview)
		{
			try
			{
				using (DataSet DummyDset = new DataSet())
				{
					using (OdbcConnection con = new OdbcConnection(strConnection))
					{
						using (OdbcDataAdapter DummyAdapter = new OdbcDataAdapter(strSqlQuery, con))
						{
							// The using blocks close the connection once the grid is bound to the
							// first result table.
							con.Open();
							DummyAdapter.Fill(DummyDset);
							dgvPreview.DataSource = DummyDset.Tables[0];
						}
					}
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		public void GetODBCDriver(ComboBox cmbDrivers)
		{
			try
			{
				EFormODBCManager.clsOdbcDriver[] oDriver = EFormODBCManager.clsOdbcManager.GetODBCDrivers();
				cmbDrivers.Items.Clear();
				// The placeholder takes index 0, so driver names start at index 1.
				cmbDrivers.Items.Add("--Select ODBC Driver--");
				foreach(EFormODBCManager.clsOdbcDriver Driv in oDriver)
				{
					cmbDrivers.Items.Add(Driv.GetOdbcDriverName());
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		public void FillDropDownList(string strConnection,string strSqlQuery,string strTextField, string strValueField, ComboBox cmbData)
		{
			try
			{
				// The old binding is cleared first so the new table replaces it. DisplayMember and
				// ValueMember are set after binding and must name columns of the query's result.
				cmbData.DataSource = null;
				using (DataSet DummyDset = new DataSet())
				{
					using (OdbcConnection con = new OdbcConnection(strConnection))
					{
						using (OdbcDataAdapter DummyAdapter = new OdbcDataAdapter(strSqlQuery, con))
						{
							con.Open();
							DummyAdapter.Fill(DummyDset);
							cmbData.DataSource = DummyDset.Tables[0];
							cmbData.DisplayMember = strTextField;
							cmbData.ValueMember = strValueField;
						}
					}
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}

		}

		public DataSet GetValuesDsn(string strConnection, string strQuery)
		{
			OdbcConnection cn		= new OdbcConnection(strConnection);
			OdbcDataAdapter ad		= new OdbcDataAdapter (strQuery, cn);
			DataSet ds				= new DataSet();
			try 
			{
				// Fill opens and closes the connection itself, so it is never opened here. Only
				// ODBC errors are caught, and they are rethrown.
				ad.Fill(ds);
			}
			catch (OdbcException oe)
			{
				throw oe;
			}
			return ds;
		}
		
		// Function to Create ODBC Connection
		public static string CreateODBCConnection(string strDriver, string strServer, string strDataBase, string strFilePath, string strUserId, string strPassword)
		{
			// The driver name is matched case-insensitively. A name containing (*.mdb) gives a
			// file-based string, for example Driver={X (*.mdb)};Dbq=c.mdb;Uid=u;Pwd=p;, and any
			// other driver gives a Server and Database string. A null driver throws inside the
			// try, and an empty string is returned.
			string strODBC ="";
			try
			{
				// Create Microsft Access Connection
				if (strDriver.Trim().ToLower().Contains("(*.mdb)"))
					strODBC = "Driver="+"{"+ strDriver+"}" +";Dbq="+strFilePath+";Uid="+strUserId+";Pwd="+strPassword+";";
				else 
					strODBC = "Driver=" +"{"+ strDriver+"}" +";Server="+strServer+";Database="+strDataBase+";Uid="+strUserId+";Pwd="+strPassword+";";
			}
			catch
			{
				return strODBC;
			}
			return strODBC;
		}

		public static string[] GetODBCConnection(string strConnection)
		{
			string[] strGetODBC = null;
			// An empty string gives null rather than an empty array. Otherwise a trailing
			// semicolon yields a final empty part, so Driver={X};Server=s; splits into Driver={X},
			// Server=s and an empty string.
			if (strConnection != "")
			{
				strGetODBC = strConnection.Split(';');
			}
			return strGetODBC;

		}
		//Test ODBC connection
		public static bool TestODBCConnection(string strConnection)
		{
			try
			{
				// Opening is the whole test; the using block closes the connection, and any
				// exception, including a malformed string, returns false.
				using (OdbcConnection objConn	= new OdbcConnection(strConnection))
				{
					objConn.Open();
					return true;
				}
			}
			catch
			{
				return false;
			}
		}
		//Test OLEDB connection
		public static bool TestOLEDBConnection(string strConnection)
		{
			try
			{
				// The same test through OLE DB.
				using (OleDbConnection objConn	= new OleDbConnection(strConnection))
				{
					objConn.Open();
					return true;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
