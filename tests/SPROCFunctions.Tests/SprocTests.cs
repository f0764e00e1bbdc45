/*
 * Loads the parameter details of a procedure from the local SQL Server, with Load also serving
 * TemplateTests, and checks their order and contents.
 */
using System.Linq;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class SprocTests
    {
        public static Sproc Load(string database, string name)
        {
            Connection conn = StandIn.Connect("sa", StandIn.Password);
            conn.Database = database;
            Sproc sproc = new Sproc();
            sproc.SqlConn = conn;
            // The connection is never opened here, so LoadParamDetails does the work on its own.
            sproc.LoadParamDetails(name);
            return sproc;
        }

        [Fact]
        public void LoadParamDetailsReadsEachParameterInOrderWithoutTheReturnValue()
        {
            Sproc sproc = Load("Shop", "AddOrder");
            var actual = sproc.Params.Cast<Param>().Select(p => p.Name + " " + p.DataType + " " + p.Length + " " + p.Type);
            Assert.Equal(new[] { "CustomerId int 4 1", "OrderDate datetime 16 1", "Total decimal 12 1", "Notes varchar 200 1", "OrderId int 4 2" }, actual);

            // A procedure with no parameters yields an empty list, since the return value is not
            // counted.
            Assert.Empty(Load("Staff", "ListEmployees").Params);
        }
    }
}
