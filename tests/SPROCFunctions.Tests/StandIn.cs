/*
 * Starts one local SQL Server from the "sample" data folder for the whole test run and builds SQL
 * Server logins for it.
 */
using System;
using System.IO;
using SPROCFunctions;

namespace SPROCFunctions.Tests
{
    // Starts one SQL Server stand-in on a free port for the whole test run.
    static class StandIn
    {
        public const string Password = "sample";
        /// <summary>
        /// The static initialiser starts the server at most once, whichever test first touches
        /// StandIn.
        /// </summary>
        static readonly SqlServerStandIn.Server server = Start();

        static SqlServerStandIn.Server Start()
        {
            // Port 0 is passed and the port actually used is read back through Port.
            var s = new SqlServerStandIn.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"), "sa", Password, 0);
            s.Start();
            return s;
        }

        public static int Port { get { return server.Port; } }

        /// <summary>
        /// Only fills in the connection's settings; callers open it or let Connection open it.
        /// </summary>
        public static Connection Connect(string user, string password)
        {
            Connection conn = new Connection();
            conn.SQLServer = "127.0.0.1," + Port;
            conn.AuthenticateUsing = Connection.AuthenticationMethod.SQLServer;
            conn.Username = user;
            conn.Password = password;
            return conn;
        }
    }
}
