// Stands in for the driver entry of the EFormODBCManager library (ODBC driver list): the name of one
// driver installed in the ODBC driver manager.
namespace EFormODBCManager
{
    public class clsOdbcDriver
    {
        private readonly string name;

        public clsOdbcDriver(string name)
        {
            this.name = name;
        }

        public string GetOdbcDriverName()
        {
            return name;
        }
    }
}
