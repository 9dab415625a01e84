/*
 * Names the ODBC driver kinds; SqlServer is the only member, so it also has the default value 0.
 */
namespace EFormODBCManager
{
	public enum OdbcDrivers
	{
		SqlServer
	}
}
