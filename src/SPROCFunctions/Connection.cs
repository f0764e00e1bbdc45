/*
 * Opens one reusable SqlConnection from public server, login and database fields, then runs two
 * catalogue queries on it: the server's databases and the user-created stored procedures of the
 * current database. Callers set the fields and AuthenticateUsing first. Each query opens the
 * connection itself and returns a reader that owns it, so closing the reader closes the
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SPROCFunctions
{
	/// <summary>
	/// Opens SQL Server connections and lists databases and stored procedures.
	/// </summary>
	public class Connection
	{
		public enum AuthenticationMethod {Windows = 0, SQLServer = 1};

        // Passed in
        public string SQLServer, Username, Password, Database = "";

        // Connection type
        public AuthenticationMethod AuthenticateUsing;

        // Connection object
        public SqlConnection LiveConn;


        public Connection()
        {
            LiveConn = new SqlConnection();
        }

        public void OpenConnection()
        {
            // If not connected, open connection
            if (LiveConn.State == ConnectionState.Closed)
            {
                string ConnectionString = "";
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

                // Any enum value other than these two cases leaves the connection string empty.
                switch(AuthenticateUsing)
                {
                        // Use windows account
                    case AuthenticationMethod.Windows:
                        builder.DataSource = SQLServer ?? "";
                        builder.IntegratedSecurity = true;
                        ConnectionString = builder.ConnectionString;
                        break;

                        // Connect with a SQL Server login
                    case AuthenticationMethod.SQLServer:
                        builder.DataSource = SQLServer ?? "";
                        builder.UserID = Username ?? "";
                        builder.Password = Password ?? "";
                        ConnectionString = builder.ConnectionString;
                        break;

                }
           
                LiveConn.ConnectionString = ConnectionString;

                LiveConn.Open();

                // An empty Database keeps the login's default database; ChangeDatabase needs an
                // open connection, so it must follow Open.
                if (Database != String.Empty)
                    LiveConn.ChangeDatabase(Database);

            }

        }
        public void CloseConnection()
        {
            if (LiveConn.State == ConnectionState.Open)
                LiveConn.Close();

        }

        public SqlDataReader ReturnDatabaseList()
        {
            // Return list of databases
            SqlCommand GetDatabases = new SqlCommand();
            
            GetDatabases.Connection = this.LiveConn;
            GetDatabases.CommandText = "sp_databases";
            GetDatabases.CommandType = CommandType.StoredProcedure;

            OpenConnection();

            // Closing this reader also closes LiveConn, so the next OpenConnection sees Closed and
            // reconnects with the current field values.
            return GetDatabases.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public SqlDataReader ReturnSprocList()
        {

            // Return list of sprocs

            SqlCommand sproclist = new SqlCommand();

            // Type N'P' selects stored procedures; IsMSShipped = 0 drops those shipped with SQL
            // Server.
            string query = "select object_name(id) from sysobjects where type = N'P' and "+
                "ObjectProperty(id, N'IsMSShipped') = 0";

            sproclist.Connection = this.LiveConn;
            sproclist.CommandText = query;
            sproclist.CommandType = CommandType.Text;

            OpenConnection();

            return sproclist.ExecuteReader(CommandBehavior.CloseConnection);

        }

	}
}
