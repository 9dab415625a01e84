// Stands in for the EFormODBCManager library (ODBC driver list): lists the drivers that the ODBC driver
// manager knows (SQLDrivers of odbc32.dll; under Mono mapped to unixODBC's libodbc.so.2).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace EFormODBCManager
{
    public static class clsOdbcManager
    {
        private const short SQL_HANDLE_ENV = 1;
        private const int SQL_ATTR_ODBC_VERSION = 200;
        private const ushort SQL_FETCH_NEXT = 1;
        private const ushort SQL_FETCH_FIRST = 2;

        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr environmentHandle, int attribute, IntPtr value, int stringLength);

        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short handleType, IntPtr handle);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLDrivers(IntPtr environmentHandle, ushort direction, StringBuilder driverDescription, short bufferLength1,
            out short descriptionLength, StringBuilder driverAttributes, short bufferLength2, out short attributesLength);

        /// <summary>
        /// The drivers installed, in the driver manager's order.
        /// </summary>
        public static clsOdbcDriver[] GetODBCDrivers()
        {
            List<clsOdbcDriver> drivers = new List<clsOdbcDriver>();
            IntPtr environment;
            if (!Succeeded(SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out environment)))
                return drivers.ToArray();
            try
            {
                SQLSetEnvAttr(environment, SQL_ATTR_ODBC_VERSION, new IntPtr(3), 0);
                StringBuilder description = new StringBuilder(1024);
                StringBuilder attributes = new StringBuilder(4096);
                short descriptionLength, attributesLength;
                ushort direction = SQL_FETCH_FIRST;
                while (Succeeded(SQLDrivers(environment, direction, description, (short)description.Capacity, out descriptionLength,
                    attributes, (short)attributes.Capacity, out attributesLength)))
                {
                    drivers.Add(new clsOdbcDriver(description.ToString()));
                    direction = SQL_FETCH_NEXT;
                }
            }
            finally
            {
                SQLFreeHandle(SQL_HANDLE_ENV, environment);
            }
            return drivers.ToArray();
        }

        private static bool Succeeded(short result)
        {
            return result == 0 || result == 1;
        }
    }
}
