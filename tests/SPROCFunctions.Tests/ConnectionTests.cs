/*
 * Exercises Connection directly against the local SQL Server: a login that works and one that is
 * refused, then listing databases and the stored procedures of whichever database is set. The
 * lists are compared in the server's order, which is not sorted.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// Collects the first column of every row as a string and closes the reader so the
        /// connection can be reused.
        /// </summary>
        static List<string> Read(SqlDataReader reader)
        {
            List<string> values = new List<string>();
            while (reader.Read())
                values.Add(reader.GetSqlString(0).Value);
            reader.Close();
            return values;
        }

        [Fact]
        public void ServerLoginOpensAndWrongPasswordThrows()
        {
            Connection conn = StandIn.Connect("sa", StandIn.Password);
            conn.OpenConnection();
            Assert.Equal(System.Data.ConnectionState.Open, conn.LiveConn.State);
            conn.CloseConnection();

            SqlException refused = Assert.Throws<SqlException>(() => StandIn.Connect("sa", "wrong").OpenConnection());
            Assert.Contains("Login failed", refused.Message);
        }

        [Fact]
        public void ListsDatabasesThenTheChosenDatabasesProcedures()
        {
            Connection conn = StandIn.Connect("sa", StandIn.Password);
            // The database list is read without calling OpenConnection first.
            Assert.Equal(new[] { "Shop", "Staff" }, Read(conn.ReturnDatabaseList()));

            // As frmMain does when a database is chosen: set it, open, then list.
            conn.Database = "Staff";
            conn.OpenConnection();
            Assert.Equal(new[] { "RaiseSalary", "ListEmployees" }, Read(conn.ReturnSprocList()));

            conn.Database = "Shop";
            conn.CloseConnection();
            // The list follows the newly set Database even after CloseConnection, and FindCustomer
            // comes before AddOrder, so it is returned unsorted.
            Assert.Equal(new[] { "FindCustomer", "AddOrder", "GetOrder" }, Read(conn.ReturnSprocList()));
        }
    }
}
