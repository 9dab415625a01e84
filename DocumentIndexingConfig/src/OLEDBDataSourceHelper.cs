/*
 * Runs OLE DB queries and loads their results into Windows Forms controls. GetValuesDsn fills a
 * DataSet from a connection string and query, and both GetResultSetColumn overloads reuse it to
 * list only the column names of the first result table. FillGrid and FillDropDownList open their
 * own connections and bind the first table directly as a data source. TestOLEDBConnection only
 * checks whether a connection opens; it is the one member that turns errors into a result instead
 * of passing them to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace DocumentIndexingConfig
{
    public class OLEDBDataSourceHelper
    {
        /// <summary>
        /// function to return dataset 
        /// </summary>
        /// <param name="strConnection">connection string</param>
        /// <param name="strQuery">data query</param>
        public DataSet GetValuesDsn(string strConnection, string strQuery)
        {
            // The connection is left closed here because DataAdapter.Fill opens a closed
            // connection itself and closes it again afterwards.
            var oleConnection = new OleDbConnection(strConnection);
            var oleDataAdapter = new OleDbDataAdapter(strQuery, oleConnection);
            var oleDataSet = new DataSet();
            try
            {
                oleDataAdapter.Fill(oleDataSet); // fill the adapter and get columns 
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            return (oleDataSet);
        }

        /// <summary>
        /// Test with OLEDB to Data Source
        /// </summary>
        public static bool TestOLEDBConnection(string strConnection)
        {
            try
            {
                using (var oleConnection = new OleDbConnection(strConnection))
                {
                    // Opening is the whole test; the using block closes the connection on return,
                    // and any exception, including one from a malformed connection string, yields
                    // false.
                    oleConnection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Fill the comboBox with column names
        /// </summary>
        /// <param name="strConnection">connection string</param>
        /// <param name="strSqlQuery">sql query</param>
        /// <param name="cmbControl">control to bind</param>
        public void GetResultSetColumn(string strConnection, string strSqlQuery, ComboBox cmbControl)
        {
            try
            {
                DataSet oleDataSet = new DataSet();
                // The list is cleared before the query runs, so a failing query leaves the combo
                // box empty rather than showing stale column names.
                cmbControl.Items.Clear();
                oleDataSet = GetValuesDsn(strConnection, strSqlQuery);
                // Only the first table is read; a query that returns no result set leaves Tables
                // empty, so Tables[0] throws and the exception reaches the caller.
                int iCount = oleDataSet.Tables[0].Columns.Count;
                for (int i = 0; i < iCount; i++)
                {
                    // A query returning columns Id and Name adds the items Id then Name, in result
                    // order.
                    cmbControl.Items.Add(oleDataSet.Tables[0].Columns[i].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works like the ComboBox overload, clearing and then filling a ListBox with the column
        /// names of the first result table.
        /// </summary>
        public void GetResultSetColumn(string strConnection, string strSqlQuery, ListBox lstControl)
        {
            try
            {
                DataSet oleDataSet = new DataSet();
                lstControl.Items.Clear();
                oleDataSet = GetValuesDsn(strConnection, strSqlQuery);
                int iCount = oleDataSet.Tables[0].Columns.Count;
                for (int i = 0; i < iCount; i++)
                {
                    lstControl.Items.Add(oleDataSet.Tables[0].Columns[i].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Fill the grid view
        /// </summary>
        public void FillGrid(string strConnection, string strSqlQuery, DataGridView dgvPreview)
        {
            try
            {
                using (DataSet dtResult = new DataSet())
                {
                    using (OleDbConnection oleDBConn = new OleDbConnection(strConnection))
                    {
                        using (OleDbDataAdapter odbAdperter = new OleDbDataAdapter(strSqlQuery, oleDBConn))
                        {
                            // Because the connection is opened here, Fill leaves it open and the
                            // enclosing using block closes it.
                            oleDBConn.Open();
                            
                            odbAdperter.Fill(dtResult);
                            // The grid keeps a reference to this table after the using blocks end.
                            dgvPreview.DataSource = dtResult.Tables[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// To Populate drop down listCombo Box control with data source
        /// </summary>
        public void FillDropDownList(string strConnection, string strSqlQuery, string strTextField, 
                                     string strValueField, ComboBox cmbData)
        {
            try
            {
                // Clearing the old binding first means a failing query leaves the combo box
                // unbound.
                cmbData.DataSource = null;
                using (DataSet dtResult = new DataSet())
                {
                    using (OleDbConnection oleDBConn = new OleDbConnection(strConnection))
                    {
                        using (var odbAdperter = new OleDbDataAdapter(strSqlQuery, oleDBConn))
                        {
                            oleDBConn.Open();
                            odbAdperter.Fill(dtResult);
                            cmbData.DataSource = dtResult.Tables[0];
                            // Both names must match columns of the first result table for the
                            // binding to show text and return values.
                            cmbData.DisplayMember = strTextField;
                            cmbData.ValueMember = strValueField;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
