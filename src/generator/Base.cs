using System.Linq;
using System.Data.SqlClient;

namespace Generator
{
    /// <summary>
    /// Holds one shared connection and server for the whole tool; each CurrentServer call closes
    /// the previous connection and replaces both.
    /// </summary>
    public class Base
    {
        private static SqlConnection sqlConn;

        private static Microsoft.SqlServer.Management.Common.ServerConnection connection;

        public static Microsoft.SqlServer.Management.Common.ServerConnection conn
        {
            get { return connection; }
            set { connection = value; }
        }

        private static Microsoft.SqlServer.Management.Smo.Server server;

        /// <summary>
        /// Stays null until CurrentServer has been called.
        /// </summary>
        public static Microsoft.SqlServer.Management.Smo.Server srv
        {
            get { return server; }
            set { server = value; }
        }

        private Base()
        {
        }

        /// <summary>
        /// ServerConnection,Server,Database属性赋值
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static Microsoft.SqlServer.Management.Smo.Server CurrentServer(string connectionString)
        {
            //construct a ServerConnection object from an ADO.NET connection object  
            if (sqlConn != null) sqlConn.Dispose();
            sqlConn = new SqlConnection(connectionString);
            // The ServerConnection wraps this SqlConnection, so SMO opens and reuses it on demand;
            // nothing here opens it or checks the string, so a bad connection string only fails at
            // first server access.
            conn = new Microsoft.SqlServer.Management.Common.ServerConnection(sqlConn);
            //construct a Server object using a ServerConnection object  
            //this way you can specify the current database by setting its name in the connection string.  
            srv = new Microsoft.SqlServer.Management.Smo.Server(conn);
            return srv;
        }
    }
}
